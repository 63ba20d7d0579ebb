/*
 * Turns a bound image file name into an image source.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DraneTro.Patient.MobileUI.Converters
{
    /// <summary>
    /// An image file name to the image it names.
    /// </summary>
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string throws InvalidCastException here.
            return ImageSource.FromFile((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that write back to their source end here.
            throw new NotSupportedException();
        }
    }
}
