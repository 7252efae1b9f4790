/*
 * Base for the view models: it implements INotifyPropertyChanged so WPF bindings refresh, and it
 * carries the shared Working flag that a subclass sets while its work runs.
 */
using Lorvalor.Platform.Setup.Properties;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvalor.Platform.Setup.ViewModel
{
    /// <summary>
    /// Base of every view model; Working is set while a page waits on the server.
    /// </summary>
    internal abstract class BaseViewModel : INotifyPropertyChanged
    {
        private bool _working;

        public bool Working
        {
            get => _working;
            set
            {
                // Setting the same value again returns here, so listeners hear only of real
                // changes; the setters in the derived view models follow the same pattern.
                if (value == _working) return;
                _working = value;
                OnPropertyChanged(nameof(Working));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscriber the event is null and nothing is raised; a call without a name
            // gets the calling member's name from the compiler.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
