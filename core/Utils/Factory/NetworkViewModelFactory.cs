namespace Vector.HardwareConfigurator.ConfigurationInterface.Utils.Factory;

/// <summary>Makes the view models of networks.</summary>
public class NetworkViewModelFactory(SelectionService selectionService, LayoutService layoutService, DragAndDropService dragAndDropService, SegmentViewModelFactory segmentViewModelFactory);
