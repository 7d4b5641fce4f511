/*
 * A fixed, in-code catalogue of configurable hardware types, looked up by exact, case-sensitive
 * name. An unknown name gives null for a type or variant and an empty list of variants.
 */
namespace Vector.HardwareConfigurator.Plugins;

/// <summary>Knows the hardware types that can be configured and their variants.</summary>
public class PluginAPIService
{
    public static readonly IReadOnlyList<HardwareType> HardwareTypes =
    [
        new("VN5640", 2, [new HWVariant(1, Ports(16))]),
        new("VN5650", 3, [new HWVariant(1, Ports(6)), new HWVariant(2, Ports(8))]),
    ];

    public HardwareType GetHWType(string hwName) => HardwareTypes.FirstOrDefault(type => type.HWName == hwName);

    public IEnumerable<IHWVariant> GetHWVariants(string hwName) => GetHWType(hwName)?.Variants ?? [];

    public IHWVariant GetHWVariant(string hwName, int hwRevision) => GetHWVariants(hwName).FirstOrDefault(variant => variant.HwRevision == hwRevision);

    /// <summary>
    /// Names are numbered from 1: Ports(3) gives Port1, Port2, Port3.
    /// </summary>
    private static string[] Ports(int count) => Enumerable.Range(1, count).Select(i => $"Port{i}").ToArray();
}
