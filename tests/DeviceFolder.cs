/*
 * Test fixture that creates a temporary folder of simulated device files, points XL_DEVICES at it
 * and makes it the working folder. On Dispose it restores the previous working folder and deletes
 * the temporary one. The process-wide variable and working folder are why parallel test runs are
 * turned off for the assembly. Its static helpers build the objects the tests share: a driver
 * service bound to one local device, a persistency service over that service, and a one-device
 * configuration.
 */
using DeviceAccess;
using Vector.HardwareConfigurator.Model.AbstractDataModel;
using XlDeviceAccess.Shared;
using XlDeviceAccess.Shared.DeviceCommands;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Vector.HardwareConfigurator.Tests;

/// <summary>A folder of simulated devices, and the working folder while a test runs.</summary>
public sealed class DeviceFolder : IDisposable
{
    private readonly string mPreviousFolder = Directory.GetCurrentDirectory();
    private readonly string mFolder = Directory.CreateTempSubdirectory().FullName;

    public DeviceFolder(params (string HwName, int HwIndex, int SerialNumber)[] devices)
    {
        // LocalDeviceCommandHandler reads XL_DEVICES when it is constructed, so the variable must
        // be set before any handler is created.
        Environment.SetEnvironmentVariable("XL_DEVICES", mFolder);
        // Relative file names here and in the tests resolve inside the temporary folder.
        Directory.SetCurrentDirectory(mFolder);
        foreach (var (hwName, hwIndex, serialNumber) in devices)
        {
            // A device (VN5650, 0, 1001) becomes the file VN5650_0.device, with fixed article
            // number, revision and driver version.
            File.WriteAllText($"{hwName}_{hwIndex}.device", $"<Device HwName='{hwName}' HwIndex='{hwIndex}' SerialNumber='{serialNumber}' ArticleNumber='7125' HwRevision='1' DriverVersion='1.0'/>");
        }
    }

    /// <summary>The driver service as the program builds it for a local device.</summary>
    public static IXlApiService Connect(string hwName, int hwIndex)
    {
        var pluginApiService = new PluginAPIService();
        var localDeviceBackend = new LocalDeviceBackend(new LocalDeviceCommandHandler(), pluginApiService);
        return new PrototypeXlApiService(new DeviceBackendManager(localDeviceBackend), pluginApiService)
        {
            DevIndex = hwIndex,
            HwType = new XL_HWTYPE(pluginApiService.GetHWType(hwName).HWType)
        };
    }

    public static PersistencyService Persistency(IXlApiService xlApiService) => new(new TransformerService(), xlApiService, new PluginAPIService());

    /// <summary>
    /// The serial number 1001 matches the devices the tests create, and every port is put in
    /// segment Seg1. With no ports given, the list is empty.
    /// </summary>
    public static HardwareConfiguration Configuration(string hwName, params string[] ports) => new()
    {
        Version = "1.0.0.0",
        VectorInterfaceConfigurations = [new() { HwName = hwName, SerialNumber = 1001, Ports = ports.Select(port => new Port { Name = port, Segment = "Seg1" }).ToList() }]
    };

    public void Dispose()
    {
        // The old working folder is restored first, because the temporary folder is still the
        // working folder until then.
        Directory.SetCurrentDirectory(mPreviousFolder);
        Directory.Delete(mFolder, true);
    }
}
