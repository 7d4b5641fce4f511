namespace Vector.HardwareConfigurator.ConfigurationInterface.Manager;

/// <summary>The collections that the views share.</summary>
public class CollectionManager
{
    public ObservableCollection<Network> Networks { get; set; }
}
