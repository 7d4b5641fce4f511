namespace Vector.HardwareConfigurator.ConfigurationInterface.Dialog;

/// <summary>A connected device that a configuration file can be written to, and whether it is in V3 mode.</summary>
public record CompatibleDevice(XL_DEVICE Device, bool IsV3Mode)
{
    public int SerialNumber => Device.SerialNumber;
}
