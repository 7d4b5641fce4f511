namespace Vector.HardwareConfigurator.ConfigurationInterface.Item.Model;

/// <summary>A network of the layout.</summary>
public class Network;
