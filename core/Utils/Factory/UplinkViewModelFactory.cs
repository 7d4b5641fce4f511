namespace Vector.HardwareConfigurator.ConfigurationInterface.Utils.Factory;

/// <summary>Makes the view models of uplinks.</summary>
public class UplinkViewModelFactory(SelectionService selectionService);
