namespace Vector.HardwareConfigurator.ConfigurationInterface.Manager;

/// <summary>Hands the filter service to the views.</summary>
public class FilterServiceProvider
{
    public FilterService FilterService { get; set; }
}
