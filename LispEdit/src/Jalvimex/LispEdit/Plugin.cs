/*
 * Lets add-in assemblies extend the editor. LoadPlugins scans a folder found through
 * PathHelp.GetMePath and reads each assembly's PluginClassAttribute entries. It creates an
 * instance of every named type that derives from Plugin, then calls Start on all of them on the
 * main form's thread. The static members give plugins the main form, the active editor and the
 * open documents. They also pass Lisp calls and code on to ServiceAcad and add items to the plugin
 * menu.
 */
using Jalvimex.Net;
using Jalvimex.Net.Base.SRV;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Jalvimex.LispEdit
{
    ///获取全局对象，以方便操作
    public class Plugin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
        }
        public static MainForm EditApp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MainForm.Instance;
            }
        }
        public static LispTextBox ActivateEdit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null when no document is active.
                DocLisp activateDoc = MainForm.Instance.ActivateDoc;
                if (activateDoc == null)
                {
                    return null;
                }
                return activateDoc.Editor;
            }
        }
        public static IEnumerable<DocLisp> DocumentManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MainForm.Instance.DocumentManager;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object InvokeLisp(params object[] args)
        {
            return ServiceAcad.InvokeLisp(args);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadCode(string code)
        {
            ServiceAcad.LoadCode(code);
        }

        //加载插件目录中的插件
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadPlugins()
        {
            string pluginFolder = PathHelp.GetMePath(FileName.GetHeDesEnString(2752));
            if (!Directory.Exists(pluginFolder))
            {
                return;
            }
            List<Plugin> plugins = new List<Plugin>(); //插件集合
            string[] files = Directory.GetFiles(pluginFolder, FileName.GetHeDesEnString(2768));
            //找出目录下的插件
            foreach (string file in files)
            {
                // Each matching file is loaded as an assembly. One assembly may name several
                // plugin types, since the attribute can be applied more than once.
                Assembly assembly = Assembly.LoadFile(file);
                object[] customAttributes = assembly.GetCustomAttributes(typeof(PluginClassAttribute), false);//获取插件特性
                foreach (PluginClassAttribute pluginClassAttribute in customAttributes)
                {
                    // Activator.CreateInstance needs a public parameterless constructor. A type
                    // that does not derive from Plugin gives null through the cast and is skipped.
                    Plugin plugin = Activator.CreateInstance(pluginClassAttribute.Type) as Plugin;//获取真正的插件对象
                    if (plugin != null)
                    {
                        plugins.Add(plugin);
                    }
                }
            }

            // All Start calls are batched into one Invoke on the main form. An exception from one
            // plugin is shown by its message, and the remaining plugins still start.
            if (plugins.Count > 0)
            {
                //执行每个插件的start()
                MainForm.Instance.Invoke(new Action(() =>
                {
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
                }
                ));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ToolStripMenuItem AddMenuItem(string label, Action fun = null)
        {
            // A null or empty label adds a separator instead of an item and returns null.
            if (string.IsNullOrEmpty(label))
            {
                ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
                MainForm.Instance.插件PToolStripMenuItem.DropDownItems.Add(toolStripSeparator);
                return null;
            }
            // The item is returned so the caller can set it up further. The Click handler is wired
            // only when an action is given.
            ToolStripMenuItem toolStripMenuItem = MainForm.Instance.插件PToolStripMenuItem.DropDownItems.Add(label) as ToolStripMenuItem;
            if (fun != null)
            {
                toolStripMenuItem.Click += delegate(object sender, EventArgs e)
                {
                    fun();
                };
            }
            return toolStripMenuItem;
        }
    }
}
