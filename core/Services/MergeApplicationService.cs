/*
 * Parses a tool's XML bytes. For each application element, it writes the element's name into the
 * Application of every port, across all devices, whose name equals the element's port attribute.
 */
using System.Xml.Linq;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>Puts the applications of a tool onto the ports they use.</summary>
public class MergeApplicationService
{
    public void Merge(HardwareConfiguration configuration, byte[] toolXml)
    {
        var tool = XElement.Load(new MemoryStream(toolXml));
        var ports = configuration.VectorInterfaceConfigurations.SelectMany(device => device.Ports).ToList();
        foreach (var application in tool.Elements("application"))
        {
            // Matching is by port name only. A later application naming the same port overwrites
            // an earlier one.
            foreach (var port in ports.Where(port => port.Name == (string)application.Attribute("port")))
                port.Application = (string)application.Attribute("name");
        }
    }
}
