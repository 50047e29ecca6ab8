/*
 * Gives derived classes a shared PropertyChanged event and a helper that raises it with a given
 * property name, skipping the raise when nothing is subscribed.
 */
using System.ComponentModel;

namespace DrariVo
{
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string property)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion
    }
}
