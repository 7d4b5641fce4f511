// Stand-in for the device access layer.
using System.Xml.Linq;

namespace DeviceAccess;

/// <summary>A simulated device: its XML file (see README) and the configuration kept beside it.</summary>
public class Device(string file)
{
    private readonly XElement mData = XElement.Load(file);

    public int HwType { get; set; }

    public string HwName => (string)mData.Attribute("HwName");

    public int HwIndex => (int)mData.Attribute("HwIndex");

    public int SerialNumber => (int)mData.Attribute("SerialNumber");

    public int ArticleNumber => (int)mData.Attribute("ArticleNumber");

    public int HwRevision => (int)mData.Attribute("HwRevision");

    public string DriverVersion => (string)mData.Attribute("DriverVersion");

    public bool IsV3Mode => (bool?)mData.Attribute("V3Mode") ?? false;

    private string ConfigurationFile => Path.ChangeExtension(file, ".config");

    public byte[] ReadConfiguration() => File.Exists(ConfigurationFile) ? File.ReadAllBytes(ConfigurationFile) : null;

    public void WriteConfiguration(byte[] configuration) => File.WriteAllBytes(ConfigurationFile, configuration);

    public void SwitchEthernetVersion(bool v3Mode)
    {
        mData.SetAttributeValue("V3Mode", v3Mode);
        mData.Save(file);
    }
}
