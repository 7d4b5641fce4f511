using Vector.HardwareConfigurator.ConfigurationInterface.Utils;

namespace Vector.HardwareConfigurator.Tests;

public class CommandLineTests
{
    [Fact]
    public void FlashAndRemoteLinesAreRead()
    {
        var flash = new CommandLine(["--flash", "a.xml", "--hwName", "VN5650", "--hwIndex", "2"]);
        var usb = new CommandLine(["--usbRemote", "VN5650", "1"]);

        Assert.Equal(("a.xml", "VN5650", 2, false), (flash.FlashFile, flash.HwName, flash.HwIndex, flash.ShouldRemote));
        Assert.Equal(("VN5650", 1, true), (usb.USBHwType, usb.USBHwIndex, usb.ShouldRemote));
        Assert.True(new CommandLine(["--ipv4Remote", "127.0.0.1"]).ShouldIPv4Remote);
    }

    [Fact]
    public void OptionWithMissingOrBadValueIsAbsent()
    {
        var commandLine = new CommandLine(["--migrate", "a.vaset", "--hwIndex", "x", "--ipv4Remote", "--flash"]);

        Assert.False(commandLine.ShouldDoMigration || commandLine.ShouldIPv4Remote || commandLine.ShouldFlash);
        Assert.Equal(0, commandLine.HwIndex);
    }
}
