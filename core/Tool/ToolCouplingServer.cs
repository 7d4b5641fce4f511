/*
 * Runs a background loop that serves one named-pipe client at a time. Each line received is parsed
 * into a driver call on the given service, and the result goes back as one line. When a client
 * disconnects, its pipe is disposed and a new one waits for the next client. Unknown requests and
 * missing devices are answered with text starting with ERROR instead of ending the session.
 */
using System.IO.Pipes;

namespace Vector.HardwareConfigurator.Tool;

/// <summary>Serves driver calls to another tool on a named pipe: a request a line, an answer a line.</summary>
public static class ToolCouplingServer
{
    public const string PipeName = "HardwareConfiguratorToolCoupling";

    public static void OpenServer(IXlApiService xlApiService)
    {
        Task.Run(async () =>
        {
            while (true)
            {
                using var pipe = new NamedPipeServerStream(PipeName);
                await pipe.WaitForConnectionAsync();
                using var reader = new StreamReader(pipe);
                using var writer = new StreamWriter(pipe) { AutoFlush = true };
                string request;
                // ReadLineAsync returns null once the client closes its end, which ends this
                // client's session.
                while ((request = await reader.ReadLineAsync()) != null)
                {
                    await writer.WriteLineAsync(Answer(xlApiService, request));
                }
            }
        });
    }

    private static string Answer(IXlApiService xlApiService, string request)
    {
        try
        {
            switch (request.Split(' '))
            {
                case ["GetDriverVersion"]: return xlApiService.GetDriverVersion();
                case ["GetSerialNumber"]: return xlApiService.GetSerialNumber().ToString();
                case ["GetArticleNumber"]: return xlApiService.GetArticleNumber().ToString();
                case ["GetHWRevision"]: return xlApiService.GetHWRevision().ToString();
                // Matches only exactly two words whose second parses as a bool, e.g.
                // "SwitchEthernetVersion true". Any other form falls through to the error answer.
                case ["SwitchEthernetVersion", var v3Mode] when bool.TryParse(v3Mode, out var on):
                    xlApiService.SwitchEthernetVersion(on);
                    return "OK";
                default: return $"ERROR unknown request: {request}";
            }
        }
        catch (DeviceNotFoundException e)
        {
            return $"ERROR {e.Message}";
        }
    }
}
