/*
 * Exposes this helper module's file name, read once when the class initializes.
 */
namespace DraneTro.Common.MobileUI.Helpers
{
    static class Constants
    {
        public static readonly string MODULE_NAME = typeof(Constants).Module.Name;
    }
}
