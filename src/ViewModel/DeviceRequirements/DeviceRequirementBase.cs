/*
 * Shared base for device requirement checks: each subclass supplies a Title and a CheckAsync that
 * writes Status and Comment, and the setters here raise PropertyChanged so a bound view updates
 * while a check runs.
 */
using Lorvalor.Platform.Setup.Enums;
using Lorvalor.Platform.Setup.Properties;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Lorvalor.Platform.Setup.ViewModel.DeviceRequirements
{
    internal abstract class DeviceRequirementBase : INotifyPropertyChanged
    {
        private string _comment;
        private DeviceRequirementStatus _status;

        public abstract string Title { get; }

        public abstract Task CheckAsync();

        public DeviceRequirementStatus Status
        {
            get => _status;
            protected set
            {
                // Skips notification when the value is unchanged, so repeated writes of the same
                // status raise no event.
                if (value == _status) return;
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public string Comment
        {
            get => _comment;
            protected set
            {
                // Same rule as Status: assigning an equal string raises no change event.
                if (value == _comment) return;
                _comment = value;
                OnPropertyChanged(nameof(Comment));
            }
        }

        /// <summary>
        /// Treats Ok and Warning as passing; Loading, Bad and any other value count as not passing.
        /// </summary>
        public static bool IsDeviceRequirementStatusPositive(DeviceRequirementStatus status)
        {
            return status == DeviceRequirementStatus.Ok || status == DeviceRequirementStatus.Warning;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
