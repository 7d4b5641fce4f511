// Stand-in for the device access layer.
namespace XlDeviceAccess.Vtp;

/// <summary>A gateway reached over USB.</summary>
public class UsbConnectionInfo : IGatewayConnectionInfo
{
    public int HardwareIndex { get; set; }

    public string HardwareType { get; set; }
}
