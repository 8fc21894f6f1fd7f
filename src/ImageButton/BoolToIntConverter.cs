/*
 * Converts a bound boolean to 1 or 0 and back, where any positive integer reads as true and zero
 * or a negative reads as false.
 */
using System;
using System.Windows.Data;

namespace CYTENIA.Advance.TDP.DT.ImageButton
{
    public class BoolToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if the bound value is null or not a bool.
            return (bool)value ? 1 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value > 0;
        }
    }
}
