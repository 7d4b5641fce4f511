/*
 * Checks the driver service against simulated devices: it reads a connected device and fails for a
 * missing one. Also checks that the tool coupling server answers line-based requests on its named
 * pipe.
 */
using System.IO.Pipes;
using Vector.HardwareConfigurator.ConfigurationInterface.Properties;
using Vector.HardwareConfigurator.Tool;

namespace Vector.HardwareConfigurator.Tests;

public class DeviceTests
{
    [Fact]
    public void DeviceCheckAnswersForAConnectedDeviceAndThrowsForAMissingOne()
    {
        using var devices = new DeviceFolder(("VN5650", 0, 1001));
        // Only VN5650_0 exists, so index 1 has no device behind it.
        var missing = DeviceFolder.Connect("VN5650", 1);

        Assert.Equal("1.0", DeviceFolder.Connect("VN5650", 0).GetDriverVersion());
        Assert.Throws<DeviceNotFoundException>(missing.GetDriverVersion);
        // The message shows the index plus one, so driver index 1 appears as "VN5650 2". XL_HWTYPE
        // prints as its type name.
        Assert.Contains("VN5650 2", new STRResourceManager().GetString(Resources.ErrorByGetHardwareVersionNumber, missing.HwType, missing.DevIndex + 1));
    }

    [Fact]
    public async Task ServerAnswersRequestsOnThePipe()
    {
        using var devices = new DeviceFolder(("VN5650", 0, 1001));
        ToolCouplingServer.OpenServer(DeviceFolder.Connect("VN5650", 0));
        using var pipe = new NamedPipeClientStream(ToolCouplingServer.PipeName);
        await pipe.ConnectAsync(5000);
        using var reader = new StreamReader(pipe);
        // Both requests go out in one write, and each answer comes back as one line in request
        // order. The second line therefore answers Reboot, which the server refuses with an ERROR
        // line.
        new StreamWriter(pipe) { AutoFlush = true }.Write("GetSerialNumber\nReboot\n");

        Assert.Equal("1001", reader.ReadLine());
        Assert.StartsWith("ERROR", reader.ReadLine());
    }
}
