using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace NMotive
{
    /// <summary>
    /// Mixin that exposes events that trigger in response
    /// changes to object properties.
    /// </summary>
    public class ObservablePropertyCollection : INotifyPropertyChanged
    {
        /// <summary>
        /// Virtual so that derived classes can override how subscribers are stored.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(String propertyName)
        {
            // Copying the delegate first keeps a concurrent unsubscribe between the null check and
            // the invocation from causing a null reference.
            PropertyChangedEventHandler temp = this.PropertyChanged;
            if (temp != null)
                temp(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
