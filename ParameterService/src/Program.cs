/*
 * Service entry point. It makes the executable's folder the working directory so that relative
 * paths resolve there, then runs one ParameterService.
 */
using System.IO;
using System.ServiceProcess;

namespace ParameterService
{
    internal static class Program
    {
        private static void Main()
        {
            Directory.SetCurrentDirectory(System.AppDomain.CurrentDomain.BaseDirectory);

            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[]
            {
                new ParameterService()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
