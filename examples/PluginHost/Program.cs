using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Jalvimex.LispEdit;

namespace PluginHost
{
    /// <summary>
    /// Does the host's part for plug-ins here, where the editor's own loader finds none: starts
    /// the editor's main window and, once it is shown, loads each plug-in assembly named on the
    /// command line, creates the types its PluginClass attributes name and calls their Start(),
    /// as Plugin.LoadPlugins does.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm main = new MainForm();
            main.Shown += delegate
            {
                List<Plugin> plugins = new List<Plugin>();
                foreach (string file in args)
                {
                    Assembly assembly = Assembly.LoadFile(System.IO.Path.GetFullPath(file));
                    foreach (PluginClassAttribute attribute in assembly.GetCustomAttributes(typeof(PluginClassAttribute), false))
                    {
                        Plugin plugin = Activator.CreateInstance(attribute.Type) as Plugin;
                        if (plugin != null)
                        {
                            plugins.Add(plugin);
                        }
                    }
                }
                foreach (Plugin plugin in plugins)
                {
                    try
                    {
                        plugin.Start();
                    }
                    catch (Exception ex)
                    {
                        MainForm.ShowMessage(ex.Message);
                    }
                }
                // Mono takes a menu item's shortcut key only when the item joins a menu with the
                // key already set; plug-ins set theirs after AddMenuItem, so the items join again.
                ToolStripItemCollection items = main.插件PToolStripMenuItem.DropDownItems;
                ToolStripItem[] all = new ToolStripItem[items.Count];
                items.CopyTo(all, 0);
                items.Clear();
                items.AddRange(all);
            };
            Application.Run(main);
        }
    }
}
