/*
 * Hosts a WPF element inside a dockable panel: InitializeComponent builds an ElementHost that
 * fills the client area, and the UIElement constructor places its argument into that host as the
 * child.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using WeifenLuo.WinFormsUI.Docking;

namespace Jalvimex.LispEdit
{
    public class DockWPF : DockContent
    {
        private System.ComponentModel.IContainer components;
        private ElementHost elementHost1;

        public DockWPF()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The host exists only after InitializeComponent, so the child is assigned after that
        /// call.
        /// </summary>
        public DockWPF(UIElement child)
        {
            this.InitializeComponent();
            elementHost1.Child = child;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(234, 293);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            // 
            // DockWPF
            // 
            this.ClientSize = new System.Drawing.Size(234, 293);
            this.Controls.Add(this.elementHost1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "DockWPF";
            this.TabText = "工具栏";
            this.ResumeLayout(false);
        }
    }
}
