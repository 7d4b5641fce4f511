namespace Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;

/// <summary>
/// The migration wizard: migrates the current device's newest vaset file, puts a tool's
/// applications onto its ports, switches the device to V3 and writes the result to it.
/// </summary>
public class MigrationWizardViewModel : ObservableObject
{
    private readonly MigrationService mMigrationService;
    private readonly IXlApiService mXlApiService;
    private readonly PersistencyService mPersistencyService;
    private readonly MergeApplicationService mMergeApplicationService;
    private readonly byte[] mToolXml;
    private string mResult;

    public MigrationWizardViewModel(MigrationService migrationService, IXlApiService xlApiService, PersistencyService persistencyService, MergeApplicationService mergeApplicationService, byte[] toolXml)
    {
        mMigrationService = migrationService;
        mXlApiService = xlApiService;
        mPersistencyService = persistencyService;
        mMergeApplicationService = mergeApplicationService;
        mToolXml = toolXml;
        Device = $"{xlApiService.HwType} {xlApiService.DevIndex + 1}";
        VasetFile = persistencyService.CurrentDeviceRecentVasetConfigs().FirstOrDefault();
        MigrateCommand = new RelayCommand(Migrate, () => VasetFile != null);
    }

    public string Device { get; }

    /// <summary>The newest vaset file of the device, or null when it has none.</summary>
    public string VasetFile { get; }

    public string Result
    {
        get => mResult;
        private set => Set(ref mResult, value);
    }

    public RelayCommand MigrateCommand { get; }

    private void Migrate()
    {
        try
        {
            var serialNumber = mXlApiService.GetSerialNumber();
            var configuration = mMigrationService.Migrate(VasetFile, VasetFile, true)
                .Select(device => device.HardwareConfig)
                .FirstOrDefault(config => config.VectorInterfaceConfigurations.First().SerialNumber == serialNumber)
                ?? throw new InvalidDataException($"{VasetFile} holds no configuration of {Device}.");
            mMergeApplicationService.Merge(configuration, mToolXml);
            mXlApiService.SwitchEthernetVersion(true);
            mPersistencyService.WriteHardwareConfiguration(configuration);
            Result = $"{VasetFile} was migrated and written to {Device}.";
        }
        catch (Exception e)
        {
            Result = e.Message;
        }
    }
}
