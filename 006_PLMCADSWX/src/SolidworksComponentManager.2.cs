namespace PLM_CAD_SWX
{
    public partial class SolidworksComponentManager
    {
        /// <summary>
        /// Window handle the vault calls take as the parent of their dialogs: the active document's
        /// view window, or 0 (no parent) when no document is open.
        /// </summary>
        public int SWXHandle => this.SOLIDWORKS?.IActiveDoc2?.IActiveView?.GetViewHWnd() ?? 0;

        /// <summary>
        /// Attaches the application's document handlers; sign-in calls this, and a second call
        /// attaches nothing more.
        /// </summary>
        public override void AttachEventHandlers()
        {
            if (this.EventsAttached)
            {
                return;
            }

            this.SOLIDWORKS.ActiveModelDocChangeNotify += SwApp_ActiveModelDocChangeNotify;
            this.SOLIDWORKS.FileOpenPreNotify += SwApp_FileOpenPreNotify;
            this.SOLIDWORKS.FileOpenPostNotify += SwApp_FileOpenPostNotify;
            this.SOLIDWORKS.FileNewNotify2 += SwApp_FileNewNotify2;
            this.SOLIDWORKS.FileCloseNotify += DAssemblyDocEvents_DestroyNotify2EventHandler;
            this.EventsAttached = true;
        }

        /// <summary>
        /// Removes the handlers added by AttachEventHandlers; sign-out and disconnecting call this.
        /// </summary>
        public new void DettachEventHandlers()
        {
            this.SOLIDWORKS.ActiveModelDocChangeNotify -= SwApp_ActiveModelDocChangeNotify;
            this.SOLIDWORKS.FileOpenPreNotify -= SwApp_FileOpenPreNotify;
            this.SOLIDWORKS.FileOpenPostNotify -= SwApp_FileOpenPostNotify;
            this.SOLIDWORKS.FileNewNotify2 -= SwApp_FileNewNotify2;
            this.SOLIDWORKS.FileCloseNotify -= DAssemblyDocEvents_DestroyNotify2EventHandler;
            this.EventsAttached = false;
        }
    }
}
