// Stand-in for the Windows Installer host's part in running a deferred custom action: makes a Session
// from Key=Value arguments (the CustomActionData), calls the named [CustomAction] method of the given
// assembly, and prints the session log, the messages and the ActionResult.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Deployment.WindowsInstaller;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("Usage: CustomActionRunner.exe <actions assembly> <action name> [Key=Value ...]");
            return 2;
        }
        var method = Assembly.LoadFrom(args[0]).GetExportedTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
            .FirstOrDefault(m => m.Name == args[1] && m.IsDefined(typeof(CustomActionAttribute), false));
        if (method == null)
        {
            Console.Error.WriteLine("No custom action " + args[1] + " in " + args[0]);
            return 2;
        }
        var data = new CustomActionData();
        foreach (string arg in args.Skip(2))
        {
            int eq = arg.IndexOf('=');
            data[eq < 0 ? arg : arg.Substring(0, eq)] = eq < 0 ? "" : arg.Substring(eq + 1);
        }
        Trace.Listeners.Add(new ConsoleTraceListener());
        var result = (ActionResult)method.Invoke(null, new object[] { new Session(data, Console.Out) });
        Console.WriteLine("ActionResult: " + result);
        return result == ActionResult.Success ? 0 : 1;
    }
}
