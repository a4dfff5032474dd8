/*
 * Scales between model and display values by 10000: Convert multiplies a boxed double, so
 * 0.0001571 shows as 1.571, and ConvertBack divides parsed text by 10000.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace Farro
{
    public class m2_to_cm2_Converter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (double)value * 10000;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double result;

            // Parsing uses the binding culture and accepts any number style; input that does not
            // parse is returned as it is.
            if (double.TryParse(value.ToString(), System.Globalization.NumberStyles.Any, culture, out result))
                return result / 10000;
            return value;
        }

    }
}
