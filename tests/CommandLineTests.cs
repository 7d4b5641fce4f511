/*
 * Checks that CommandLine reads option values, and that an option whose value is missing or not a
 * number counts as absent.
 */
using Vector.HardwareConfigurator.ConfigurationInterface.Utils;

namespace Vector.HardwareConfigurator.Tests;

public class CommandLineTests
{
    [Fact]
    public void OptionsAreReadAndOneWithAMissingOrBadValueIsAbsent()
    {
        var flash = new CommandLine(["--flash", "a.xml", "--hwName", "VN5650", "--hwIndex", "2", "--usbRemote", "VN5650", "1"]);
        // Here --hwIndex has a non-numeric value, --ipv4Remote and --flash are followed straight
        // by another option, and --usbRemote has a type but no index.
        var bad = new CommandLine(["--migrate", "a.vaset", "--hwIndex", "x", "--ipv4Remote", "--flash", "--usbRemote", "VN5650"]);

        Assert.Equal(("a.xml", "VN5650", 2, "VN5650", 1), (flash.FlashFile, flash.HwName, flash.HwIndex, flash.USBHwType, flash.USBHwIndex));
        Assert.True(new CommandLine(["--ipv4Remote", "127.0.0.1"]).ShouldIPv4Remote);
        // HwIndex stays at its default of 0 when its value cannot be read.
        Assert.False(bad.ShouldDoMigration || bad.ShouldRemote || bad.ShouldFlash || bad.HwIndex != 0);
    }
}
