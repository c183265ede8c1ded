// Stands in for the licence control Jalvimex.Net.LicenseControl (outside code) that FormLic
// hosts. It always refuses: no file, key or password gives a licence, and its button reports
// IsOK false.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalvimex.Net
{
    public class LicenseControl : UserControl
    {
        public class LicEventArgs : EventArgs
        {
            public LicEventArgs(bool isOK)
            {
                IsOK = isOK;
            }

            public bool IsOK { get; }
        }

        private TabControl tabControl1 = new TabControl();
        private Label labelFile = new Label();
        private Button buttonLic = new Button();

        public event EventHandler<LicEventArgs> ClickLic;

        public static string QQ
        {
            get { return ""; }
        }

        public LicenseControl()
        {
            labelFile.Dock = DockStyle.Top;
            labelFile.Height = 40;
            buttonLic.Text = "授权";
            buttonLic.Location = new Point(10, 50);
            buttonLic.Click += (s, e) => ClickLic?.Invoke(this, new LicEventArgs(false));
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.TabPages.Add("授权");
            tabControl1.TabPages.Add("注册");
            tabControl1.TabPages.Add("QQ");
            tabControl1.TabPages[0].Controls.Add(buttonLic);
            tabControl1.TabPages[0].Controls.Add(labelFile);
            Controls.Add(tabControl1);
        }

        public static LicenseRturn CheckLicFile(string fileName, string key, string password)
        {
            return new LicenseRturn();
        }

        public void Init(string fileName, string key, string password)
        {
            labelFile.Text = fileName;
        }

        public void HideTab(int index)
        {
            tabControl1.TabPages.RemoveAt(index);
        }
    }
}
