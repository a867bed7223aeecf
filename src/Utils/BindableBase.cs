/*
 * Base class for data-binding view models that raises PropertyChanged only when a property's
 * stored value actually changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.Utils
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected bool SetProperty<T>(
            ref T storage,
            T value,
            [CallerMemberName] string propertyName = null)
        {
            // object.Equals handles nulls and boxed values, so setting the same value returns
            // false and raises nothing.
            if (object.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Public so callers can also raise the event for derived properties; CallerMemberName
        /// fills in the caller's name when none is given.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
