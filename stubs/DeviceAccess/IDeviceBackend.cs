// Stand-in for the device access layer.
namespace DeviceAccess;

/// <summary>A source of devices, local or found on the network.</summary>
public interface IDeviceBackend
{
    IEnumerable<Device> Devices { get; }
}
