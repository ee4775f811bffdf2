/*
 * Wraps a raw window handle in the WinForms IWin32Window interface, fixed at construction.
 */
using System;

namespace PLM_CAD_NX.Application
{
    public class AppWindow : System.Windows.Forms.IWin32Window
    {
        public IntPtr Handle { get; private set; }

        public AppWindow(IntPtr handle)
        {
            Handle = handle;
        }
    }
}
