namespace Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;

/// <summary>The panels of the main window.</summary>
public class PanelsViewModel(SelectionService selectionService, LayoutViewModel layoutViewModel, SegmentDictionaryViewModel segmentDictionaryViewModel, UplinkListViewModel uplinkListViewModel, PortDictionaryViewModel portDictionaryViewModel, PropertyWindowViewModel propertyWindowViewModel);
