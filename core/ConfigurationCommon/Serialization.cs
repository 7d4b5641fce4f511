/*
 * Converts HardwareConfiguration objects to and from XML through one shared XmlSerializer. The
 * path overloads open or create the file and hand the stream to the stream overloads. Validate
 * checks a document against the schema embedded in the assembly. Deserialize(path, true) runs that
 * check first, so a file that fails the schema throws before any object is built.
 */
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Vector.HardwareConfigurator.ConfigurationCommon;

/// <summary>Reads, writes and checks configuration files.</summary>
public static class Serialization
{
    /// <summary>
    /// Built once and reused by every Serialize and Deserialize overload.
    /// </summary>
    private static readonly XmlSerializer sSerializer = new(typeof(HardwareConfiguration));

    /// <summary>The version that this application writes and the newest it reads.</summary>
    public static Version AppVersion => Assembly.GetExecutingAssembly().GetName().Version;

    public static void Serialize(HardwareConfiguration configuration, string path)
    {
        using var stream = File.Create(path);
        Serialize(configuration, stream);
    }

    public static void Serialize(HardwareConfiguration configuration, Stream stream) => sSerializer.Serialize(stream, configuration);

    public static HardwareConfiguration Deserialize(string path, bool validate)
    {
        if (validate) Validate(path);
        using var stream = File.OpenRead(path);
        return Deserialize(stream);
    }

    public static HardwareConfiguration Deserialize(Stream stream) => (HardwareConfiguration)sSerializer.Deserialize(stream);

    public static void Validate(string path) => Validate(File.OpenRead(path));

    public static void Validate(Stream stream)
    {
        // CloseInput makes disposing the reader also close the stream, which is how Validate(path)
        // releases the file it opened. With no validation handler attached, a schema error is
        // thrown.
        var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, CloseInput = true };
        settings.Schemas.Add(null, XmlReader.Create(Assembly.GetExecutingAssembly().GetManifestResourceStream("HardwareConfiguration.xsd")));

        using var reader = XmlReader.Create(stream, settings);
        // Reading every node to the end is what drives validation, so the loop body needs nothing.
        while (reader.Read())
        {
        }
    }
}
