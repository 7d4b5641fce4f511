// Stand-in for the device access layer.
namespace XlDeviceAccess.Vtp;

/// <summary>How a remote gateway is reached.</summary>
public interface IGatewayConnectionInfo
{
}
