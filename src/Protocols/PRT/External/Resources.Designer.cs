namespace QuameTix.Protocols.PRT.External {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuameTix.Protocols.PRT.External.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ch_cyclic {
            get {
                return ResourceManager.GetString("ch_cyclic", resourceCulture);
            }
        }
        
        internal static string ch_dataType {
            get {
                return ResourceManager.GetString("ch_dataType", resourceCulture);
            }
        }
        
        internal static string ch_default {
            get {
                return ResourceManager.GetString("ch_default", resourceCulture);
            }
        }
        
        internal static string ch_direction {
            get {
                return ResourceManager.GetString("ch_direction", resourceCulture);
            }
        }
        
        internal static string ch_i_bitoffset {
            get {
                return ResourceManager.GetString("ch_i_bitoffset", resourceCulture);
            }
        }
        
        internal static string ch_i_byteoffset {
            get {
                return ResourceManager.GetString("ch_i_byteoffset", resourceCulture);
            }
        }
        
        internal static string ch_index {
            get {
                return ResourceManager.GetString("ch_index", resourceCulture);
            }
        }
        
        internal static string ch_max {
            get {
                return ResourceManager.GetString("ch_max", resourceCulture);
            }
        }
        
        internal static string ch_min {
            get {
                return ResourceManager.GetString("ch_min", resourceCulture);
            }
        }
        
        internal static string ch_o_bitoffset {
            get {
                return ResourceManager.GetString("ch_o_bitoffset", resourceCulture);
            }
        }
        
        internal static string ch_o_byteoffset {
            get {
                return ResourceManager.GetString("ch_o_byteoffset", resourceCulture);
            }
        }
        
        internal static string GSDML_V2_33_HMS_JalvirixBox9_20180523 {
            get {
                return ResourceManager.GetString("GSDML_V2_33_HMS_JalvirixBox9_20180523", resourceCulture);
            }
        }
        
        internal static string message_gsdExportOK {
            get {
                return ResourceManager.GetString("message_gsdExportOK", resourceCulture);
            }
        }
    }
}
