using Vector.HardwareConfigurator.ConfigurationInterface.Properties;

namespace Vector.HardwareConfigurator.Tests;

public class DeviceTests
{
    [Fact]
    public void DeviceCheckAnswersForAConnectedDeviceAndThrowsForAMissingOne()
    {
        using var devices = new DeviceFolder(("VN5650", 0, 1001));
        var missing = DeviceFolder.Connect("VN5650", 1);

        Assert.Equal("1.0", DeviceFolder.Connect("VN5650", 0).GetDriverVersion());
        Assert.Throws<DeviceNotFoundException>(() => missing.GetDriverVersion());
        Assert.Contains("VN5650 2", Singleton<STRResourceManager>.Instance.GetString(Resources.ErrorByGetHardwareVersionNumber, missing.HwType.ToString(), (missing.DevIndex + 1).ToString()));
    }
}
