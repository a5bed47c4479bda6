/*
 * Stand-in for starting a process in the session of the logged-on user (WTSQueryUserToken and
 * CreateProcessAsUser), which these machines lack: the process starts in the caller's session.
 */
using System.Diagnostics;

public static class NativeCallProcessAsUser
{
    /// <summary>Starts the command file; true when a process was started.</summary>
    public static bool CallProcessAsUserWrapper(string _commandLine)
    {
        var info = new ProcessStartInfo(_commandLine) { UseShellExecute = false };
        using (var process = Process.Start(info))
        {
            return process != null;
        }
    }
}
