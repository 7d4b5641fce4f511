namespace Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;

/// <summary>The panel of the selected element's properties.</summary>
public class PropertyWindowViewModel(SelectionService selectionService, LayoutService layoutService);
