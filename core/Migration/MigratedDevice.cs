namespace Vector.HardwareConfigurator.Migration;

/// <summary>A device of a vaset file and its configuration in the new format.</summary>
public record MigratedDevice(string HwName, int HwIndex, HardwareConfiguration HardwareConfig);
