namespace Jalvimex.LispEdit.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManagerInstance {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalvimex.LispEdit.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo CultureOverride {
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap BitmapResourceBase() {
            object obj = ResourceManagerInstance.GetObject("_14871", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource0() {
            object obj = ResourceManagerInstance.GetObject("IV8g45", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource1() {
            object obj = ResourceManagerInstance.GetObject("jBkbdkR56", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource2() {
            object obj = ResourceManagerInstance.GetObject("ce1RIX3", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource3() {
            object obj = ResourceManagerInstance.GetObject("tNzbMfJrw", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource4() {
            object obj = ResourceManagerInstance.GetObject("NSy4tAO", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource5() {
            object obj = ResourceManagerInstance.GetObject("HruIvR3ob", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource6() {
            object obj = ResourceManagerInstance.GetObject("mEh0NwYM9JbMU", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource7() {
            object obj = ResourceManagerInstance.GetObject("IQChqvaOfCpbk3", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource8() {
            object obj = ResourceManagerInstance.GetObject("tEz6yIp4Gp", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource9() {
            object obj = ResourceManagerInstance.GetObject("nlmBA39", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource10() {
            object obj = ResourceManagerInstance.GetObject("tUoffN6J", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource11() {
            object obj = ResourceManagerInstance.GetObject("qNHRDUx12", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource12() {
            object obj = ResourceManagerInstance.GetObject("XyqjbMFoqICZ", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource13() {
            object obj = ResourceManagerInstance.GetObject("qRfs1bUIad0wI1", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource14() {
            object obj = ResourceManagerInstance.GetObject("cyxkDdb", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource15() {
            object obj = ResourceManagerInstance.GetObject("PNu7q4", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource16() {
            object obj = ResourceManagerInstance.GetObject("NJWazi", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource17() {
            object obj = ResourceManagerInstance.GetObject("AOPIbYKCXhje", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource18() {
            object obj = ResourceManagerInstance.GetObject("sEjaiA5g4gNZx", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource19() {
            object obj = ResourceManagerInstance.GetObject("gYGRly3AH", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource20() {
            object obj = ResourceManagerInstance.GetObject("izNKcGMWTrsA", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource21() {
            object obj = ResourceManagerInstance.GetObject("lGmh2qm", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource22() {
            object obj = ResourceManagerInstance.GetObject("EZdSOM", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource23() {
            object obj = ResourceManagerInstance.GetObject("xIggZu40", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap BitmapResource24() {
            object obj = ResourceManagerInstance.GetObject("ze1NKZlrAK", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap EditSysLib() {
            object obj = ResourceManagerInstance.GetObject("EditSysLib", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap _256色_56_比奇 {
            get { return ((System.Drawing.Bitmap)(ResourceManagerInstance.GetObject("_256色_56_比奇", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap _16__1_ {
            get { return ((System.Drawing.Bitmap)(ResourceManagerInstance.GetObject("_16__1_", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap _16__3_ {
            get { return ((System.Drawing.Bitmap)(ResourceManagerInstance.GetObject("_16__3_", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap _16__14_ {
            get { return ((System.Drawing.Bitmap)(ResourceManagerInstance.GetObject("_16__14_", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap _16__15_ {
            get { return ((System.Drawing.Bitmap)(ResourceManagerInstance.GetObject("_16__15_", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Folder {
            get { return ((System.Drawing.Bitmap)(ResourceManagerInstance.GetObject("Folder", resourceCulture))); }
        }
    }
}
