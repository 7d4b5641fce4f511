namespace Vector.HardwareConfigurator.Model.AbstractDataModel;

/// <summary>A port of an interface, the segment it belongs to and the application that uses it.</summary>
public class Port
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute]
    public string Segment { get; set; }

    [XmlAttribute]
    public string Application { get; set; }
}
