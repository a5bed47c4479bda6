/*
 * Entry point that sets the working directory to the executable's folder, then runs the service.
 */
using System;
using System.ServiceProcess;

namespace CyteTia
{
    static class Program
    {
        static void Main()
        {
            ServiceBase myService = new WovService();

            System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            ServiceBase.Run(myService);
        }
    }
}
