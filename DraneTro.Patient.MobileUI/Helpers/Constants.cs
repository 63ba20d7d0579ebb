/*
 * Gives the file name of the module this class is compiled into.
 */
namespace DraneTro.Patient.MobileUI.Helpers
{
    public static class Constants
    {
        public static readonly string MODULE_NAME = typeof(Constants).Module.Name;
    }
}
