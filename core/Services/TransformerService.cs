namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>Turns a configuration into the data that a device stores, and back.</summary>
public class TransformerService
{
    public byte[] ToDevice(HardwareConfiguration configuration)
    {
        using var stream = new MemoryStream();
        Serialization.Serialize(configuration, stream);
        return stream.ToArray();
    }

    public HardwareConfiguration FromDevice(byte[] data) => Serialization.Deserialize(new MemoryStream(data));
}
