/*
 * Runs the four requirement checks in the list: all are started together when the view model is
 * created and again on Refresh. Their statuses are then folded into one RequirementsOk flag.
 * Working is set before the checks start and cleared in a continuation after all of them have
 * completed. RequirementsShown controls whether the popup is visible, and Close only hides it.
 */
using Lorvalor.Platform.Setup.Model.Commands;
using Lorvalor.Platform.Setup.ViewModel.DeviceRequirements;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lorvalor.Platform.Setup.ViewModel.Popup
{
    /// <summary>
    /// Runs the device requirement checks; Working stays set until all of them have finished.
    /// </summary>
    internal class RequirementsCheckPopupViewModel : BaseViewModel
    {
        private bool _requirementsShown;
        private bool _requirementsOk;

        public RequirementsCheckPopupViewModel()
        {
            // The checks start in the constructor, so Working is already true when the view first
            // reads it.
            CheckRequirements();
        }

        /// <summary>
        /// Refresh runs CheckAsync again on these same instances and creates no new ones.
        /// </summary>
        public List<DeviceRequirementBase> Requirements { get; } = new List<DeviceRequirementBase>
        {
            new DeviceRamRequirement(),
            new FreeDiskSpaceRequirement(),
            new OsSupportedRequirement(),
            new PptViewerRequirement(),
        };

        public bool RequirementsShown
        {
            get => _requirementsShown;
            set
            {
                if (value == _requirementsShown) return;
                _requirementsShown = value;
                OnPropertyChanged(nameof(RequirementsShown));
            }
        }

        /// <summary>
        /// True when every check passed; valid once Working is cleared.
        /// </summary>
        public bool RequirementsOk
        {
            get => _requirementsOk;
            private set
            {
                if (value == _requirementsOk) return;
                _requirementsOk = value;
                OnPropertyChanged(nameof(RequirementsOk));
            }
        }

        private void CheckRequirements()
        {
            Working = true;
            // The continuation ignores the WhenAll task it receives, so a faulted check does not
            // throw here. The outcome depends only on each requirement's Status.
            Task.WhenAll(Requirements.Select(r => r.CheckAsync())).ContinueWith(_ =>
            {
                // All gives false as soon as one Status is not positive. For example, three
                // passing checks and one failing check give false, and an empty list would give
                // true.
                RequirementsOk = Requirements.All(r => DeviceRequirementBase.IsDeviceRequirementStatusPositive(r.Status));
                // Working is cleared only after RequirementsOk is set, so anything that waits for
                // Working to drop sees the final value.
                Working = false;
            });
        }

        #region Commands

        private ICommand _refreshCommand;
        private ICommand _closeCommand;

        /// <summary>
        /// Always enabled. Each press repeats the whole check and sets Working again.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ??= new CommandHandler(_ => CheckRequirements(), () => true);

        public ICommand CloseCommand => _closeCommand ??= new CommandHandler(_ => RequirementsShown = false, () => true);

        #endregion
    }
}
