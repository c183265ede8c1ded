using System;
using System.Windows.Forms;
using Jalvimex.Net;

namespace Jalvimex.WinForm
{
    /// <summary>
    /// The window menu (system menu, Alt+Space) of a form.
    /// </summary>
    public class SystemMenuWindow
    {
        private readonly Form form;

        public SystemMenuWindow(Form form)
        {
            this.form = form;
        }

        /// <summary>
        /// Puts the form's window menu back to the system's default items. The menu belongs to
        /// user32, which exists on Windows only; elsewhere the window manager's own menu stays.
        /// </summary>
        public void LoadDefault()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            WinApi.GetSystemMenu(form.Handle, true);
        }
    }
}
