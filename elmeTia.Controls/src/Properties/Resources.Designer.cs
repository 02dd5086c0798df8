namespace elmeTia.Controls.Properties {
    /// <summary>
    ///   Klasa zasobu wymagająca co najmniej silnego typowania przy wyszukiwaniu ciągów itd.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("elmeTia.Controls.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap vista_general_add_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vista_general_add_24", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap vista_general_delete_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vista_general_delete_24", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap vista_general_pencil_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vista_general_pencil_24", resourceCulture)));
            }
        }
    }
}
