// Stand-in for the device access layer.
namespace XlDeviceAccess.Shared.DeviceCommands;

/// <summary>Reaches the simulated devices: the "*.device" files of the folder XL_DEVICES (default: "devices" beside the program).</summary>
public class LocalDeviceCommandHandler
{
    public string Folder { get; } = Environment.GetEnvironmentVariable("XL_DEVICES") ?? Path.Combine(AppContext.BaseDirectory, "devices");

    public IEnumerable<string> DeviceFiles => Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.device") : [];
}
