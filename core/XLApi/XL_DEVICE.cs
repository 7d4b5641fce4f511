namespace Vector.HardwareConfigurator.XLApi;

/// <summary>A device as the driver names it.</summary>
public class XL_DEVICE
{
    public XL_HWTYPE HwType { get; set; }

    public int DevIndex { get; set; }

    public int SerialNumber { get; set; }
}
