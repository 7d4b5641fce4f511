namespace Vector.HardwareConfigurator.Plugins;

/// <summary>A hardware type of the catalogue: its name, its driver type number and its variants.</summary>
public record HardwareType(string HWName, int HWType, IReadOnlyList<HWVariant> Variants);
