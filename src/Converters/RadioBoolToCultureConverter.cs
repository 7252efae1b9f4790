using System;
using System.Globalization;
using System.Windows.Data;
using System.Threading;
using Lorvalor.Platform.Setup.Properties;

namespace Lorvalor.Platform.Setup.Converters
{
    public class RadioBoolToCultureConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Checks the button's culture against the chosen language, or the thread UI culture
            // while none is chosen.
            string radioButtonCulture = ((CultureInfo)value).Name;
            string currentCulture = (Resources.Culture ?? Thread.CurrentThread.CurrentUICulture).Name;

            return radioButtonCulture.Equals(currentCulture); 
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A checked state carries no culture to write back; the pick is applied by
            // SelectCultureCommand.
            return Binding.DoNothing;
        }
    }
}
