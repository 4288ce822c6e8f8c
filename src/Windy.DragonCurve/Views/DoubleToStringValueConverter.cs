/*
 * A binding converter that shows a double as text and parses text back into a double. Convert uses
 * the binding parameter as its format string, with F2 as the default, so 3.14159 shows as "3.14".
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Windy.DragonCurve.Views
{
    [ValueConversion(typeof(double), typeof(string))]
    public class DoubleToStringValueConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            double v;
            try
            {
                // The unboxing cast throws for null or for any boxed type other than double, even
                // an int. The value then falls back to 0.
                v = (double)value;
            }
            catch
            {
                v = 0;
            }
            var formater = parameter as string ?? "F2";

            return v.ToString(formater);
        }
        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            var s = value as string;
            double v;
            // Null or unparsable text gives 0 instead of a binding error.
            if (double.TryParse(s, out v))
                return v;
            else
                return 0d;
        }
    }
}
