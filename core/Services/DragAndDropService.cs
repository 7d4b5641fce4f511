namespace Vector.HardwareConfigurator.ConfigurationInterface.Services;

/// <summary>Moves elements between the views.</summary>
public class DragAndDropService;
