using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;
using System.Linq;

namespace LoadBankUI
{
    //
    // Summary:
    //     Provides wrapper methods around native Windows API functions. These wrapper
    //     methods prevent callers from having to manage the DllImport definitions.
    internal static class NativeMethods
    {
        /// <summary>
        /// Win32 show command value for restore.
        /// </summary>
        private const uint SW_RESTORE = 9;
        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, uint Msg);


        /// <summary>
        /// Creates the window handle if it does not exist yet. SW_RESTORE brings back a minimized
        /// or maximized window to its normal size and place.
        /// </summary>
        public static void RestoreForm(Form f)
        {
            ShowWindow(f.Handle, SW_RESTORE);
        }
    }
}
