namespace Vector.HardwareConfigurator.Plugins;

/// <summary>A hardware variant of the catalogue.</summary>
public record HWVariant(int HwRevision, IReadOnlyList<string> PortNames) : IHWVariant;
