/*
 * Static helpers for WPF visual-tree lookups, running C# or VB snippets compiled at runtime,
 * evaluating arithmetic text, and late-bound reflection and COM calls, plus a class that turns a
 * native library's exports into delegates. The static helpers keep no state between calls and take
 * everything as arguments. DllInvoke is the exception: its constructor loads the library,
 * Invoke<T> looks up exports in that handle, and its finalizer frees it, so the instance must stay
 * reachable while its delegates are in use.
 */
using Jalvimex.Net;
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Jalvimex.Net
{
    public class WPF
    {
        /// <summary>
        /// 현재 element로부터 visual tree 상에 위치하고 있는 첫번째 T 타입 요소를 찾아냅니다.
        /// </summary>
        public static T VisualUpwardSearch<T>(DependencyObject source) where T : DependencyObject
        {
            // source가 T형이거나 null일 때 까지 VisualParent를 상승 반복
            while (source != null)
            {
                // Checked before stepping up, so a source that is itself a T is returned as is.
                if (source is T)
                    break;

                source = VisualTreeHelper.GetParent(source);
            }

            // Null when neither source nor any ancestor is a T, because the loop only ends early
            // on a match.
            return source as T;
        }
        /// <summary>
        /// Depth-first search of source's descendants, not including source itself: each child is
        /// tested and then fully searched before its next sibling, so a T nested under the first
        /// child wins over a T that is a direct second child. Returns null when source is null or
        /// nothing matches.
        /// </summary>
        public static T VisualDownwardSearch<T>(DependencyObject source) where T : DependencyObject
        {
            if (source != null)
            {
                var count = VisualTreeHelper.GetChildrenCount(source);
                for (var x = 0; x < count; x++)
                {
                    var child = VisualTreeHelper.GetChild(source, x);
                    if (child is T)
                        return child as T;
                    else
                    {
                        var ch = (DependencyObject)VisualDownwardSearch<T>(child);
                        if (ch != null)
                            return ch as T;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// A menu item lives in a popup outside its owner's visual tree, so the search starts from
        /// the placement target recorded on the item's logical parent (such as its ContextMenu) and
        /// climbs from there; a null target gives null.
        /// </summary>
        public static T MenuItemUpwardSearch<T>(MenuItem menuItem) where T : DependencyObject
        {
            // contextmenu 등은 logical) 받지 못 하고 placement target을 알아내서 바로 찾음
            var ow = ContextMenuService.GetPlacementTarget(LogicalTreeHelper.GetParent(menuItem));
            // 해당 껍데기를 Visual로 찾음
            return VisualUpwardSearch<T>(ow);
        }
    }

    public static class Dynamic
    {
        /// <summary>
        /// Compiles input as the body of a static method returning object and runs it, so input
        /// must return a value: "return 1 + 2;" yields a boxed 3. On compile errors hasError is set
        /// and the CompilerErrorCollection is returned instead; its line numbers count the wrapper
        /// lines placed before input.
        /// </summary>
        public static object CompileAndRun(string input, out bool hasError)
        {
            String source = @"
using System;
namespace Jalvimex.Net
{
	public static class CompileAndRun
	{
		public static object Invoke()
		{
";
            String body =
@"      
      }
  }
}";
            hasError = false;
            CompilerResults result = null;
            using (var csc = new Microsoft.CSharp.CSharpCodeProvider())
            {
                System.CodeDom.Compiler.CompilerParameters Parameters = new System.CodeDom.Compiler.CompilerParameters();
                // No ReferencedAssemblies are added, so input can use only what the compiler
                // references by default.
                Parameters.GenerateInMemory = true;

                System.Text.StringBuilder Source = new System.Text.StringBuilder();
                Source.Append(source);
                Source.Append(input);
                Source.Append(body);

                result = csc.CompileAssemblyFromSource(Parameters, Source.ToString());

                if (result.Errors.HasErrors)
                {
                    hasError = true;
                    return result.Errors;
                }

                // The name must match the namespace and class written in source.
                Type type = result.CompiledAssembly.GetType("Jalvimex.Net.CompileAndRun");
                return type.InvokeMember("Invoke", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public, null, null, null);
            }
        }

        /// <summary>
        /// The VB counterpart of CompileAndRun: input is the body of a function in a module, such
        /// as "Return 1 + 2". Module members are shared, which is why the static binding below
        /// finds Invoke.
        /// </summary>
        public static object CompileAndRunVB(string input, out bool hasError)
        {
            String vborg = @"Imports System
namespace Jalvimex.Net
	public module  CompileAndRun
		public function Invoke() as Object 
";
            String vbend =
            @"
            end function
        End Module
    End Namespace
";
            hasError = false;
            CompilerResults result = null;
            using (var vbc = new Microsoft.VisualBasic.VBCodeProvider())
            {
                System.CodeDom.Compiler.CompilerParameters Parameters = new System.CodeDom.Compiler.CompilerParameters();
                Parameters.GenerateInMemory = true;

                System.Text.StringBuilder Source = new System.Text.StringBuilder();
                Source.Append(vborg);
                Source.Append(input);
                Source.Append(vbend);

                result = vbc.CompileAssemblyFromSource(Parameters, Source.ToString());

                if (result.Errors.HasErrors)
                {
                    hasError = true;
                    return result.Errors;
                }
                Type type = result.CompiledAssembly.GetType("Jalvimex.Net.CompileAndRun");
                return type.InvokeMember("Invoke", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public, null, null, null);
            }
        }


        /// <summary>
        /// ':' is accepted as division and rewritten to '/', so "6:3" becomes "6/3" and gives 2.
        /// DataTable.Compute evaluates the text as a column expression, and its result goes through
        /// ToString and double.Parse.
        /// </summary>
        public static double Eval( this string expt )
        {
            var dt = new DataTable();
            var val = dt.Compute( expt.Replace( ':', '/' ), "" );
            return double.Parse( val.ToString() );
        }

        /// <summary>
        /// Late-bound call resolved on obj's runtime type; for a COM object from CreateObject or
        /// GetObject this goes through its dispatch interface.
        /// </summary>
        public static object InvokeMethod(object obj, string Method, params object[] args)
        {
            Type type = obj.GetType();
            return type.InvokeMember(Method, System.Reflection.BindingFlags.InvokeMethod, null, obj, args);

        }

        /// <summary>
        /// args are index arguments for an indexed property, or empty for a plain one.
        /// </summary>
        public static object GetProperty(object obj, string property, params object[] args)
        {
            Type type = obj.GetType();
            return type.InvokeMember(property, System.Reflection.BindingFlags.GetProperty, null, obj, args);
        }

        /// <summary>
        /// For SetProperty the last element of vars is the new value, and any elements before it
        /// are indexes.
        /// </summary>
        public static void SetProperty(object obj, string property, params object[] vars)
        {
            Type type = obj.GetType();
            type.InvokeMember(property, System.Reflection.BindingFlags.SetProperty, null, obj, vars);
        }

        /// <summary>
        /// An unregistered ProgID gives a null type, and CreateInstance then throws.
        /// </summary>
        public static object CreateObject(string progID)
        {
            Type type = Type.GetTypeFromProgID(progID);
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Attaches to an instance already running under progID rather than starting one, and
        /// throws when none is registered as running.
        /// </summary>
        public static object GetObject(string progID)
        {
            return Marshal.GetActiveObject(progID);
        }
    }
    public class DllInvoke
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeLibrary(IntPtr hModule);

        private IntPtr ptrDLL = IntPtr.Zero;

        public DllInvoke(string DLLPath)
        {
            ptrDLL = LoadLibrary(DLLPath);
        }

        /// <summary>
        /// Runs when the collector finalizes the instance; after that, delegates from Invoke point
        /// into a freed library.
        /// </summary>
        ~DllInvoke()
        {
            FreeLibrary(ptrDLL);
        }

        /// <summary>
        /// T must be a delegate type that matches the export's native signature, and the returned
        /// Delegate is cast to T by the caller. An unknown APIName gives a zero address, which
        /// GetDelegateForFunctionPointer rejects.
        /// </summary>
        public Delegate Invoke<T>(string APIName)
        {
            IntPtr ptrAPI = GetProcAddress(ptrDLL, APIName);
            return Marshal.GetDelegateForFunctionPointer(ptrAPI, typeof(T));
        }
    }
}
