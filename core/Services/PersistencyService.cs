namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>
/// Reads and writes the configuration of the current device, and keeps its backups in the
/// public folder as "&lt;HwName&gt;_&lt;SerialNumber&gt;_&lt;yyyyMMdd_HHmmss&gt;.xml".
/// </summary>
public class PersistencyService
{
    private readonly TransformerService mTransformerService;
    private readonly IXlApiService mXlApiService;

    public PersistencyService(TransformerService transformerService, IXlApiService xlApiService, PluginAPIService pluginApiService)
    {
        mTransformerService = transformerService;
        mXlApiService = xlApiService;
    }

    public static string PublicFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "HardwareConfigurator");

    public void WriteHardwareConfiguration(HardwareConfiguration configuration) => mXlApiService.WriteConfiguration(mTransformerService.ToDevice(configuration));

    /// <returns>The device's configuration; one without ports when the device holds none.</returns>
    public HardwareConfiguration ReadHardwareConfiguration()
    {
        var data = mXlApiService.ReadConfiguration();
        if (data != null) return mTransformerService.FromDevice(data);

        var device = new VectorInterfaceConfiguration { HwName = mXlApiService.HwType.ToString(), SerialNumber = mXlApiService.GetSerialNumber(), ArticleNumber = mXlApiService.GetArticleNumber() };
        return new HardwareConfiguration { Version = Serialization.AppVersion.ToString(), VectorInterfaceConfigurations = [device] };
    }

    public string SaveToPublicFolder(HardwareConfiguration configuration)
    {
        var device = configuration.VectorInterfaceConfigurations.First();
        Directory.CreateDirectory(PublicFolder);
        var path = Path.Combine(PublicFolder, $"{device.HwName}_{device.SerialNumber}_{DateTime.Now:yyyyMMdd_HHmmss}.xml");
        Serialization.Serialize(configuration, path);
        return path;
    }

    public IEnumerable<string> CurrentDeviceRecentXMLConfigs() => CurrentDeviceRecentConfigs(".xml");

    public IEnumerable<string> CurrentDeviceRecentVasetConfigs() => CurrentDeviceRecentConfigs(".vaset");

    private IEnumerable<string> CurrentDeviceRecentConfigs(string extension)
    {
        if (!Directory.Exists(PublicFolder)) return [];

        return Directory.GetFiles(PublicFolder, $"{mXlApiService.HwType}_{mXlApiService.GetSerialNumber()}_*{extension}")
            .OrderByDescending(path => File.GetLastWriteTimeUtc(path));
    }
}
