namespace Vector.HardwareConfigurator.ConfigurationInterface.Utils.Factory;

/// <summary>Makes the view models of virtual ports.</summary>
public class VirtualPortViewModelFactory(SelectionService selectionService, LayoutService layoutService, DragAndDropService dragAndDropService);
