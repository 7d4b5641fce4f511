// Stand-in for the device access layer.
namespace XlDeviceAccess.Shared;

/// <summary>The devices connected to this computer, read anew on each call.</summary>
public class LocalDeviceBackend(LocalDeviceCommandHandler commandHandler, PluginAPIService pluginApiService) : IDeviceBackend
{
    public IEnumerable<Device> Devices => commandHandler.DeviceFiles.Select(ReadDevice);

    private Device ReadDevice(string file)
    {
        var device = new Device(file);
        device.HwType = pluginApiService.GetHWType(device.HwName)?.HWType ?? 0;
        return device;
    }
}
