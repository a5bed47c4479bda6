// Stand-in for the Win32 calls of the C++/CLI front end (user32 LoadLibraryExW/LoadStringW,
// kernel32 CreateEventW/SetEvent/WaitForSingleObject/CloseHandle, the C runtime malloc/free):
// the string module is a plain string table file, events are managed wait handles and memory
// comes from the process heap.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>Module handle of the Windows headers; here it stands for a loaded string table.</summary>
public struct HINSTANCE__
{
    public int unused;
}

namespace Win32Native
{
    public static unsafe class User32
    {
        /// <summary>Loads a string table: lines "id&lt;TAB&gt;text", with \n, \t and \\ escapes.</summary>
        public static HINSTANCE__* LoadLibraryExW(string fileName, void* hFile, uint flags)
        {
            if (!File.Exists(fileName))
                return null;
            var table = new Dictionary<uint, string>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                int tab = line.IndexOf('\t');
                uint id;
                if (tab <= 0 || !uint.TryParse(line.Substring(0, tab), out id))
                    continue;
                table[id] = Unescape(line.Substring(tab + 1));
            }
            return (HINSTANCE__*)GCHandle.ToIntPtr(GCHandle.Alloc(table));
        }

        public static int FreeLibrary(HINSTANCE__* hModule)
        {
            if (hModule == null)
                return 0;
            GCHandle.FromIntPtr((IntPtr)hModule).Free();
            return 1;
        }

        /// <summary>Copies string uID (cut to cchBufferMax - 1 chars) with its terminating null; returns its length, 0 if missing.</summary>
        public static int LoadStringW(HINSTANCE__* hInstance, uint uID, char* lpBuffer, int cchBufferMax)
        {
            if (lpBuffer == null || cchBufferMax <= 0)
                return 0;
            lpBuffer[0] = '\0';
            if (hInstance == null)
                return 0;
            var table = (Dictionary<uint, string>)GCHandle.FromIntPtr((IntPtr)hInstance).Target;
            string text;
            if (!table.TryGetValue(uID, out text))
                return 0;
            int n = Math.Min(text.Length, cchBufferMax - 1);
            for (int i = 0; i < n; i++)
                lpBuffer[i] = text[i];
            lpBuffer[n] = '\0';
            return n;
        }

        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
                return s;
            var sb = new System.Text.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }

    public static unsafe class Kernel32
    {
        public const uint WAIT_OBJECT_0 = 0;
        public const uint WAIT_TIMEOUT = 0x102;
        public const uint INFINITE = 0xFFFFFFFF;

        /// <summary>Creates an unnamed event; the handle refers to a managed wait handle until CloseHandle.</summary>
        public static void* CreateEventW(int lpEventAttributes, int bManualReset, int bInitialState, int lpName)
        {
            EventWaitHandle ev = new EventWaitHandle(bInitialState != 0,
                bManualReset != 0 ? EventResetMode.ManualReset : EventResetMode.AutoReset);
            return (void*)GCHandle.ToIntPtr(GCHandle.Alloc(ev));
        }

        public static int SetEvent(void* hEvent)
        {
            EventWaitHandle ev = Get(hEvent);
            return ev != null && ev.Set() ? 1 : 0;
        }

        public static int ResetEvent(void* hEvent)
        {
            EventWaitHandle ev = Get(hEvent);
            return ev != null && ev.Reset() ? 1 : 0;
        }

        public static uint WaitForSingleObject(void* hHandle, uint dwMilliseconds)
        {
            EventWaitHandle ev = Get(hHandle);
            int timeout = dwMilliseconds == INFINITE ? Timeout.Infinite : (int)dwMilliseconds;
            return ev.WaitOne(timeout) ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
        }

        /// <summary>Waits for any one of the events (bWaitAll false); returns WAIT_OBJECT_0 + its index.</summary>
        public static uint WaitForMultipleObjects(uint nCount, void** lpHandles, int bWaitAll, uint dwMilliseconds)
        {
            var handles = new WaitHandle[nCount];
            for (int i = 0; i < nCount; i++)
                handles[i] = Get(lpHandles[i]);
            int timeout = dwMilliseconds == INFINITE ? Timeout.Infinite : (int)dwMilliseconds;
            if (bWaitAll != 0)
                return WaitHandle.WaitAll(handles, timeout) ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
            int index = WaitHandle.WaitAny(handles, timeout);
            return index == WaitHandle.WaitTimeout ? WAIT_TIMEOUT : WAIT_OBJECT_0 + (uint)index;
        }

        public static int CloseHandle(void* hObject)
        {
            if (hObject == null)
                return 0;
            GCHandle handle = GCHandle.FromIntPtr((IntPtr)hObject);
            ((IDisposable)handle.Target).Dispose();
            handle.Free();
            return 1;
        }

        public static void Sleep(uint dwMilliseconds)
        {
            Thread.Sleep((int)dwMilliseconds);
        }

        private static EventWaitHandle Get(void* h)
        {
            return h == null ? null : GCHandle.FromIntPtr((IntPtr)h).Target as EventWaitHandle;
        }
    }

    /// <summary>The C runtime allocator (malloc/free).</summary>
    public static unsafe class CRuntime
    {
        public static void* malloc(ulong size)
        {
            return (void*)Marshal.AllocHGlobal((IntPtr)(long)size);
        }

        public static void free(void* p)
        {
            if (p != null)
                Marshal.FreeHGlobal((IntPtr)p);
        }
    }
}
