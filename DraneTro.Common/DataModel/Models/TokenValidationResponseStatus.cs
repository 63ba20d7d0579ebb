/*
 * Models a token validation reply. The base class carries the lowercase error and
 * error_description fields, and the derived class adds the HTTP status code, so one object reports
 * both.
 */
using System.Net;

namespace DraneTro.Common.DataModel.Models
{
    public class TokenValidationResponseStatus: TokenValidationResponseErrorStatus
    {
        #region Properties

        public HttpStatusCode ResponseStatusCode { get; set; }

        #endregion
    }

    public class TokenValidationResponseErrorStatus
    {
        #region Properties

        public string error_description { get; set; }

        public string error { get; set; }

        #endregion
    }
}
