/*
 * Parses arguments into options: each token starting with -- becomes a key, holding the tokens
 * after it up to the next such token. Properties read values by position. The Should flags follow
 * from whether an option, or a usable value of it, is present.
 */
using System.Net;
using System.Net.Sockets;

namespace Vector.HardwareConfigurator.ConfigurationInterface.Utils;

/// <summary>The command line's options; one whose value is missing or bad counts as absent.</summary>
public class CommandLine
{
    private readonly Dictionary<string, string[]> mOptions = [];

    public CommandLine(string[] args)
    {
        for (var i = 0; i < args.Length; i++)
        {
            // Example: "--migrate a.vaset out --server" gives --migrate → [a.vaset, out] and
            // --server → []. A repeated option keeps its last values.
            if (args[i].StartsWith("--")) mOptions[args[i]] = args.Skip(i + 1).TakeWhile(value => !value.StartsWith("--")).ToArray();
        }
    }

    public bool ShouldStartBackendServer => mOptions.ContainsKey("--server");

    public bool ShouldFlash => FlashFile != null;

    public bool ShouldDoMigration => MigrationTargetPath != null;

    public bool ShouldDoMigrationWizard => VectorToolXml != null;

    public bool ShouldBackup => mOptions.ContainsKey("--backup");

    public bool ShouldRestore => mOptions.ContainsKey("--restore");

    public bool ShouldOpenDeviceByFile => OpenDeviceByFilePath != null;

    public bool ShouldUSBRemote => USBHwType != null;

    public bool ShouldIPv4Remote => Ipv4Address != null;

    public bool ShouldRemote => ShouldUSBRemote || ShouldIPv4Remote;

    public bool HasObjectIdentifier => !string.IsNullOrEmpty(HwName);

    public string FlashFile => Value("--flash");

    /// <summary>
    /// Needs the target path as well, so --migrate with a single value gives neither a file nor a
    /// migration.
    /// </summary>
    public string VasetFile => ShouldDoMigration ? Value("--migrate") : null;

    public string MigrationTargetPath => Value("--migrate", 1);

    public string VectorToolXml => Value("--migrationWizard");

    public string OpenDeviceByFilePath => Value("--deviceConfigFilePath");

    public string Caller => Value("--caller");

    public string HwName => Value("--hwName");

    /// <summary>
    /// A missing or non-numeric value gives 0.
    /// </summary>
    public int HwIndex => int.TryParse(Value("--hwIndex"), out var hwIndex) ? hwIndex : 0;

    /// <summary>
    /// Expects "--usbRemote type index". The type counts only when the second value parses as an
    /// int: "--usbRemote VN5640 2" gives type VN5640 and index 2.
    /// </summary>
    public string USBHwType => int.TryParse(Value("--usbRemote", 1), out _) ? Value("--usbRemote") : null;

    public int USBHwIndex => int.TryParse(Value("--usbRemote", 1), out var usbHwIndex) ? usbHwIndex : 0;

    /// <summary>
    /// Only IPv4 addresses count; an IPv6 address is treated as absent.
    /// </summary>
    public IPAddress Ipv4Address => IPAddress.TryParse(Value("--ipv4Remote"), out var address) && address.AddressFamily == AddressFamily.InterNetwork ? address : null;

    private string Value(string option, int position = 0) => mOptions.TryGetValue(option, out var values) && values.Length > position ? values[position] : null;
}
