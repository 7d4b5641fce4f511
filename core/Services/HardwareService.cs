namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>The hardware shown in the views.</summary>
public class HardwareService(SelectionService selectionService);
