namespace Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;

/// <summary>The panel of the ports.</summary>
public class PortDictionaryViewModel(HardwareService hardwareService, LayoutService layoutService, VirtualPortViewModelFactory virtualPortViewModelFactory, PhysicalPortViewModelFactory physicalPortViewModelFactory, PhysicalPortDictionaryService portDictionaryService);
