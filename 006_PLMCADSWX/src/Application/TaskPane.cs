/*
 * A COM-visible WinForms user control whose only child is an ElementHost filling its whole area,
 * so WPF content can be shown in it.
 */
using SolidWorks.Interop.sldworks;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Interop;

namespace PLM_CAD_SWX.Application
{
    [ComVisible(true)]
    [ProgId(QUADARO_SW_ADDIN_PROGID)]
    public class TaskPane : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// COM registration ProgID for the SolidWorks TaskPane add-in (V2).
        /// </summary>
        public const string QUADARO_SW_ADDIN_PROGID = "QuadaRo.swAddinTaskPaneV2";

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Internal, so types in the same assembly can set its Child; it starts with no child.
        /// </summary>
        internal System.Windows.Forms.Integration.ElementHost interopHost;

        public TaskPane()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the host is docked and added, then resumed without forcing an
        /// immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.interopHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // interopHost
            // 
            this.interopHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.interopHost.Location = new System.Drawing.Point(0, 0);
            this.interopHost.Name = "interopHost";
            this.interopHost.Size = new System.Drawing.Size(500, 696);
            this.interopHost.TabIndex = 0;
            this.interopHost.Text = "interopHost";
            this.interopHost.Child = null;
            // 
            // TaskPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.interopHost);
            this.Name = "TaskPane";
            this.Size = new System.Drawing.Size(500, 696);
            this.ResumeLayout(false);
        }
    }
}
