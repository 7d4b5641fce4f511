using System.Xml.Schema;
using Vector.HardwareConfigurator.Model.AbstractDataModel;

namespace Vector.HardwareConfigurator.Tests;

public class SerializationTests
{
    public static HardwareConfiguration Configuration(string hwName, params string[] ports) => new()
    {
        Version = "1.0.0.0",
        VectorInterfaceConfigurations = [new() { HwName = hwName, SerialNumber = 1001, Ports = ports.Select(port => new Port { Name = port, Segment = "Seg1" }).ToList() }]
    };

    [Fact]
    public void WrittenFileReadsBackEqualAndBrokenOneFailsValidate()
    {
        using var devices = new DeviceFolder();
        Serialization.Serialize(Configuration("VN5650", "Port1", "Port2"), "a.xml");
        File.WriteAllText("b.xml", "<HardwareConfiguration Version='1'><VectorInterfaceConfiguration HwName='VN5650'/></HardwareConfiguration>");

        var read = Serialization.Deserialize("a.xml", true).VectorInterfaceConfigurations.Single();
        Assert.Equal(("VN5650", 1001, "Port1,Port2"), (read.HwName, read.SerialNumber, string.Join(",", read.Ports.Select(port => port.Name))));
        Assert.Throws<XmlSchemaValidationException>(() => Serialization.Validate("b.xml"));
    }
}
