// Stand-in for the device access layer.
using System.Net;

namespace XlDeviceAccess.Vtp;

/// <summary>A gateway reached over IPv4.</summary>
public class Ipv4ConnectionInfo : IGatewayConnectionInfo
{
    public IPEndPoint EndPoint { get; set; }
}
