// Stand-in for the device access layer.
namespace DeviceAccess;

/// <summary>A source of devices.</summary>
public interface IDeviceBackend
{
    IEnumerable<Device> Devices { get; }
}
