/*
 * Moves the current device's configuration between the driver and HardwareConfiguration objects,
 * passing through TransformerService's XML bytes in both directions. It also keeps timestamped
 * copies in a shared documents folder. Backup names start with the hardware name and serial
 * number, which is the prefix the recent-file lookups search for on the current device.
 */
namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>Reads and writes the current device's configuration, and keeps its backups in the public folder.</summary>
public class PersistencyService(TransformerService transformerService, IXlApiService xlApiService, PluginAPIService pluginApiService)
{
    public static string PublicFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "HardwareConfigurator");

    public void WriteHardwareConfiguration(HardwareConfiguration configuration) => xlApiService.WriteConfiguration(transformerService.ToDevice(configuration));

    /// <returns>The device's configuration; one without ports when the device holds none.</returns>
    public HardwareConfiguration ReadHardwareConfiguration()
    {
        var data = xlApiService.ReadConfiguration();
        // A device holding no data yields a configuration with only its identity and no ports, so
        // callers get an object to show instead of null.
        if (data != null) return transformerService.FromDevice(data);

        var device = new VectorInterfaceConfiguration { HwName = xlApiService.HwType.ToString(), SerialNumber = xlApiService.GetSerialNumber(), ArticleNumber = xlApiService.GetArticleNumber() };
        return new HardwareConfiguration { Version = Serialization.AppVersion.ToString(), VectorInterfaceConfigurations = [device] };
    }

    public string SaveToPublicFolder(HardwareConfiguration configuration)
    {
        // Only the first device entry names the file, and an empty list throws here.
        var device = configuration.VectorInterfaceConfigurations.First();
        Directory.CreateDirectory(PublicFolder);
        // Example: VN5640 with serial 1234 saved at 14:05:09 gives
        // VN5640_1234_<yyyyMMdd>_140509.xml. Two saves in the same second share a name, and the
        // later one replaces the earlier.
        var path = Path.Combine(PublicFolder, $"{device.HwName}_{device.SerialNumber}_{DateTime.Now:yyyyMMdd_HHmmss}.xml");
        Serialization.Serialize(configuration, path);
        return path;
    }

    public IEnumerable<string> CurrentDeviceRecentXMLConfigs() => CurrentDeviceRecentConfigs(".xml");

    public IEnumerable<string> CurrentDeviceRecentVasetConfigs() => CurrentDeviceRecentConfigs(".vaset");

    private IEnumerable<string> CurrentDeviceRecentConfigs(string extension)
    {
        if (!Directory.Exists(PublicFolder)) return [];

        // The pattern uses HwType's text, the same text ReadHardwareConfiguration puts into
        // HwName. Results are ordered newest first by last write time.
        return Directory.GetFiles(PublicFolder, $"{xlApiService.HwType}_{xlApiService.GetSerialNumber()}_*{extension}")
            .OrderByDescending(path => File.GetLastWriteTimeUtc(path));
    }
}
