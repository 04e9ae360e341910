/*
 * Win32 constants and the user32 SetWindowLong import, used to write a value into a window's slot
 * chosen by index.
 */
using System;
using System.Runtime.InteropServices;

namespace GarriTor.XTensions.WelcomeScreen.Controllers
{
    static class Win32API
    {
        public const int GWLP_USERDATA = -21;
        public const int WS_EX_XTID = 0x52435357;
    }

    static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern int SetWindowLong(IntPtr hwnd, int index, int value);
    }
}
