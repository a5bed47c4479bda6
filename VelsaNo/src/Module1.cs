/*
 * The native functions the front end calls (one module under the names Module1, NativeMethods and
 * Win32 in the pieces): user32/kernel32 calls and the C runtime allocator go to the Win32
 * stand-in, the setup library's calls to its stand-in.
 */
using Win32Native;
using WoVSetupNative;

namespace VelsaNo
{
    internal static unsafe class Module1
    {
        internal const uint LOAD_LIBRARY_AS_DATAFILE = 2;

        internal static HINSTANCE__* LoadLibraryExW(string lpLibFileName, void* hFile, uint dwFlags)
        {
            return User32.LoadLibraryExW(lpLibFileName, hFile, dwFlags);
        }

        internal static uint LoadStringW(HINSTANCE__* hInstance, uint uID, char* lpBuffer, int cchBufferMax)
        {
            return (uint)User32.LoadStringW(hInstance, uID, lpBuffer, cchBufferMax);
        }

        internal static void* CreateEventW(int lpEventAttributes, int bManualReset, int bInitialState, int lpName)
        {
            return Kernel32.CreateEventW(lpEventAttributes, bManualReset, bInitialState, lpName);
        }

        internal static int SetEvent(void* hEvent)
        {
            return Kernel32.SetEvent(hEvent);
        }

        internal static int ResetEvent(void* hEvent)
        {
            return Kernel32.ResetEvent(hEvent);
        }

        internal static uint WaitForSingleObject(void* hHandle, uint dwMilliseconds)
        {
            return Kernel32.WaitForSingleObject(hHandle, dwMilliseconds);
        }

        internal static uint WaitForMultipleObjects(uint nCount, void** lpHandles, int bWaitAll, uint dwMilliseconds)
        {
            return Kernel32.WaitForMultipleObjects(nCount, lpHandles, bWaitAll, dwMilliseconds);
        }

        internal static int CloseHandle(void* hObject)
        {
            return Kernel32.CloseHandle(hObject);
        }

        // The native setup library

        internal static uint WSSetUserModelsAndSv(uint svSensitivity, long userModels)
        {
            return WoVSetup.WSSetUserModelsAndSv(svSensitivity, userModels);
        }

        internal static uint WSSetWovEnable(bool masterEnable, bool useStartupScript)
        {
            return WoVSetup.WSSetWovEnable(masterEnable, useStartupScript);
        }

        internal static uint WSGetWovEnable(out bool masterEnable, out bool useStartupScript)
        {
            return WoVSetup.WSGetWovEnable(out masterEnable, out useStartupScript);
        }

        // operator new / operator delete of the C runtime
        internal static void* operator_new(ulong size)
        {
            return CRuntime.malloc(size);
        }

        internal static void operator_delete(void* p)
        {
            CRuntime.free(p);
        }
    }
}
