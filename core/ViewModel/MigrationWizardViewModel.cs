/*
 * Picks the current device's newest vaset backup when constructed, and enables its command only if
 * one exists. Migrate runs in order: migrate with validation, keep the configuration matching the
 * device's serial number, merge the tool's applications, switch Ethernet to V3, then write. The
 * first failure stops the remaining steps, and its message becomes Result.
 */
namespace Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;

/// <summary>Migrates the device's newest vaset, adds a tool's applications, switches the device to V3 and writes it.</summary>
public class MigrationWizardViewModel(MigrationService migrationService, IXlApiService xlApiService, PersistencyService persistencyService, MergeApplicationService mergeApplicationService, byte[] toolXml) : ObservableObject
{
    public string Device { get; } = $"{xlApiService.HwType} {xlApiService.DevIndex + 1}";

    public string VasetFile { get; } = persistencyService.CurrentDeviceRecentVasetConfigs().FirstOrDefault();

    public string Result
    {
        get;
        private set => Set(ref field, value);
    }

    public RelayCommand MigrateCommand => field ??= new RelayCommand(Migrate, () => VasetFile != null);

    private void Migrate()
    {
        try
        {
            var serialNumber = xlApiService.GetSerialNumber();
            // Only the first interface entry of each migrated configuration is compared, which is
            // the single entry MigrationService builds.
            var configuration = migrationService.Migrate(VasetFile, VasetFile, true)
                .Select(device => device.HardwareConfig)
                .FirstOrDefault(config => config.VectorInterfaceConfigurations.First().SerialNumber == serialNumber)
                ?? throw new InvalidDataException($"{VasetFile} holds no configuration of {Device}.");
            mergeApplicationService.Merge(configuration, toolXml);
            // The switch comes before the write, so a write that throws leaves the device already
            // switched.
            xlApiService.SwitchEthernetVersion(true);
            persistencyService.WriteHardwareConfiguration(configuration);
            Result = $"{VasetFile} was migrated and written to {Device}.";
        }
        catch (Exception e)
        {
            Result = e.Message;
        }
    }
}
