/*
 * Base class for view models that raises PropertyChanged; subclasses call RaisePropertyChanged
 * with the changed property's name.
 */
using System.ComponentModel;

namespace BelteZo.ViewModels
{
    public class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied first so an unsubscribe between the null check and the call
            // does not cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
