/*
 * Checks that MainViewModel shows the configuration stored on the connected device. Also checks
 * that it connects by serial number before it opens a configuration file.
 */
using Vector.HardwareConfigurator.ConfigurationInterface.Main;
using Vector.HardwareConfigurator.ConfigurationInterface.Obsolete;

namespace Vector.HardwareConfigurator.Tests;

public class MainViewModelTests
{
    [Fact]
    public void WithHardwareShowsTheDevicesConfiguration()
    {
        using var devices = new DeviceFolder(("VN5650", 0, 1001));
        var xlApiService = DeviceFolder.Connect("VN5650", 0);
        // The configuration is stored on the device first, because the view model reads it during
        // construction and the assertions follow it without any further call.
        DeviceFolder.Persistency(xlApiService).WriteHardwareConfiguration(DeviceFolder.Configuration("VN5650", "Port3"));

        var viewModel = new MainViewModel([], null, 0, "VN5650", null, null, null, null, null, new LoggerServiceMock(), new PluginAPIService(), xlApiService, DeviceFolder.Persistency(xlApiService), new TransformerService()) { AllowFlashing = false };

        // HardwareConnected shows the index plus one, so index 0 appears as "VN5650 1".
        Assert.Equal(("VN5650 1", "Port3"), (viewModel.HardwareConnected, viewModel.Configuration.VectorInterfaceConfigurations[0].Ports[0].Name));
        // With AllowFlashing off, writing is refused even though a device is connected.
        Assert.False(viewModel.WriteCommand.CanExecute(null));
    }

    [Fact]
    public void OpenByFileConnectsBySerialNumberAndShowsTheFile()
    {
        using var devices = new DeviceFolder(("VN5650", 1, 1001));
        // The service starts bound to VN5640 at index 0, which has no device file. The only device
        // is a VN5650 at index 1.
        var viewModel = new MainViewModel([], null, null, null, null, null, null, new LoggerServiceMock(), new PluginAPIService(), DeviceFolder.Connect("VN5640", 0), null, new TransformerService());
        Serialization.Serialize(DeviceFolder.Configuration("VN5650", "Port1"), "a.xml");

        // Serial number 1002 matches no device file, so this connection attempt fails.
        Assert.False(viewModel.ConnectToDevice(1002, -1));
        Assert.True(viewModel.ConnectToDevice(1001, -1));
        viewModel.OpenConfiguration("a.xml", true);
        // After connecting by serial 1001, the view shows that device at index 1 as "VN5650 2",
        // along with the hardware name from the file.
        Assert.Equal(("VN5650 2", "VN5650"), (viewModel.HardwareConnected, viewModel.Configuration.VectorInterfaceConfigurations[0].HwName));
    }
}
