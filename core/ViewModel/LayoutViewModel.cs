/*
 * Holds its own Layout, created together with the view model and separate from the one
 * LayoutService keeps.
 */
namespace Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;

/// <summary>The panel of the layout.</summary>
public class LayoutViewModel(LayoutService layoutService, HardwareService hardwareService, IXlApiService xlApiService, NetworkViewModelFactory networkViewModelFactory, ObservableCollection<Network> networks)
{
    public Layout Layout { get; } = new Layout();
}
