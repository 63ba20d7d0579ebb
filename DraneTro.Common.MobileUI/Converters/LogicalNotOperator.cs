/*
 * Negates a bound value as a bool; going back reuses the same conversion, since negation undoes
 * itself.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DraneTro.Common.MobileUI.Converters
{
    /// <summary>
    /// Binds the negation of a bool, in both directions.
    /// </summary>
    public class LogicalNotOperator : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any non-bool value counts as false, so it gives true.
            return !(value is bool boolValue && boolValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
