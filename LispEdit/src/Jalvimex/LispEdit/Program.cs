/*
 * Enforces a single running instance with a mutex named after the product. The first instance
 * starts MainForm. A later one brings each other LispEdit process forward and, if it was given
 * arguments, sends them as one space-joined string through WM_COPYDATA.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.ServiceModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Jalvimex.Net;

namespace Jalvimex.LispEdit
{
    public static class Program
    {
        /// <summary>
        /// The standard Win32 message number for passing a data block to another process's window.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// LPStr marshals the string as a null-terminated ANSI buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32")]
        public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, int wParam, ref COPYDATASTRUCT lParam);
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main(string[] args)
        {
            bool createNew;
            // createNew is false when the named mutex already exists, which means another instance
            // holds it.
            using (Mutex mutex = new Mutex(true, Application.ProductName, out createNew))
            {
                if (createNew)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MainForm());
                }
                else
                {
                    Process[] processes = Process.GetProcessesByName("LispEdit");
                    foreach (Process process in processes)
                    {
                        // The current process also matches the name, so it is skipped.
                        if (process.Id != Process.GetCurrentProcess().Id)
                        {
                            WinApi.SwitchToThisWindow(process.MainWindowHandle, true);
                            // With no arguments, only the first other process found is activated.
                            // With arguments, the loop goes on and sends them to every match.
                            if (args.Length == 0)
                            {
                                break;
                            }
                            // Arguments are rejoined with spaces, so two files given as a.lsp and
                            // b.lsp arrive as "a.lsp b.lsp".
                            string text = string.Join(" ", args);

                            COPYDATASTRUCT data = default(COPYDATASTRUCT);
                            data.dwData = (IntPtr)100;
                            data.lpData = text;
                            // The byte count is that of the ANSI string that LPStr marshals, with
                            // its terminating zero.
                            data.cbData = System.Text.Encoding.Default.GetByteCount(text) + 1;
                            // SendMessage waits until the target window has handled the message,
                            // so the marshalled string stays valid for the whole exchange.
                            SendMessage(process.MainWindowHandle, WM_COPYDATA, 0, ref data);
                        }
                    }
                }
            }
        }
    }
}
