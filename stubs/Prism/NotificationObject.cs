// Stand-in for Prism 4's NotificationObject: NuGet serves no Prism 4, so only what the view models call is here.
using System.ComponentModel;

namespace Microsoft.Practices.Prism.ViewModel
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for a property name.
    /// </summary>
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
