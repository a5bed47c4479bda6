// Stand-in for the service control manager's System.ServiceProcess.ServiceController (Status, ExecuteCommand),
// which throws NotImplementedException on Mono. A service counts as running while the lock file that
// `mono-service -l:<temp dir>/<ServiceName>.lock <Service>.exe` writes holds the pid of a live process.
// mono-service has no channel for custom commands, so an accepted command is written to the trace.
using System.Diagnostics;
using System.IO;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public class ServiceController
    {
        private readonly string serviceName;

        public ServiceController(string name)
        {
            serviceName = name;
        }

        public ServiceControllerStatus Status
        {
            get { return ProcessId() > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        public void ExecuteCommand(int command)
        {
            int pid = ProcessId();
            if (pid <= 0)
                throw new InvalidOperationException("Cannot control " + serviceName + " service: it is not running.");
            Trace.WriteLine("ServiceController: " + serviceName + " (pid " + pid + ") accepted custom command " + command);
        }

        private int ProcessId()
        {
            string lockFile = Path.Combine(Path.GetTempPath(), serviceName + ".lock");
            int pid;
            if (!File.Exists(lockFile) || !int.TryParse(File.ReadAllText(lockFile).Trim(), out pid))
                return 0;
            try
            {
                return Process.GetProcessById(pid).HasExited ? 0 : pid;
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }
    }
}
