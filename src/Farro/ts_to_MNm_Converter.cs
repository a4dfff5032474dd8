/*
 * Divides a boxed double by 0.00980665 for display and multiplies parsed text by it on the way
 * back, so 0.00980665 shows as 1 and an entry of 2 is stored as 0.0196133.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace Farro
{
    public class ts_to_MNm_Converter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (double)value / 0.00980665;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double result;

            // Parsing uses the binding culture and accepts any number style; input that does not
            // parse is returned as it is.
            if (double.TryParse(value.ToString(), System.Globalization.NumberStyles.Any, culture, out result))
                return result * 0.00980665;
            return value;
        }

    }
}
