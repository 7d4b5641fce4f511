namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>Keeps what the user has selected in the views.</summary>
public class SelectionService;
