namespace Vector.HardwareConfigurator.ConfigurationInterface.Item.Model;

/// <summary>An uplink of the layout.</summary>
public class Uplink;
