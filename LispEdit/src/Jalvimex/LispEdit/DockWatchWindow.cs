/*
 * Hosts a separate watch window inside this dockable panel. AddItem asks a service to add an
 * expression and gets back a window handle, which is reparented into this panel and maximized with
 * SetParent and ShowWindow. Each size change restarts a 200 ms timer. Once the left mouse button
 * is up, the tick reparents and maximizes the hosted window again so that it fills the new client
 * area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;

namespace Jalvimex.LispEdit
{
    //表达式监视窗口
    public class DockWatchWindow : DockContent
    {
        private MainForm mainForm;
        /// <summary>
        /// Handle of the hosted window; it stays IntPtr.Zero until AddItem has run.
        /// </summary>
        IntPtr watchHandle;
        [DllImport("user32.dll")]
        static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);
        private IContainer components;
        private System.Windows.Forms.Timer resizeTimer;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DockWatchWindow(MainForm main)
        {
            this.mainForm = main;
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddItem(string text)
        {
            // A fresh service object is created for each call and disposed when the call ends.
            using (ServiceAcad serviceAcad = new ServiceAcad())
            {
                //启动监视窗口
                long handle = serviceAcad.l_Service.AddWatch(text);
                // The window is reparented only when the returned handle differs from the one
                // already hosted, so watches added to the same window skip this step.
                if (this.watchHandle.ToInt64() != handle)
                {
                    this.watchHandle = new IntPtr(handle);
                    //设置父窗口
                    DockWatchWindow.SetParent(this.watchHandle, base.Handle);
                    // 3 is the Win32 SW_MAXIMIZE command, which makes the child fill this panel's
                    // client area.
                    DockWatchWindow.ShowWindow(this.watchHandle, 3);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DockWatchWindow_SizeChanged(object sender, EventArgs e)
        {
            // Restarting the timer on every size change means a burst of resizes produces a single
            // refit, 200 ms after the last one.
            this.resizeTimer.Stop();
            this.resizeTimer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void resizeTimer_Tick(object sender, EventArgs e)
        {

            // While the left button is held, as during a splitter drag, the timer keeps ticking
            // and checking every 200 ms; it stops only after the button is released.
            if (Control.MouseButtons != MouseButtons.Left)
            {
                this.resizeTimer.Stop();
                // Nothing is hosted yet, so there is nothing to refit.
                if (this.watchHandle != IntPtr.Zero)
                {
                    DockWatchWindow.SetParent(this.watchHandle, base.Handle);
                    DockWatchWindow.ShowWindow(this.watchHandle, 3);
                }

            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is created on the components container, so Dispose releases it together with
        /// the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DockWatchWindow));
            this.resizeTimer = new System.Windows.Forms.Timer(this.components);
            base.SuspendLayout();
            this.resizeTimer.Interval = 200;
            this.resizeTimer.Tick += new System.EventHandler(this.resizeTimer_Tick);
            base.ClientSize = new System.Drawing.Size(366, 110);
            base.Font = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            base.Name = "DockWatchWindow";
            this.Text = "表达式监视";
            base.SizeChanged += new System.EventHandler(this.DockWatchWindow_SizeChanged);
            base.ResumeLayout(false);
        }
  
    }
}
