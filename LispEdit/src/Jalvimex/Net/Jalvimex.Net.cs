/*
 * Groups Win32 and WinForms helpers. IniFile reads and writes INI values through the kernel32
 * profile calls. ResourceHelper and several PathHelp methods find the calling code from the stack,
 * then load embedded resources or build paths next to that code's assembly. PathHelp.AppData
 * creates a shared folder on first use, and FormLic checks or edits License.dat inside it. Logo
 * keeps at most one countdown splash open at a time through a static field. WinApi holds user32
 * declarations plus word-splitting and window-lookup helpers.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace Jalvimex.Net
{
	/// <summary>
	/// Keeps no cached state beyond the path: every Write and ReadValue goes straight to the file
	/// through the Win32 profile functions.
	/// </summary>
	public class IniFile
	{
		[DllImport("kernel32", CharSet = CharSet.None, EntryPoint = "WritePrivateProfileString", ExactSpelling = false)]
		private static extern long WritePrivateProfileString([MarshalAs(UnmanagedType.LPStr)] string lpAppName, [MarshalAs(UnmanagedType.LPStr)] string lpKeyName, [MarshalAs(UnmanagedType.LPStr)] string lpString, [MarshalAs(UnmanagedType.LPStr)] string lpFileName);

		[DllImport("kernel32", CharSet = CharSet.None, EntryPoint = "GetPrivateProfileString", ExactSpelling = false)]
		private static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.LPStr)] string lpAppName, [MarshalAs(UnmanagedType.LPStr)] string lpKeyName, [MarshalAs(UnmanagedType.LPStr)] string lpDefault, StringBuilder lpReturnedString, int nSize, [MarshalAs(UnmanagedType.LPStr)] string lpFileName);

		/// <summary>
		/// Passed to Win32 unchanged; a path without a directory part is looked up by Windows in
		/// the Windows directory, not the working directory.
		/// </summary>
		private string path;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IniFile(string path)
		{
			this.path = path;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Write(string section, string key, string value)
		{
			// The return value is not checked, so a failed write goes unnoticed; by the Win32
			// rules a null key removes the whole section and a null value removes the key.
			IniFile.WritePrivateProfileString(section, key, value, this.path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadValue(string section, string key)
		{
			// The buffer holds 255 characters including the terminator, so at most 254 come back;
			// for example, a 300-character value returns only its first 254.
			StringBuilder stringBuilder = new StringBuilder(255);
			// A missing section or key yields the "" default, so an absent key and an empty value
			// read the same.
			IniFile.GetPrivateProfileString(section, key, "", stringBuilder, 255, this.path);
			return stringBuilder.ToString();
		}
	}
}















namespace Jalvimex.Net
{
	/// <summary>
	/// Resource names are built from the caller's namespace, so a caller in Jalvimex.Net asking for
	/// "Images.a.png" looks up "Jalvimex.Net.Images.a.png".
	/// </summary>
	public class ResourceHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Stream ReadStream(string resPath)
		{
			// Frame 1 is the method that called ReadStream; NoInlining keeps ReadStream in its own
			// frame so that index stays correct.
			MethodBase method = new StackFrame(1).GetMethod();
			Assembly assembly = method.DeclaringType.Assembly;
			string name = method.DeclaringType.Namespace;
			// GetManifestResourceStream returns null when no resource has that name, so callers
			// must check the result.
			return assembly.GetManifestResourceStream(name + "." + resPath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Bitmap ReadImage(string resPath)
		{
			MethodBase method = new StackFrame(1).GetMethod();
			Assembly assembly = method.DeclaringType.Assembly;
			string name = method.DeclaringType.Namespace;
			// The bitmap is copied, so it does not rest on the stream that is closed here.
			using (Stream stream = assembly.GetManifestResourceStream(name + "." + resPath))
			using (Bitmap bitmap = new Bitmap(stream))
			{
				return new Bitmap(bitmap);
			}
		}
	}
}















namespace Jalvimex.Net
{
	/// <summary>
	/// Static helpers; the only shared state is the cached AppData path.
	/// </summary>
	public static class PathHelp
	{
		public static string AppData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The first call builds and caches the path. Concurrent first calls may each build
				// it, and CreateDirectory does nothing when the folder already exists.
				if (appDataPath == null)
				{
					// CommonApplicationData is a machine-wide folder shared by all users, and
					// FormLic keeps License.dat here.
					appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\LispEdit";
					if (!Directory.Exists(appDataPath))
					{
						Directory.CreateDirectory(appDataPath);
					}
				}
				return PathHelp.appDataPath;
			}
		}

		private static string appDataPath;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string RemoveFileNameInvalid(string name)
		{
			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
			// Each invalid character becomes '_', for example "a:b?.txt" gives "a_b_.txt";
			// reserved device names pass through unchanged.
			foreach (char c in invalidFileNameChars)
			{
				name = name.Replace(c, '_');
			}
			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string MakeRelativePath(string basePath, string targetPath)
		{
			// Both arguments must be absolute paths or the Uri constructor throws
			// UriFormatException.
			Uri baseUri = new Uri(basePath);
			Uri targetUri = new Uri(targetPath);
			// A base without a trailing separator counts as a file. So base "C:\proj\a.lsp" with
			// target "C:\proj\lib\b.lsp" gives "lib/b.lsp", while base "C:\proj" gives
			// "proj/lib/b.lsp".
			string text = baseUri.MakeRelativeUri(targetUri).ToString();
			// Uri escapes characters such as spaces ("%20"), so unescaping restores them before
			// slashes are turned into backslashes; a "+" stays a "+".
			return Uri.UnescapeDataString(text).Replace("/", "\\");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string MakeAbsolutePath(string basePath, string relative)
		{
			// The relative part resolves against the base's folder, as in MakeRelativePath: base
			// "C:\proj\a.lsp" plus "lib\b.lsp" gives "C:\proj\lib\b.lsp", and LocalPath returns
			// the backslash form.
			Uri uri = new Uri(new Uri(basePath), relative);
			return uri.LocalPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMePath(int deep)
		{
			// deep counts frames from here: 0 is this method, 1 its caller, 2 the caller's caller;
			// the result is the file of that frame's assembly.
			MethodBase method = new StackFrame(deep).GetMethod();
			return method.DeclaringType.Assembly.Location;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMePath()
		{
			// Frame 1 is the direct caller; false skips loading file and line details, which are
			// not needed here.
			MethodBase method = new StackFrame(1, false).GetMethod();
			return method.DeclaringType.Assembly.Location;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMeDirectory()
		{
			MethodBase method = new StackFrame(1, false).GetMethod();
			return Path.GetDirectoryName(method.DeclaringType.Assembly.Location);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMePath(string file)
		{
			MethodBase method = new StackFrame(1, false).GetMethod();
			string directoryName = Path.GetDirectoryName(method.DeclaringType.Assembly.Location);
			// Joins with a single backslash, so file should be a bare relative name such as
			// "cfg\x.ini".
			return directoryName + "\\" + file;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMePath(int deep, string file)
		{
			MethodBase method = new StackFrame(deep).GetMethod();
			string directoryName = Path.GetDirectoryName(method.DeclaringType.Assembly.Location);
			return directoryName + "\\" + file;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetObjPath(object obj, string file)
		{
			// Uses the runtime type of obj, so a derived object from another assembly resolves to
			// that assembly's folder.
			Assembly assembly = obj.GetType().Assembly;
			return Path.GetDirectoryName(assembly.Location) + "\\" + file;
		}
	}
}















namespace Jalvimex.Net
{
	/// <summary>
	/// Modal dialog around a LicenseControl bound to License.dat; the static helpers either check
	/// the file silently or show the dialog and report whether it ended with OK.
	/// </summary>
	public class FormLic : Form
	{
		private IContainer icontainer_0;

		private LicenseControl licenseControl1;

		/// <summary>
		/// Cached delegate for HideQQTab, created on the first ShowLicHideQQ call and reused
		/// afterwards.
		/// </summary>
		private static Action<FormLic> action_0;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormLic(string key, string password)
		{
			this.InitializeComponent();
			// Must follow InitializeComponent, which creates licenseControl1.
			this.licenseControl1.Init(PathHelp.AppData + "\\License.dat", key, password);
			new Jalvimex.WinForm.SystemMenuWindow(this).LoadDefault();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void HideTab(int i)
		{
			this.licenseControl1.HideTab(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void licenseControl1_ClickLic(object sender, LicenseControl.LicEventArgs e)
		{
			// Only a successful result ends the dialog with OK; closing through the title bar
			// leaves DialogResult at Cancel, which the static helpers treat as not licensed.
			if (e.IsOK)
			{
				this.Close();
				DialogResult = DialogResult.OK;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsLic(string key, string password)
		{
			// The dialog opens only when the file check fails; true means either a valid file or a
			// dialog that ended with OK.
			bool result = FormLic.IsLicNoForm(key, password);
			if (!result)
			{
				FormLic formLic = new FormLic(key, password);
				formLic.ShowDialog();
				if (formLic.DialogResult != DialogResult.OK)
				{
					return false;
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsLicNoForm(string key, string password)
		{
			string fileName = PathHelp.AppData + "\\License.dat";
			LicenseRturn licenseRturn = LicenseControl.CheckLicFile(fileName, key, password);
			// Any license type other than None counts as licensed.
			return licenseRturn.Type != LicenseType.None;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ShowLic(string key, string password)
		{
			return FormLic.ShowLic(key, password, (Action<FormLic>)null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ShowLicHideQQ(string key, string password)
		{
			string key2 = key;
			string password2 = password;
			if (action_0 == null)
			{
				action_0 = HideQQTab;
			}
			return FormLic.ShowLic(key2, password2, action_0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ShowLic(string key, string password, Action<FormLic> call)
		{
			FormLic formLic = new FormLic(key, password);
			// Runs before ShowDialog so the callback can change the form, such as hiding a tab,
			// before it appears.
			call?.Invoke(formLic);
			formLic.ShowDialog();
			if (formLic.DialogResult != DialogResult.OK)
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && icontainer_0 != null)
			{
				icontainer_0.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			licenseControl1 = new LicenseControl();
			SuspendLayout();
			licenseControl1.Dock = DockStyle.Fill;
			licenseControl1.Location = new Point(0, 0);
			licenseControl1.Name = "licenseControl1";
			licenseControl1.Size = new Size(443, 294);
			licenseControl1.TabIndex = 0;
			licenseControl1.ClickLic += licenseControl1_ClickLic;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(443, 294);
			base.Controls.Add(licenseControl1);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormLic";
			Text = "授权信息";
			ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HideQQTab(FormLic form)
		{
			form.licenseControl1.HideTab(2);
		}
	}
}















namespace Jalvimex.Net
{
	/// <summary>
	/// Borderless, topmost splash that counts down once per second and closes when the count runs
	/// out, when its label is clicked, or through CloseLogo; logo_0 keeps at most one instance
	/// open.
	/// </summary>
	public class Logo : Form
	{
		private int int_0;

		private static Logo logo_0;

		private IContainer icontainer_0;

		private System.Windows.Forms.Timer timer_0;

		private Label label1;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Logo()
		{
			int_0 = 3;
			this.InitializeComponent();
			// Calling the tick handler once fills the label at once instead of one second later;
			// it also lowers the count from 3 to 2.
			this.timer_0_Tick(null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void timer_0_Tick(object sender, EventArgs e)
		{
			label1.Text = string.Format("倒计时{0}秒", int_0);
			int num = int_0 - 1;
			int_0 = num;
			// The count is shown and then lowered, so the form closes on the tick that shows 0.
			// Starting from 2, ticks show 2, 1, 0 and close after about three seconds.
			if (num < 0)
			{
				Close();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void label1_Click(object sender, EventArgs e)
		{
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Show(int i)
		{
			// A second call while a splash is open is ignored, even with another image or count.
			if (logo_0 != null)
			{
				return;
			}
			logo_0 = new Logo();
			// Set after construction, so the label keeps the constructor's text until the first
			// timer tick shows i.
			Logo.logo_0.int_0 = i;
			Logo.logo_0.Show();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Show(Image img, int i)
		{
			if (logo_0 != null)
			{
				return;
			}
			logo_0 = new Logo();
			// Logo_Load sizes the form from this image, so img must not be null.
			Logo.logo_0.BackgroundImage = img;
			Logo.logo_0.int_0 = i;
			Logo.logo_0.Show();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CloseLogo()
		{
			if (logo_0 != null)
			{
				// Close raises FormClosed, which clears logo_0 so a later Show can open a new
				// splash.
				Logo.logo_0.Close();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Logo_FormClosed(object sender, FormClosedEventArgs e)
		{
			logo_0 = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Logo_Load(object sender, EventArgs e)
		{
			// Load runs at the first Show, after the static Show has set the image, so the form
			// takes that image's size.
			base.Size = BackgroundImage.Size;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && icontainer_0 != null)
			{
				icontainer_0.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			icontainer_0 = new Container();
			timer_0 = new System.Windows.Forms.Timer(icontainer_0);
			label1 = new Label();
			SuspendLayout();
			timer_0.Enabled = true;
			timer_0.Interval = 1000;
			timer_0.Tick += timer_0_Tick;
			label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			label1.AutoSize = true;
			label1.BackColor = Color.Transparent;
			label1.ForeColor = Color.White;
			label1.Location = new Point(533, 25);
			label1.Name = "label1";
			label1.Size = new Size(83, 12);
			label1.TabIndex = 0;
			label1.Text = "倒计时x秒";
			label1.Click += label1_Click;
			base.AutoScaleMode = AutoScaleMode.None;
			BackgroundImage = Properties.Resources.logo;
			ClientSize = new Size(643, 402);
			base.Controls.Add(label1);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "Logo";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = "启动logo";
			base.TopMost = true;
			base.FormClosed += Logo_FormClosed;
			base.Load += Logo_Load;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}















namespace Jalvimex.Net
{
	public static class WinApi
	{
		/// <summary>
		/// Field order and sizes match the Win32 MINMAXINFO layout, since Point and Size each hold
		/// two ints like POINT.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MINMAXINFO
		{
			public Point reserved;
			public Size maxSize;
			public Point maxPosition;
			public Size minTrackSize;
			public Size maxTrackSize;
		}

		/// <summary>
		/// Hit-test results for WM_NCHITTEST; returning HTTRANSPARENT passes the mouse to the
		/// window underneath in the same thread.
		/// </summary>
		public const int HTTRANSPARENT = -1;

		public const int HTLEFT = 10;

		public const int HTRIGHT = 11;

		public const int HTTOP = 12;

		public const int HTTOPLEFT = 13;

		public const int HTTOPRIGHT = 14;

		public const int HTBOTTOM = 15;

		public const int HTBOTTOMLEFT = 16;

		public const int HTBOTTOMRIGHT = 17;

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetMenu", ExactSpelling = false)]
		public static extern IntPtr GetMenu(IntPtr hwnd);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetSubMenu", ExactSpelling = false)]
		public static extern IntPtr GetSubMenu(IntPtr hMenu, int nPos);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetMenuItemID", ExactSpelling = false)]
		public static extern int GetMenuItemID(IntPtr hMenu, int nPos);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetSystemMenu", ExactSpelling = false)]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, [MarshalAs(UnmanagedType.U1)] bool bRevert);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "InsertMenu", ExactSpelling = false)]
		public static extern bool InsertMenu(IntPtr hMenu, int wPosition, int wFlags, int wIDNewItem, [MarshalAs(UnmanagedType.LPStr)] string lpNewItem);

		[DllImport("user32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Auto, EntryPoint = "ShowWindow", ExactSpelling = true, PreserveSig = true, SetLastError = false)]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "SetFocus", ExactSpelling = false)]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetFocus", ExactSpelling = false)]
		public static extern IntPtr GetFocus();

		[DllImport("user32", CharSet = CharSet.None, EntryPoint = "SwitchToThisWindow", ExactSpelling = false)]
		public static extern void SwitchToThisWindow(IntPtr hWnd, [MarshalAs(UnmanagedType.U1)] bool fAltTab);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetForegroundWindow", ExactSpelling = false)]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetActiveWindow", ExactSpelling = false)]
		public static extern IntPtr GetActiveWindow();

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "SetActiveWindow", ExactSpelling = false)]
		public static extern IntPtr SetActiveWindow(IntPtr hwnd);

		[DllImport("user32", CharSet = CharSet.None, EntryPoint = "SendMessage", ExactSpelling = false)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "PostMessage", ExactSpelling = false)]
		public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "FindWindow", ExactSpelling = false)]
		public static extern IntPtr FindWindow([MarshalAs(UnmanagedType.LPTStr)] string lpClassName, [MarshalAs(UnmanagedType.LPTStr)] string lpWindowName);

		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "FindWindowEx", ExactSpelling = false)]
		public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, [MarshalAs(UnmanagedType.LPTStr)] string lpClassName, [MarshalAs(UnmanagedType.LPTStr)] string lpWindowName);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetWindowThreadProcessId", ExactSpelling = false)]
		public static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);

		[DllImport("user32", CharSet = CharSet.Ansi, EntryPoint = "AttachThreadInput", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
		public static extern int AttachThreadInput(int idAttach, int idAttachTo, int fAttach);

		[DllImport("user32", CharSet = CharSet.Auto, EntryPoint = "GetWindowText", ExactSpelling = false)]
		private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "GetWindowTextLength", ExactSpelling = false)]
		private static extern int GetWindowTextLength(IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.None, EntryPoint = "keybd_event", ExactSpelling = false)]
		public static extern void KeybdEvent(byte bVk, byte bSCan, int dwFlags, int dwExtraInfo);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int HIWORD(int n)
		{
			// The mask removes sign extension: for 0xFFFF0001, an arithmetic shift gives -1, and
			// masking turns it into 65535.
			return (n >> 16) & 0xFFFF;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int HIWORD(IntPtr n)
		{
			// Going through long and then int keeps the low 32 bits; a direct cast of a larger
			// 64-bit IntPtr to int would throw OverflowException.
			return HIWORD((int)(long)n);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int LOWORD(int n)
		{
			// Keeps the low 16 bits, for example 0x00030005 gives 5.
			return n & 0xFFFF;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int LOWORD(IntPtr n)
		{
			return (int)(long)n & 0xFFFF;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ShowNoFocus(this Control ctl)
		{
			HandleRef hr = new HandleRef(ctl, ctl.Handle);
			// 4 is SW_SHOWNOACTIVATE, which shows the window without taking focus; reading Handle
			// creates the handle if it does not exist yet.
			return ShowWindow(hr.Handle, 4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetWindowText(IntPtr hWnd)
		{
			int length = GetWindowTextLength(hWnd);
			// The length leaves out the terminator, so one extra slot lets the full text fit; a
			// window with no text gives "".
			StringBuilder stringBuilder = new StringBuilder(length + 1);
			GetWindowText(hWnd, stringBuilder, stringBuilder.Capacity);
			return stringBuilder.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr GetChildByIndex(IntPtr hwndParent, params int[] indexs)
		{
			IntPtr hwnd = hwndParent;
			foreach (int i in indexs)
			{
				IntPtr hwndChild = IntPtr.Zero;
				// FindWindowEx returns the next child after hwndChild, so i + 1 calls step to index
				// i. If there are too few children the result becomes IntPtr.Zero, and later
				// levels search from that.
				for (int j = 0; j <= i; j++)
				{
					hwndChild = FindWindowEx(hwnd, hwndChild, null, null);
				}
				hwnd = hwndChild;
			}
			return hwnd;
		}
	}
}
