namespace Vector.HardwareConfigurator.XLApi;

/// <summary>The device that a call is meant for is not connected.</summary>
public class DeviceNotFoundException(string message) : Exception(message);
