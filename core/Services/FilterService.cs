namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>Filters the uplinks shown.</summary>
public class FilterService(ObservableCollection<Uplink> uplinks);
