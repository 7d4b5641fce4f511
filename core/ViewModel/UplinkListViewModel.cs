namespace Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;

/// <summary>The panel of the uplinks.</summary>
public class UplinkListViewModel(ObservableCollection<Uplink> uplinks, UplinkViewModelFactory uplinkViewModelFactory, SelectionService selectionService);
