/*
 * Hosts a WCF service over net.tcp on the port named by the first argument, exposing
 * WoVServiceApiWrapper through two contracts at one address. The first run only registers the
 * event log source and exits; a restart is needed before hosting starts. Once the host is open,
 * Main opens its own client channel to the manager contract and, after a ten-second wait, polls
 * its Terminate property once a second. It closes the host when Terminate reads true or a poll
 * throws. Failures go to the event log, and most are also printed to the console.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using WoVClientApplicationDataTypes;

using WoVWrapper;

namespace WoVClientApplication.WoVWrapperHost
{
    public class WoVWrapperHost
    {
        /// <summary>
        /// Every EventLog write uses this source and log pair, so both must match what the first
        /// run registered.
        /// </summary>
        private static string EventSourceName = "IntelWoVClientAppHost";
        private static string EventLogName = "WoVClientAppHostLog";

        public static void Main(string[] args)
        {
            if (!EventLog.SourceExists(EventSourceName))
            {
                try
                {
                    // Registration can throw, for instance without rights to create a source; the
                    // error is printed and the program ends without hosting.
                    EventLog.CreateEventSource(EventSourceName, EventLogName);
                }
                catch (Exception e)
                {
                    Console.WriteLine("CreateEventSource({0}, {1}) thrown and exception: {2}", EventSourceName, EventLogName, e);
                    return;
                }
                // Even on success the program returns here, and the next run takes the else
                // branch.
                Console.WriteLine("Created IntelWoVClientAppHost EventSource, need to restart the application...");
            }
            else
            {
                // Only the presence of args[0] is checked; its text goes straight into both URIs.
                if (args.Length == 0)
                {
                    Console.WriteLine("Please specify service port number");
                    return;
                }

                // Add listener for unhandled exceptions in the CLR.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ErrorHandler);

                string uri = "net.tcp://localhost:" + args[0];
                // Listened for on the loopback address alone, so only this machine's programs reach the API
                // and its terminate control; they still call it at localhost.
                Uri listenUri = new Uri("net.tcp://127.0.0.1:" + args[0]);

                // With no security and maximum timeouts and sizes, idle connections, slow calls
                // and large messages are not cut off by binding limits.
                NetTcpBinding netTcpBinding = new NetTcpBinding(SecurityMode.None);
                netTcpBinding.SendTimeout = TimeSpan.MaxValue;
                netTcpBinding.ReceiveTimeout = TimeSpan.MaxValue;
                netTcpBinding.OpenTimeout = TimeSpan.MaxValue;
                netTcpBinding.CloseTimeout = TimeSpan.MaxValue;
                netTcpBinding.MaxBufferSize = Int32.MaxValue;
                netTcpBinding.MaxReceivedMessageSize = Int32.MaxValue;

                try
                {
                    // The host is disposed when the using block ends, after the explicit Close
                    // below.
                    using (ServiceHost host = new ServiceHost(typeof(WoVServiceApiWrapper), new Uri(uri)))
                    {
                        // Both contracts share one binding, address and listen URI, so they are
                        // served by a single TCP listener.
                        host.AddServiceEndpoint(typeof(IWoVServiceApiWrapper), netTcpBinding, uri, listenUri);
                        host.AddServiceEndpoint(typeof(IWoVServiceManager), netTcpBinding, uri, listenUri);

                        IWoVServiceManager manager;

                        // Open the service
                        try { 
                            host.Open();
                            // Reading Terminate on this proxy is a call into the hosted service,
                            // so the loop sees whatever value the service holds.
                            manager = ChannelFactory<IWoVServiceManager>.CreateChannel(new NetTcpBinding(SecurityMode.None), new EndpointAddress(uri));
                            // Mono connects a channel when it is created, and the host accepts no other client until that
                            // channel opens: open it now rather than at the first poll.
                            ((IClientChannel)manager).Open();
                            Console.WriteLine("Service started at: " + uri);
                        }
                        catch (Exception e) when (e is AddressAlreadyInUseException || (e as System.Net.Sockets.SocketException)?.SocketErrorCode == System.Net.Sockets.SocketError.AddressAlreadyInUse) // Mono: a SocketException
                        {
                            // A port already in use is logged only as a warning, not printed, and
                            // the program exits without hosting.
                            using (EventLog eventLog = new EventLog(EventLogName, ".",
                                EventSourceName))
                            {
                                eventLog.WriteEntry(String.Format("Error opening endpoint on address {0}, AddressAlreadyInUseException was thrown.",
                                    uri), EventLogEntryType.Warning);
                            }
                            return;
                        }
                        catch (Exception e)
                        {
                            // Any other open failure is logged as an error and printed, and the
                            // program exits.
                            using (EventLog eventLog = new EventLog(EventLogName, ".",
                                EventSourceName))
                            {
                                eventLog.WriteEntry(String.Format("Error opening endpoint on address {0}, Exception was thrown: {1}",
                                    uri, e.ToString()), EventLogEntryType.Error);
                            }
                            Console.WriteLine(e.ToString());
                            return;
                        }

                        // After this ten-second wait, polling runs once a second, so a stop
                        // request is noticed within about a second.
                        System.Threading.Thread.Sleep(10000);
                        for (; ; )
                        {
                            try
                            {
                                // The loop ends only here, when Terminate is true, or in the catch
                                // below.
                                if (manager.Terminate == true) // terminate the service
                                {
                                    break;
                                }
                            }
                            catch (Exception e)
                            {
                                // A failed poll, such as a faulted channel, is not retried: the
                                // loop ends and the host is closed.
                                Console.WriteLine(e);
                                using (EventLog eventLog = new EventLog(EventLogName, ".",
                                    EventSourceName))
                                {
                                    eventLog.WriteEntry(String.Format("Exception was thrown: {0}",
                                        e.ToString()), EventLogEntryType.Error);
                                }
                                break;
                            }
                            System.Threading.Thread.Sleep(1000);
                        }

                        // Close the service
                        host.Close();
                    }
                }
                catch (Exception e)
                {
                    // This catch covers failures outside opening, such as building the host,
                    // adding endpoints or closing it.
                    using (EventLog eventLog = new EventLog(EventLogName, ".",
                        EventSourceName))
                    {
                        eventLog.WriteEntry(String.Format("Exception was thrown: {0}", 
                            e.ToString()), EventLogEntryType.Error);
                    }
                    Console.WriteLine(e.ToString());
                }
            }
        }        

        /// <summary>
        /// Unhandled Exceptions in the CLR are caught by this handler.
        /// </summary>
        private static void ErrorHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // The handler only writes to the log; it does not stop the runtime from ending the
            // process after an unhandled exception.
            Exception e = (Exception)args.ExceptionObject;
            using (EventLog eventLog = new EventLog(EventLogName, ".",
                EventSourceName))
            {
                eventLog.WriteEntry(String.Format("Exception was thrown: {0}",
                                    e.ToString()), EventLogEntryType.Error);
            }            
        }
    }
}
