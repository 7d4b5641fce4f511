namespace Vector.HardwareConfigurator.ConfigurationInterface.Utils.Factory;

/// <summary>Makes the view models of segments.</summary>
public class SegmentViewModelFactory(SelectionService selectionService, LayoutService layoutService, DragAndDropService dragAndDropService, VirtualPortViewModelFactory virtualPortViewModelFactory, PhysicalPortViewModelFactory physicalPortViewModelFactory);
