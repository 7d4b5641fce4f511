namespace Vector.HardwareConfigurator.ConfigurationInterface.Obsolete;

/// <summary>The log of the application, written to the debug output.</summary>
public class LoggerServiceMock
{
    public void WriteLine(string line) => System.Diagnostics.Debug.WriteLine(line);
}
