// Stand-in for the framework's bindable objects.
using System.ComponentModel;

namespace YJC.Toolkit.Utility
{
    public class NotifyPropertyObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// A bindable object whose properties read and write through another object.
    /// </summary>
    public class NotifyPropertyObjectWrapper<T> : NotifyPropertyObject
    {
        public NotifyPropertyObjectWrapper(T source)
        {
            Source = source;
        }

        public T Source { get; private set; }
    }

    /// <summary>
    /// An item of a list the user ticks.
    /// </summary>
    public interface ISupportSwitcherCommand
    {
        string DisplayName { get; }

        bool IsChecked { get; set; }
    }
}
