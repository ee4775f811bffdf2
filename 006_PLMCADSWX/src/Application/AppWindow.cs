/*
 * Adapts a SOLIDWORKS frame to the WinForms window-owner interface, exposing the frame's 64-bit
 * menu handle value as the window handle.
 */
using SolidWorks.Interop.sldworks;
using System;
using System.Windows.Forms;

namespace PLM_CAD_SWX.Application
{
    public class AppWindow : IWin32Window, IswFrame
    {
        public IFrame Frame { get; set; }
        public IntPtr Handle { get; private set; }
        public AppWindow(IFrame frame)
        {
            Frame = frame;
            Handle = new IntPtr(frame.GetMenux64());
        }
    }
}
