/*
 * The COM clients' part of CyteTia in one process: first does the registration tool's part
 * (regasm /tlb, which Mono lacks) for the classes holding [ComRegisterFunction], then starts
 * WovService as the service control manager does, activates the client, PP config and setup
 * proxies by CLSID through the COM runtime stand-in, runs one client session through every
 * client-proxy call (the wake phrase is spoken to the driver stand-in) and prints each result,
 * then stops the service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using CyteTia;
using Microsoft.Win32;

static class Program
{
    const string ClientProxyClsid = "5C91AFD9-7D06-4113-913E-D72DA91CE676";
    const string PpConfigProxyClsid = "A68F8E1F-D0A0-40BE-992F-AB82814DDD25";
    const string WovSetupProxyClsid = "1E38E370-F556-4940-A0E8-20992793DAA0";

    static T Activate<T>(string _clsid)
    {
        Guid clsid = new Guid(_clsid);
        Guid iid = ComNativeMethods.IID_IUnknown;
        IntPtr unknown;
        int hr = ComNativeMethods.CoCreateInstance(ref clsid, IntPtr.Zero, CLSCTX.LOCAL_SERVER, ref iid, out unknown);
        if (hr != 0)
            throw new COMException("CoCreateInstance " + _clsid, hr);
        // GetObjectForIUnknown wraps the pointer in a runtime callable wrapper that keeps its own
        // reference, so the finally block releases the reference that CoCreateInstance returned.
        try { return (T)Marshal.GetObjectForIUnknown(unknown); }
        finally { Marshal.Release(unknown); }
    }

    /// <summary>
    /// Casting the raw code to eWovErrorCodes prints the code's name; a code the enum does not
    /// define prints as its number.
    /// </summary>
    static void Show(string _call, uint _code)
    {
        Console.WriteLine("{0} -> {1}", _call, (CalrinoWovTypes.eWovErrorCodes)_code);
    }

    /// <summary>
    /// Finds the first static method, public or not, declared on the type and marked with the
    /// attribute, or null when there is none. With false, the attribute is not looked up through
    /// inheritance.
    /// </summary>
    static MethodInfo RegistrationFunction(Type _type, Type _attribute)
    {
        return _type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).FirstOrDefault(m => m.IsDefined(_attribute, false));
    }

    /// <summary>
    /// Prints the key, its values and then its subkeys depth first. The empty value name is the
    /// key's default value.
    /// </summary>
    static void Print(RegistryKey _key)
    {
        Console.WriteLine("  " + _key.Name);
        foreach (string name in _key.GetValueNames())
            Console.WriteLine("    {0} = {1}", name == "" ? "(default)" : name, _key.GetValue(name));
        foreach (string name in _key.GetSubKeyNames())
            using (var sub = _key.OpenSubKey(name))
                Print(sub);
    }

    /// <summary>
    /// As the tool does: writes the class key (CLSID\{guid} with InprocServer32) and its
    /// interface's key (the type library part), calls the class's registration function, and
    /// later its unregistration function. Registry.ClassesRoot is a folder of files under Mono.
    /// </summary>
    static void RegisterAndUnregister()
    {
        // Only classes that declare a [ComRegisterFunction] method are registered. The same list
        // is used again for unregistration.
        var classes = typeof(WovService).Assembly.GetTypes().Where(t => RegistrationFunction(t, typeof(ComRegisterFunctionAttribute)) != null).ToList();
        var keys = new List<string>();
        foreach (Type type in classes)
        {
            // The "B" format gives the GUID in braces, as registry key names use it.
            string clsid = @"CLSID\" + type.GUID.ToString("B");
            using (var key = Registry.ClassesRoot.CreateSubKey(clsid))
            using (var inproc = key.CreateSubKey("InprocServer32"))
            {
                key.SetValue("", type.FullName);
                inproc.SetValue("", "mscoree.dll");
            }
            foreach (Type itf in type.GetInterfaces())
                using (var key = Registry.ClassesRoot.CreateSubKey(@"Interface\" + itf.GUID.ToString("B")))
                    key.SetValue("", itf.Name);
            RegistrationFunction(type, typeof(ComRegisterFunctionAttribute)).Invoke(null, new object[] { type });
            Console.WriteLine("[ComRegisterFunction] of {0} -> keys and values:", type.Name);
            // The AppID key is the one named by the class key's AppID value, which the class's
            // registration function writes.
            using (var key = Registry.ClassesRoot.OpenSubKey(clsid))
            using (var appId = Registry.ClassesRoot.OpenSubKey(@"AppID\" + key.GetValue("AppID")))
            {
                Print(key);
                Print(appId);
                // The key names are gathered here so that each one can be checked after every
                // unregistration function has run.
                keys.AddRange(new[] { clsid, @"AppID\" + key.GetValue("AppID") });
            }
            keys.AddRange(type.GetInterfaces().Select(i => @"Interface\" + i.GUID.ToString("B")));
        }
        foreach (Type type in classes)
        {
            RegistrationFunction(type, typeof(ComUnregisterFunctionAttribute)).Invoke(null, new object[] { type });
            Console.WriteLine("[ComUnregisterFunction] of {0} called", type.Name);
        }
        // Distinct keeps a key that two classes share from being reported twice. This code deletes
        // none of the keys it wrote, so "gone" means an unregistration function removed that key.
        foreach (string name in keys.Distinct())
            using (var key = Registry.ClassesRoot.OpenSubKey(name))
                Console.WriteLine("  HKEY_CLASSES_ROOT\\{0} {1}", name, key == null ? "gone" : "still there");
    }

    static int Main()
    {
        RegisterAndUnregister();
        var service = new WovService();
        // OnStart and OnStop are protected, so reflection stands in for the service control
        // manager. Invoking the ServiceBase methods still runs WovService's overrides, because the
        // call is virtual.
        MethodInfo onStart = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
        MethodInfo onStop = typeof(ServiceBase).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
        onStart.Invoke(service, new object[] { new string[0] });
        Console.WriteLine("service started");
        // The finally block stops the service even when an activation or a proxy call throws.
        try
        {
            var client = Activate<ICalrinoClientProxy>(ClientProxyClsid);
            var ppConfig = Activate<ICalrinoPpConfigProxy>(PpConfigProxyClsid);
            var setup = Activate<ICalrinoWovSetupProxy>(WovSetupProxyClsid);

            Console.WriteLine("PPSetConfigRegPath (PP node) -> " + ppConfig.PPSetConfigRegPath(@"SOFTWARE\CyteTiaExample\PpDll"));
            // A registry node that does not exist shows the call's failure result.
            Console.WriteLine("PPSetConfigRegPath (missing node) -> " + ppConfig.PPSetConfigRegPath(@"SOFTWARE\CyteTiaExample\NoSuchNode"));
            bool enabled; uint maxWup;
            Console.WriteLine("SPIsWovEnabled -> {0}, enabled {1}", setup.SPIsWovEnabled(out enabled), enabled);
            Console.WriteLine("SPGetDriverConfiguration -> {0}, enabled {1}, max wake-up data {2}", setup.SPGetDriverConfiguration(out enabled, out maxWup), enabled, maxWup);
            CalrinoWovSetupConfiguration config;
            Console.WriteLine("SPGetRegistryOptions -> {0}, model {1}", setup.SPGetRegistryOptions(out config), config.intelRecogObjPath);
            // The options just read are written back unchanged, so the set call's result shows
            // without altering the configuration.
            Console.WriteLine("SPSetRegistryOptions (unchanged) -> " + setup.SPSetRegistryOptions(config));

            // The process id identifies this client in every client-proxy call that follows.
            uint pid = (uint)Process.GetCurrentProcess().Id;
            string vendor; bool dsp, dingless, csWup; uint mics, loopback, defaultPp, coordLen;
            Show("CPQuery", client.CPQuery(Guid.NewGuid(), pid, out vendor, out dsp, out dingless, out csWup, out mics, out loopback, out defaultPp, out coordLen));
            Console.WriteLine("  vendor {0}, DSP preprocessing {1}, mic channels {2}, loopback {3}, default stream type {4}, microphones {5}", vendor, dsp, mics, loopback, (CalrinoWovTypes.eStreamType)defaultPp, coordLen);

            // The geometry is sized by the microphone count that CPQuery returned. The loop below
            // reads the count as CPMicArrayQuery leaves it.
            var geometry = new INTEL_KSAUDIO_MIC_ARRAY_GEOMETRY { usNumberOfMicrophones = (ushort)coordLen };
            Show("CPMicArrayQuery", client.CPMicArrayQuery(pid, ref geometry));
            for (int i = 0; i < geometry.usNumberOfMicrophones; i++)
                Console.WriteLine("  microphone {0} at x={1} y={2} z={3}", i, geometry.KsMicCoord[i].wXCoord, geometry.KsMicCoord[i].wYCoord, geometry.KsMicCoord[i].wZCoord);

            Show("CPCreateStream", client.CPCreateStream(pid, "CyteTiaClientStream", (uint)eCalrinoSpeechModeWrapper.eCalrinoSpeechModeRawStream, (uint)CalrinoWovTypes.eStreamType.eRaw));
            Show("CPStart", client.CPStart(pid));

            // The service creates this named event, so it is opened only after CPStart. If the
            // event is missing, OpenExisting throws.
            using (var notification = EventWaitHandle.OpenExisting(@"Global\CyteTia_Notification"))
            {
                for (int round = 1; round <= 2; round++)
                {
                    Console.WriteLine("wake phrase spoken, streams woken: " + WovDevice.Instance.SpeakWakePhrase());
                    // WaitOne gives false after 5 seconds without a notification, and the round
                    // goes on to query the event anyway.
                    Console.WriteLine("notification received: " + notification.WaitOne(5000));
                    uint onset, phrase, flags; ushort keyPhrase, sv;
                    Show("CPEventQuery", client.CPEventQuery(pid, out onset, out phrase, out flags, out keyPhrase, out sv));
                    Console.WriteLine("  onset frames {0}, phrase frames {1}, flags {2}, key phrase {3}, SV score {4}", onset, phrase, flags, keyPhrase, sv);
                    // Waits up to 5 seconds for the client's listener stream to have no pending
                    // frames. On timeout the frame count is printed all the same.
                    SpinWait.SpinUntil(() => WovDevice.Instance.ListenerStreams[pid].PendingFrames == 0, 5000);
                    Console.WriteLine("  stream data read into the client's stream, frames so far: " + WovDevice.Instance.ListenerStreams[pid].FramesRead);
                    // The first round stops with re-arm true so the second wake phrase can be
                    // detected. The second round stops with re-arm false.
                    Show("CPStop (re-arm " + (round == 1) + ")", client.CPStop(pid, round == 1));
                }
            }
            Show("CPDestroyStream", client.CPDestroyStream(pid));
        }
        finally
        {
            onStop.Invoke(service, null);
            Console.WriteLine("service stopped");
        }
        // Returns 0 whenever no exception leaves the calls above.
        return 0;
    }
}
