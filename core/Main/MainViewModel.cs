/*
 * Holds the main window's state: text naming the connected device, the configuration shown, and a
 * command that writes it to the device. The longer constructor fills both from the current device.
 * ConnectToDevice switches the current device, and OpenConfiguration loads a file in place of the
 * shown configuration. Write hands Configuration to the persistency service and turns any
 * exception into an error pop-up.
 */
namespace Vector.HardwareConfigurator.ConfigurationInterface.Main;

/// <summary>The main window: the connected hardware, the configuration shown and the command writing it to the device.</summary>
public class MainViewModel(ObservableCollection<Uplink> uplinks, string remoteLocation, PanelsViewModel panelsViewModel, SelectionService selectionService, HardwareService hardwareService, LayoutService layoutService, IDialogService dialogService, LoggerServiceMock loggerService, PluginAPIService pluginApiService, IXlApiService xlApiService, PersistencyService persistencyService, TransformerService transformerService) : ObservableObject
{
    /// <summary>Shows the configuration that the current device holds.</summary>
    public MainViewModel(ObservableCollection<Uplink> uplinks, string remoteLocation, int hwIndex, string basicType, PanelsViewModel panelsViewModel, SelectionService selectionService, HardwareService hardwareService, LayoutService layoutService, IDialogService dialogService, LoggerServiceMock loggerService, PluginAPIService pluginApiService, IXlApiService xlApiService, PersistencyService persistencyService, TransformerService transformerService)
        : this(uplinks, remoteLocation, panelsViewModel, selectionService, hardwareService, layoutService, dialogService, loggerService, pluginApiService, xlApiService, persistencyService, transformerService)
    {
        // The description uses a one-based number: basicType VN5640 with hwIndex 0 gives "VN5640
        // 1", followed by the remote location in brackets when one is set.
        HardwareConnected = Describe(basicType, hwIndex);
        Configuration = persistencyService.ReadHardwareConfiguration();
    }

    public string HardwareConnected
    {
        get;
        set => Set(ref field, value);
    }

    public bool AllowFlashing
    {
        get;
        set
        {
            Set(ref field, value);
            // The command's enabled state depends on this flag, so the views must be told to query
            // it again after each change.
            WriteCommand.RaiseCanExecuteChanged();
        }
    } = true;

    public HardwareConfiguration Configuration
    {
        get;
        private set => Set(ref field, value);
    }

    /// <summary>
    /// Created on first access and then reused, so RaiseCanExecuteChanged reaches the same instance
    /// the views are bound to.
    /// </summary>
    public RelayCommand WriteCommand => field ??= new RelayCommand(Write, () => AllowFlashing);

    /// <param name="devIndex">the device's index, or -1 for any.</param>
    public bool ConnectToDevice(int serialNumber, int devIndex)
    {
        // When no device matches, both the current device and HardwareConnected stay as they were.
        if (!xlApiService.SelectDevice(serialNumber, devIndex)) return false;

        HardwareConnected = Describe(xlApiService.HwType.ToString(), xlApiService.DevIndex);
        return true;
    }

    /// <param name="showLogger">whether the log tells that the file is shown for another device.</param>
    public void OpenConfiguration(string path, bool showLogger)
    {
        // Passing true validates the file against the schema first, so an invalid file throws here
        // and Configuration keeps its old value.
        Configuration = Serialization.Deserialize(path, true);
        if (showLogger) loggerService.WriteLine($"{path} is shown for {HardwareConnected}.");
    }

    private string Describe(string hwType, int hwIndex) => remoteLocation == null ? $"{hwType} {hwIndex + 1}" : $"{hwType} {hwIndex + 1} ({remoteLocation})";

    private void Write()
    {
        try
        {
            persistencyService.WriteHardwareConfiguration(Configuration);
        }
        catch (Exception e)
        {
            // Errors from transforming or writing are shown to the user instead of propagating out
            // of the command.
            dialogService.ShowErrorPopUp(e.Message);
        }
    }
}
