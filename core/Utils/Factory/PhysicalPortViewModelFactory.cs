namespace Vector.HardwareConfigurator.ConfigurationInterface.Utils.Factory;

/// <summary>Makes the view models of physical ports.</summary>
public class PhysicalPortViewModelFactory(SelectionService selectionService, LayoutService layoutService, DragAndDropService dragAndDropService, IXlApiService xlApiService, IDialogService dialogService);
