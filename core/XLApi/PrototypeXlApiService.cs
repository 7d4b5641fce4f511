/*
 * Implements the driver calls against devices kept by a DeviceBackendManager. HwType and DevIndex
 * name the current device, and each per-device call looks it up anew by matching both.
 * SelectDevice sets that pair from a serial number. Calls made while nothing matches throw
 * DeviceNotFoundException.
 */
namespace Vector.HardwareConfigurator.XLApi;

/// <summary>The driver calls, made on the devices of a <see cref="DeviceBackendManager"/>.</summary>
public class PrototypeXlApiService(DeviceBackendManager deviceBackendManager, PluginAPIService pluginApiService) : IXlApiService
{
    public int DevIndex { get; set; }

    public XL_HWTYPE HwType { get; set; }

    /// <summary>
    /// Looked up on every access, so a device that disappears fails the next call. The message uses
    /// a one-based number.
    /// </summary>
    private Device CurrentDevice => deviceBackendManager.Devices.FirstOrDefault(device => device.HwType == HwType.Value && device.HwIndex == DevIndex)
        ?? throw new DeviceNotFoundException($"The device {HwType} {DevIndex + 1} is not connected.");

    /// <summary>
    /// Unknown names map to type 0.
    /// </summary>
    public XL_HWTYPE ToHwTypeNum(string hwName) => new XL_HWTYPE(pluginApiService.GetHWType(hwName)?.HWType ?? 0);

    public string GetDriverVersion() => CurrentDevice.DriverVersion;

    public int GetSerialNumber() => CurrentDevice.SerialNumber;

    public int GetArticleNumber() => CurrentDevice.ArticleNumber;

    public int GetHWRevision() => CurrentDevice.HwRevision;

    /// <summary>
    /// Returns each device of the type, whatever its mode, paired with whether it is in V3 mode.
    /// </summary>
    public List<Tuple<XL_DEVICE, bool>> GetAllV3DevicesSameType(XL_HWTYPE hwType) => deviceBackendManager.Devices
        .Where(device => device.HwType == hwType.Value)
        .Select(device => Tuple.Create(new XL_DEVICE { HwType = hwType, DevIndex = device.HwIndex, SerialNumber = device.SerialNumber }, device.IsV3Mode))
        .ToList();

    public void SwitchEthernetVersion(bool v3Mode) => CurrentDevice.SwitchEthernetVersion(v3Mode);

    public bool SelectDevice(int serialNumber, int devIndex)
    {
        // A devIndex of -1 matches any index, so the first device with that serial number wins. No
        // match leaves HwType and DevIndex unchanged.
        var device = deviceBackendManager.Devices.FirstOrDefault(d => d.SerialNumber == serialNumber && (devIndex == -1 || d.HwIndex == devIndex));
        if (device == null) return false;

        HwType = new XL_HWTYPE(device.HwType);
        DevIndex = device.HwIndex;
        return true;
    }

    public byte[] ReadConfiguration() => CurrentDevice.ReadConfiguration();

    public void WriteConfiguration(byte[] configuration) => CurrentDevice.WriteConfiguration(configuration);
}
