namespace Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;

/// <summary>The panel of the segments.</summary>
public class SegmentDictionaryViewModel(LayoutService layoutService, SegmentViewModelFactory segmentViewModelFactory, HardwareService hardwareService);
