namespace Vector.HardwareConfigurator.ConfigurationInterface.Item.Model;

/// <summary>The networks, segments and ports that the user arranges.</summary>
public class Layout;
