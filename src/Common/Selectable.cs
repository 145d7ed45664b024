using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// Base of the models shown in grids: raises PropertyChanged for a property name.
    /// </summary>
    public abstract class Selectable : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
