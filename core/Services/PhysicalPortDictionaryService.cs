namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>The physical ports of the shown hardware.</summary>
public class PhysicalPortDictionaryService(HardwareService hardwareService);
