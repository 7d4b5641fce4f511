namespace Vector.HardwareConfigurator.ConfigurationInterface.Obsolete;

/// <summary>The former log of the application, replaced by the logger service.</summary>
public class Logger;
