/*
 * Collects every mismatch between a configuration and the connected device instead of stopping at
 * the first. It returns true only when the list stays empty.
 */
namespace Vector.HardwareConfigurator.ConfigurationInterface.Utils;

/// <summary>Checks that a configuration fits the connected device: its type, and the ports of its variant.</summary>
public class ConfigurationVersusVariantValidator(IXlApiService xlApiService)
{
    public bool Validate(HardwareConfiguration configuration, IHWVariant hwVariant, out List<string> errorList)
    {
        errorList = [];
        if (hwVariant == null)
            errorList.Add($"No variant of {xlApiService.HwType} is known.");

        foreach (var device in configuration.VectorInterfaceConfigurations)
        {
            if (xlApiService.ToHwTypeNum(device.HwName) != xlApiService.HwType)
                errorList.Add($"{device.HwName} is not the connected device {xlApiService.HwType}.");

            // Ports are checked only against a known variant. Without one, the null makes the
            // comparison non-false, and the single missing-variant error stands for them.
            foreach (var port in device.Ports.Where(port => hwVariant?.PortNames.Contains(port.Name) == false))
                errorList.Add($"{device.HwName} has no port {port.Name}.");
        }

        return errorList.Count == 0;
    }
}
