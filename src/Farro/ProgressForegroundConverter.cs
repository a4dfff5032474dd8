/*
 * Picks a brush for a progress ratio: green below 0.95, yellow from 0.95 to just under 1.05, and
 * red from 1.05 up, so 0.97 gives yellow and 1.05 gives red.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Farro
{
    public class ProgressForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing needs a double, so null or a boxed int throws here.
            var progress = (double)value;


            var result = Brushes.Green;

            if (progress >= 1.05)
            {
                result = Brushes.Red;

            }
            else if(progress >= 0.95)
            {
                result = Brushes.Yellow;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back always throws, so this converter only suits one-way bindings.
            throw new NotImplementedException();
        }
    }
}
