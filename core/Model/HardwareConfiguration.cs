namespace Vector.HardwareConfigurator.Model;

/// <summary>A configuration file: the configurations of its interface devices.</summary>
public class HardwareConfiguration
{
    [XmlAttribute]
    public string Version { get; set; }

    [XmlElement("VectorInterfaceConfiguration")]
    public List<VectorInterfaceConfiguration> VectorInterfaceConfigurations { get; set; } = [];
}
