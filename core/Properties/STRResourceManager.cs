namespace Vector.HardwareConfigurator.ConfigurationInterface.Properties;

/// <summary>Builds the messages from the resource strings.</summary>
public class STRResourceManager
{
    public string GetString(string format, params object[] args) => string.Format(format, args);
}
