// Stand-in for the device access layer.
namespace DeviceAccess;

/// <summary>Joins the devices of all its backends.</summary>
public class DeviceBackendManager(params IDeviceBackend[] backends)
{
    public IEnumerable<Device> Devices => backends.SelectMany(backend => backend.Devices);
}
