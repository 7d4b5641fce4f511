/*
 * Reads an XML file whose root must be vaset and builds one HardwareConfiguration per device
 * element. Each holds a single interface entry stamped with the application's version, with one
 * port per channel element. An unknown hardware name stops the whole migration with an exception.
 * With validate set, each result is serialized and checked against the schema before it is kept.
 */
using System.Xml.Linq;

namespace Vector.HardwareConfigurator.Migration;

/// <summary>Turns the devices of a vaset file (the old format) into configurations.</summary>
public class MigrationService(PluginAPIService pluginApiService)
{
    /// <param name="sourcePath">the file named in the messages.</param>
    public List<MigratedDevice> Migrate(string vasetPath, string sourcePath, bool validate)
    {
        var vaset = XElement.Load(vasetPath);
        if (vaset.Name != "vaset") throw new InvalidDataException($"{sourcePath} is not a vaset file.");

        var migratedDevices = new List<MigratedDevice>();
        foreach (var device in vaset.Elements("device"))
        {
            var hwName = (string)device.Attribute("hwName");
            // A missing hwName attribute casts to null, which no catalogue entry matches, so it is
            // also reported as unknown.
            if (pluginApiService.GetHWType(hwName) == null) throw new InvalidDataException($"{sourcePath}: the hardware {hwName} is unknown.");

            var configuration = new HardwareConfiguration
            {
                Version = Serialization.AppVersion.ToString(),
                VectorInterfaceConfigurations =
                [
                    new()
                    {
                        // The int casts throw when serialNumber or articleNumber is missing or not
                        // a number. Channel attributes cast to string and become null when absent.
                        HwName = hwName,
                        SerialNumber = (int)device.Attribute("serialNumber"),
                        ArticleNumber = (int)device.Attribute("articleNumber"),
                        Ports = device.Elements("channel").Select(channel => new Port { Name = (string)channel.Attribute("name"), Segment = (string)channel.Attribute("segment") }).ToList()
                    }
                ]
            };
            if (validate)
            {
                using var stream = new MemoryStream();
                Serialization.Serialize(configuration, stream);
                // Serializing leaves the position at the end, where validation would read nothing.
                stream.Position = 0;
                Serialization.Validate(stream);
            }

            // The hwIndex cast has the same rule as the other int attributes, and it is read only
            // after validation.
            migratedDevices.Add(new MigratedDevice(hwName, (int)device.Attribute("hwIndex"), configuration));
        }

        return migratedDevices;
    }
}
