namespace Vector.HardwareConfigurator.XLApi;

/// <summary>A driver hardware type number; its text is the type's name.</summary>
public readonly record struct XL_HWTYPE(int Value)
{
    public override string ToString()
    {
        var value = Value;
        return PluginAPIService.HardwareTypes.FirstOrDefault(type => type.HWType == value)?.HWName ?? value.ToString();
    }
}
