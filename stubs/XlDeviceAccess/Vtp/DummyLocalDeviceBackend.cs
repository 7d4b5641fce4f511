// Stand-in for the device access layer.

namespace XlDeviceAccess.Vtp;

/// <summary>The local backend of remote mode, which has no devices.</summary>
public class DummyLocalDeviceBackend : IDeviceBackend
{
    public IEnumerable<Device> Devices => [];
}
