/*
 * Turns a bound DateTime into a day heading by comparing its date with the device's today;
 * converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DraneTro.Patient.MobileUI.Converters
{
    /// <summary>
    /// A day heading: Today, Tomorrow, else the date itself, e.g. "Monday, March 4".
    /// </summary>
    public class RelativeDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Dropping the time lets any moment of a day match; a null or non-DateTime value
            // throws.
            var date = ((DateTime)value).Date;
            if (date == DateTime.Today)
            {
                return "Today";
            }
            if (date == DateTime.Today.AddDays(1))
            {
                return "Tomorrow";
            }
            // Day and month names come from the binding's culture.
            return date.ToString("dddd, MMMM d", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
