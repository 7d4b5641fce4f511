namespace Vector.HardwareConfigurator.ConfigurationInterface.Main;

/// <summary>The main window: the connected hardware, the configuration shown and the command writing it to the device.</summary>
public class MainViewModel : ObservableObject
{
    private readonly string mRemoteLocation;
    private readonly IDialogService mDialogService;
    private readonly LoggerServiceMock mLoggerService;
    private readonly IXlApiService mXlApiService;
    private readonly PersistencyService mPersistencyService;
    private string mHardwareConnected;
    private bool mAllowFlashing = true;
    private HardwareConfiguration mConfiguration;

    /// <summary>Shows the configuration that the current device holds.</summary>
    public MainViewModel(ObservableCollection<Uplink> uplinks, string remoteLocation, int hwIndex, string basicType, PanelsViewModel panelsViewModel, SelectionService selectionService, HardwareService hardwareService, LayoutService layoutService, IDialogService dialogService, LoggerServiceMock loggerService, PluginAPIService pluginApiService, IXlApiService xlApiService, PersistencyService persistencyService, TransformerService transformerService)
        : this(uplinks, remoteLocation, panelsViewModel, selectionService, hardwareService, layoutService, dialogService, loggerService, pluginApiService, xlApiService, persistencyService, transformerService)
    {
        HardwareConnected = Describe(basicType, hwIndex);
        Configuration = mPersistencyService.ReadHardwareConfiguration();
    }

    public MainViewModel(ObservableCollection<Uplink> uplinks, string remoteLocation, PanelsViewModel panelsViewModel, SelectionService selectionService, HardwareService hardwareService, LayoutService layoutService, IDialogService dialogService, LoggerServiceMock loggerService, PluginAPIService pluginApiService, IXlApiService xlApiService, PersistencyService persistencyService, TransformerService transformerService)
    {
        mRemoteLocation = remoteLocation;
        mDialogService = dialogService;
        mLoggerService = loggerService;
        mXlApiService = xlApiService;
        mPersistencyService = persistencyService;
        WriteCommand = new RelayCommand(Write, () => AllowFlashing);
    }

    public string HardwareConnected
    {
        get => mHardwareConnected;
        set => Set(ref mHardwareConnected, value);
    }

    public bool AllowFlashing
    {
        get => mAllowFlashing;
        set
        {
            Set(ref mAllowFlashing, value);
            WriteCommand.RaiseCanExecuteChanged();
        }
    }

    public HardwareConfiguration Configuration
    {
        get => mConfiguration;
        private set => Set(ref mConfiguration, value);
    }

    public RelayCommand WriteCommand { get; }

    /// <param name="devIndex">the device's index, or -1 for any.</param>
    public bool ConnectToDevice(int serialNumber, int devIndex)
    {
        if (!mXlApiService.SelectDevice(serialNumber, devIndex)) return false;

        HardwareConnected = Describe(mXlApiService.HwType.ToString(), mXlApiService.DevIndex);
        return true;
    }

    /// <param name="showLogger">whether the file is shown for another device than its own, which the log tells.</param>
    public void OpenConfiguration(string path, bool showLogger)
    {
        Configuration = Serialization.Deserialize(path, true);
        if (showLogger) mLoggerService.WriteLine($"{path} is shown for {HardwareConnected}.");
    }

    private string Describe(string hwType, int hwIndex) => mRemoteLocation == null ? $"{hwType} {hwIndex + 1}" : $"{hwType} {hwIndex + 1} ({mRemoteLocation})";

    private void Write()
    {
        try
        {
            mPersistencyService.WriteHardwareConfiguration(Configuration);
            mDialogService.ShowInfoPopUp($"The configuration was written to {HardwareConnected}.");
        }
        catch (Exception e)
        {
            mDialogService.ShowErrorPopUp(e.Message);
        }
    }
}
