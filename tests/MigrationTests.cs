/*
 * Checks migration of vaset files: each device element becomes its own configuration, and an
 * unknown hardware name or a file that breaks the schema fails. Also checks that the wizard writes
 * the merged configuration to the device and switches the device to V3 mode.
 */
using System.Xml.Schema;
using Vector.HardwareConfigurator.ConfigurationInterface.ViewModel;
using Vector.HardwareConfigurator.Migration;

namespace Vector.HardwareConfigurator.Tests;

public class MigrationTests
{
    /// <summary>
    /// The first device is always a VN5650 at index 1 with port Port1. The placeholder sets the
    /// hardware name of the second device, which has index 0 and serial 1002.
    /// </summary>
    private const string Vaset = "<vaset><device hwName='VN5650' hwIndex='1' serialNumber='1001' articleNumber='7125'><channel name='Port1' segment='Seg1'/></device><device hwName='{0}' hwIndex='0' serialNumber='1002' articleNumber='7100'/></vaset>";

    [Fact]
    public void EveryDeviceOfAVasetBecomesAValidConfigurationAndUnknownHardwareOrBrokenFilesFail()
    {
        using var devices = new DeviceFolder();
        File.WriteAllText("a.vaset", string.Format(Vaset, "VN5640"));
        File.WriteAllText("b.vaset", string.Format(Vaset, "VX1"));
        var migrationService = new MigrationService(new PluginAPIService());

        var migrated = migrationService.Migrate("a.vaset", "a.vaset", true);
        // The second device's configuration is written to a file and read back, to show that its
        // serial number survives serialization.
        Serialization.Serialize(migrated[1].HardwareConfig, "a.xml");

        // Configurations come out in the order of the device elements in the file.
        Assert.Equal(["VN5650_1", "VN5640_0"], migrated.Select(device => $"{device.HwName}_{device.HwIndex}"));
        Assert.Equal(1002, Serialization.Deserialize("a.xml", true).VectorInterfaceConfigurations[0].SerialNumber);
        // VX1 is not a known hardware type, so migration throws and the message names it.
        Assert.Contains("VX1", Assert.Throws<InvalidDataException>(() => migrationService.Migrate("b.vaset", "b.vaset", true)).Message);
        File.WriteAllText("b.xml", "<HardwareConfiguration Version='1'><VectorInterfaceConfiguration HwName='VN5650'/></HardwareConfiguration>");
        // This file has the configuration's root elements but fails schema validation, so Validate
        // throws.
        Assert.Throws<XmlSchemaValidationException>(() => Serialization.Validate("b.xml"));
    }

    [Fact]
    public void WizardWritesTheMergedConfigurationInV3()
    {
        using var devices = new DeviceFolder(("VN5650", 1, 1001));
        var xlApiService = DeviceFolder.Connect("VN5650", 1);
        // The vaset name carries the connected device's hardware name, serial number 1001 and
        // index 1.
        Directory.CreateDirectory("HardwareConfigurator");
        File.WriteAllText("HardwareConfigurator/VN5650_1001_1.vaset", string.Format(Vaset, "VN5640"));

        // The bytes are tool XML that maps application App1 to Port1, and this mapping is merged
        // into the migrated port.
        new MigrationWizardViewModel(new MigrationService(new PluginAPIService()), xlApiService, DeviceFolder.Persistency(xlApiService), new MergeApplicationService(), "<tool><application name='App1' port='Port1'/></tool>"u8.ToArray())
            .MigrateCommand.Execute(null);

        // Only one device of this type exists, and after migration it reports true for V3 mode.
        Assert.True(xlApiService.GetAllV3DevicesSameType(xlApiService.HwType).Single().Item2);
        Assert.Equal("App1", DeviceFolder.Persistency(xlApiService).ReadHardwareConfiguration().VectorInterfaceConfigurations[0].Ports[0].Application);
    }
}
