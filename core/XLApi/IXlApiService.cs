namespace Vector.HardwareConfigurator.XLApi;

/// <summary>The driver calls on the current device (HwType, DevIndex); DeviceNotFoundException when it is not connected.</summary>
public interface IXlApiService
{
    int DevIndex { get; set; }

    XL_HWTYPE HwType { get; set; }

    XL_HWTYPE ToHwTypeNum(string hwName);

    string GetDriverVersion();

    int GetSerialNumber();

    int GetArticleNumber();

    int GetHWRevision();

    /// <returns>The type's devices, each with whether it is in V3 mode.</returns>
    List<Tuple<XL_DEVICE, bool>> GetAllV3DevicesSameType(XL_HWTYPE hwType);

    void SwitchEthernetVersion(bool v3Mode);

    /// <summary>Makes the device with this serial number (at this index; -1: any) the current one, if connected.</summary>
    bool SelectDevice(int serialNumber, int devIndex);

    /// <returns>The device's configuration, or null when it holds none.</returns>
    byte[] ReadConfiguration();

    void WriteConfiguration(byte[] configuration);
}
