using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Resources;
using Lorvalor.Platform.Setup.Enums;

namespace Lorvalor.Platform.Setup.Converters
{
    class RequirementStatusLocalizationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-status values pass through unchanged.
            if (!(value is DeviceRequirementStatus))
                return value;

            switch ((DeviceRequirementStatus) value)
            {
                case DeviceRequirementStatus.Ok:
                    // Returns path geometry data for an icon, not localised text.
                    return "M12,2A10,10,0,1,0,22,12,10.029,10.029,0,0,0,12,2m0,18a8,8,0,1,1,8-8,8.011,8.011,0,0,1-8,8M16.59,7.58,10,14.17,7.41,11.59,6,13l4,4,8-8Z";

                case DeviceRequirementStatus.Bad:
                    return "M12,20a8,8,0,1,1,8-8,8.011,8.011,0,0,1-8,8M12,2A10,10,0,1,0,22,12,9.991,9.991,0,0,0,12,2m2.59,6L12,10.59,9.41,8,8,9.41,10.59,12,8,14.59,9.41,16,12,13.41,14.59,16,16,14.59,13.41,12,16,9.41Z";

                case DeviceRequirementStatus.Warning:
                    // Uses the same geometry as Ok.
                    return "M12,2A10,10,0,1,0,22,12,10.029,10.029,0,0,0,12,2m0,18a8,8,0,1,1,8-8,8.011,8.011,0,0,1-8,8M16.59,7.58,10,14.17,7.41,11.59,6,13l4,4,8-8Z";

                case DeviceRequirementStatus.Loading:
                    return "…";

                // Any unlisted status yields an empty string.
                default: return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
