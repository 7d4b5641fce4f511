namespace Vector.HardwareConfigurator.ConfigurationInterface.Dialog;

/// <summary>A configuration file whose device is not connected, and the device of its type chosen instead.</summary>
public record DeviceMapping(string FilePath, string HwName, int SerialNumber, List<CompatibleDevice> CompatibleDevices)
{
    public CompatibleDevice SelectedDevice { get; set; } = CompatibleDevices.First();
}
