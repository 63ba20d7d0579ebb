// Stand-in for the ImageCircle plug-in's Android renderer: there are no renderers here, so
// there is nothing to register.
namespace ImageCircle.Forms.Plugin.Droid
{
    public static class ImageCircleRenderer
    {
        public static void Init()
        {
        }
    }
}
