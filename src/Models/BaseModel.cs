using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GalviDex.Models
{
    /// <summary>
    /// Is mainly used to assign unique IDs to BaseModels for data models and model changes tracking via GUIs.
    /// </summary>
    public abstract class BaseModel : INotifyPropertyChanged
    {
        // ReSharper disable once InconsistentNaming
        public readonly int UniqueID = nextUniqueId++;

        protected BaseModel() { }

        /// <summary>
        /// Shared by all subclasses. Ids start at 0 and go up by one per instance of any model
        /// type. Under default unchecked arithmetic they wrap to negative after int.MaxValue.
        /// </summary>
        private static int nextUniqueId;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so subclasses can react after the event has been raised.
        /// </summary>
        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // Is necessary because project references to WPF aren't allowed.
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses EqualityComparer<T>.Default, which compares lists, arrays and tables by
            // reference. Mutating them in place never notifies, while assigning an equal copy
            // does.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }
    }
}
