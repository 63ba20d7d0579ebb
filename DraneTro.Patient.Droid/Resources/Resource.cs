namespace DraneTro.Patient.Droid
{
    /// <summary>
    /// Ids of the Android resources the code reads (Resources/drawable and the Forms layouts).
    /// </summary>
    public class Resource
    {
        public static class Drawable
        {
            public const int AppLogo = 0x7f020000;
            public const int icon = 0x7f020001;
        }

        public static class Layout
        {
            public const int Tabbar = 0x7f030000;
            public const int Toolbar = 0x7f030001;
        }
    }
}
