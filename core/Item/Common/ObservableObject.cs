/*
 * Base for view models. Set stores a property's new value and raises PropertyChanged with the
 * calling property's name, which the compiler fills in.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Item.Common;

/// <summary>Tells the views when a property has changed.</summary>
public abstract class ObservableObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        field = value;
        // Fires even when the value is unchanged, because no comparison is made.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
