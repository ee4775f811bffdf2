using System;
using System.Runtime.InteropServices;

namespace PLM_CAD_NX.Application
{
    /// <summary>
    /// The Windows functions the plug-in calls on the NX window's handle.
    /// </summary>
    public static class ImportedMethods
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetClientRect(IntPtr hWnd, out Rect rect);

        public struct Rect
        {
            public int Left, Top, Right, Bottom;
        }
    }
}
