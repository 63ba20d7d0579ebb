using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraneTro.Common.MobileUI.MarkupExtensions
{
    /// <summary>
    /// An image embedded in an assembly, by resource id. The id starts with the name of the
    /// assembly that holds it, e.g. DraneTro.Common.MobileUI.Images.leftarrow.png.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResource : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => Source.StartsWith(a.GetName().Name + ".", StringComparison.Ordinal))
                .OrderByDescending(a => a.GetName().Name.Length)
                .First();
            return ImageSource.FromResource(Source, assembly);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
