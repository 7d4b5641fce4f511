namespace Vector.HardwareConfigurator.Plugins;

/// <summary>One hardware revision of a hardware type and the ports it has.</summary>
public interface IHWVariant
{
    int HwRevision { get; }

    IReadOnlyList<string> PortNames { get; }
}
