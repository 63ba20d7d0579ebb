/*
 * Adds a check that an HttpStatusCode lies in the success range 200 to 299 inclusive.
 */
using System.Net;

namespace DraneTro.Common.Business.Helpers
{
    public static class Extensions
    {
        public static bool IsSuccessStatusCode(this HttpStatusCode httpStatusCode)
        {
            return (int)httpStatusCode >= 200 && (int)httpStatusCode <= 299;
        }
    }
}
