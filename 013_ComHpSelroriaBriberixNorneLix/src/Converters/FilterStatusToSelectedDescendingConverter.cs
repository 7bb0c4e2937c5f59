using Com.Hp.Selroria.Briberix.NorneLix.Controls;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// To evaluate, based on the state of descending order button, whether descending should be selected or not.
    /// </summary>
    public class FilterStatusToSelectedDescendingConverter : IValueConverter
    {
        /// <summary>
        /// Convert a number (0, 1, 2) to bool!  0 or 1 is false, 2 is true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result = false;
            // Null or anything that is not a FilterStatusControl counts as Neutral, so it
            // yields false rather than throwing.
            FilterStatusControl status = (value is FilterStatusControl) ?
                (FilterStatusControl)value : FilterStatusControl.Neutral;

            // Any status without a case here keeps the initial false, so only Descending gives
            // true.
            switch (status)
            {
                case FilterStatusControl.Ascending:
                case FilterStatusControl.Neutral:
                    result = false;
                    break;
                case FilterStatusControl.Descending:
                    result = true;
                    break;
            };
            return result;
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bind this converter one way only, since writing back from the target throws.
            throw new NotImplementedException();
        }
    }
}
