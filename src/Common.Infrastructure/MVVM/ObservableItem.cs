/*
 * Base for view-models: setters call RaisePropertyChanged so bound views re-read that property;
 * without subscribers nothing happens.
 */
using System.ComponentModel;

namespace Common.MVVM
{
    public class ObservableItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
