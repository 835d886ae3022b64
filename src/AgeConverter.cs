/*
 * Computes an age in completed years plus leftover months from two bound DateTime values (birth
 * date, base date) and formats them with the ConverterParameter as a composite format string;
 * converting back throws.
 */
using System;
using System.Windows.Data;

namespace DORDARIO.DzIMAGE.DzImageViewer
{
    public class AgeConverter : IMultiValueConverter
    {
        /// <summary>
        /// 日付データと基準日より年齢を計算する
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null in either slot yields null; any other non-DateTime value makes the casts
            // below throw.
            if (values[0] == null || values[1] == null)
                return null;

            // 初期生年月日
            System.DateTime birthDate = (System.DateTime)values[0];
            // 算定基準日
            System.DateTime baseDate = (System.DateTime)values[1];
            // 算定基準日の切り下げ計算
            int age = baseDate.Year - birthDate.Year;
            // Drops a year when the birthday is not yet reached by the base date, e.g. birth day
            // 20 and base day 10 in the same month gives 23 instead of 24.
            if (birthDate > baseDate.AddYears(-age))
                age--;
            int month = baseDate.Month - birthDate.Month;
            // An unfinished month is not counted; a negative result wraps by 12, so month 5 day 10
            // against month 5 day 20 gives -1, then 11.
            if (baseDate.Day < birthDate.Day)
                month--;

            if (month < 0)
            {
                month += 12;
            }

            string format = System.Convert.ToString(parameter);
            return String.Format(format, age, month);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }






}
