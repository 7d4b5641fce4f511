// Stand-in for the device access layer.
namespace XlDeviceAccess.Vtp;

/// <summary>Finds the devices behind a remote gateway: once started, those of the simulated device folder.</summary>
public class VtpDeviceDiscovery(IGatewayConnectionInfo gateway) : IDeviceBackend
{
    private IDeviceBackend mFound = new DummyLocalDeviceBackend();

    public IGatewayConnectionInfo Gateway { get; } = gateway;

    public IEnumerable<Device> Devices => mFound.Devices;

    public void Start() => mFound = new LocalDeviceBackend(new LocalDeviceCommandHandler(), new PluginAPIService());
}
