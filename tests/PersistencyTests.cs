/*
 * Checks the persistency service and the configuration validator. A configuration that fits the
 * device's variant is written and read back. One with an unknown port or another hardware type is
 * refused with a single error. A backup saved to the public folder becomes the device's newest
 * recent configuration.
 */
using Vector.HardwareConfigurator.ConfigurationInterface.Utils;

namespace Vector.HardwareConfigurator.Tests;

public class PersistencyTests
{
    [Fact]
    public void FittingConfigurationIsWrittenToTheDeviceAndReadBack()
    {
        using var devices = new DeviceFolder(("VN5650", 0, 1001));
        var xlApiService = DeviceFolder.Connect("VN5650", 0);
        var persistencyService = DeviceFolder.Persistency(xlApiService);
        var configuration = DeviceFolder.Configuration("VN5650", "Port1");

        // The variant is looked up by hardware name and the device's revision, which is 1 in the
        // device file.
        Assert.True(new ConfigurationVersusVariantValidator(xlApiService).Validate(configuration, new PluginAPIService().GetHWVariant("VN5650", xlApiService.GetHWRevision()), out _));
        persistencyService.WriteHardwareConfiguration(configuration);
        Assert.Equal("Port1", persistencyService.ReadHardwareConfiguration().VectorInterfaceConfigurations[0].Ports[0].Name);
    }

    [Fact]
    public void ConfigurationOfAnotherTypeOrWithAnUnknownPortIsRefused()
    {
        // No device folder is created here, because the variant is looked up directly by name with
        // revision 1.
        var validator = new ConfigurationVersusVariantValidator(DeviceFolder.Connect("VN5650", 0));
        var variant = new PluginAPIService().GetHWVariant("VN5650", 1);

        // Port9 is not a port of the variant, and a VN5640 configuration does not match a VN5650
        // variant. Each case yields exactly one error that names the offending value.
        Assert.False(validator.Validate(DeviceFolder.Configuration("VN5650", "Port9"), variant, out var portErrors));
        Assert.False(validator.Validate(DeviceFolder.Configuration("VN5640"), variant, out var typeErrors));
        Assert.Contains("Port9", Assert.Single(portErrors));
        Assert.Contains("VN5640", Assert.Single(typeErrors));
    }

    [Fact]
    public void BackupIsTheDevicesNewestRecentConfiguration()
    {
        using var devices = new DeviceFolder(("VN5650", 0, 1001));
        var persistencyService = DeviceFolder.Persistency(DeviceFolder.Connect("VN5650", 0));
        // An earlier backup is moved to a name built from VN5650, serial 1001 and index 1, then
        // dated yesterday, so the next backup is strictly newer.
        File.Move(persistencyService.SaveToPublicFolder(DeviceFolder.Configuration("VN5650")), "HardwareConfigurator/VN5650_1001_1.xml");
        File.SetLastWriteTime("HardwareConfigurator/VN5650_1001_1.xml", DateTime.Today.AddDays(-1));

        var backup = persistencyService.SaveToPublicFolder(persistencyService.ReadHardwareConfiguration());
        // Recent configurations come newest first, so the backup just saved comes ahead of the one
        // dated yesterday.
        Assert.Equal(backup, persistencyService.CurrentDeviceRecentXMLConfigs().First());
    }
}
