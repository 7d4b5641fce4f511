namespace Vector.HardwareConfigurator.ConfigurationCommon;

/// <summary>The one shared instance of <typeparamref name="T"/>.</summary>
public static class Singleton<T> where T : new()
{
    public static T Instance { get; } = new T();
}
