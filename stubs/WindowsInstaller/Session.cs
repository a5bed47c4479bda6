// Stand-in for the Windows Installer DTF API (Microsoft.Deployment.WindowsInstaller: Session, Record,
// CustomActionData, InstallMessage, ActionResult, CustomActionAttribute), whose Session only msi.dll can make.
// Only the members the custom actions call; the session log and messages go to a writer given by the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Deployment.WindowsInstaller
{
    public enum ActionResult
    {
        Success,
        Failure
    }

    public enum InstallMessage
    {
        Error = 0x01000000,
        Warning = 0x02000000
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
    }

    public class Record
    {
        public string FormatString { get; set; }
    }

    /// <summary>The deferred action's Key=Value data.</summary>
    public class CustomActionData : Dictionary<string, string>
    {
    }

    public class Session
    {
        private readonly TextWriter output;

        public Session(CustomActionData customActionData, TextWriter output)
        {
            CustomActionData = customActionData;
            this.output = output;
        }

        public CustomActionData CustomActionData { get; }

        public void Log(string msg)
        {
            output.WriteLine(msg);
        }

        public void Message(InstallMessage messageType, Record record)
        {
            output.WriteLine("[" + messageType + "] " + record.FormatString);
        }
    }
}
