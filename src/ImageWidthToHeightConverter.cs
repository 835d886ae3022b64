/*
 * Derives a height from a bound width at a 4:3 ratio, e.g. 400 becomes 300; the value must be a
 * boxed double, and converting back throws.
 */
using System;
using System.Windows.Data;

namespace DORDARIO.DzIMAGE.DzImageViewer
{
    public class ImageWidthToHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((double)value) * 3 / 4;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
