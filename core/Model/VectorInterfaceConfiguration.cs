/*
 * One device's entry in a configuration file: its name, serial number and article number as XML
 * attributes, and its ports as repeated Port elements directly inside it.
 */
namespace Vector.HardwareConfigurator.Model;

/// <summary>The configuration of one interface device.</summary>
public class VectorInterfaceConfiguration
{
    [XmlAttribute]
    public string HwName { get; set; }

    [XmlAttribute]
    public int SerialNumber { get; set; }

    [XmlAttribute]
    public int ArticleNumber { get; set; }

    [XmlElement("Port")]
    public List<Port> Ports { get; set; } = [];

    public override string ToString() => HwName;
}
