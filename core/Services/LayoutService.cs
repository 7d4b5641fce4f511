/*
 * Keeps, in a settable property, the layout that the views edit. The property is null until
 * something assigns it.
 */
namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>Holds the layout that the views edit.</summary>
public class LayoutService(HardwareService hardwareService, IDialogService dialogService, SelectionService selectionService, LoggerServiceMock loggerService, IXlApiService xlApiService, PhysicalPortDictionaryService portDictionaryService, ObservableCollection<Uplink> uplinks)
{
    public Layout Layout { get; set; }
}
