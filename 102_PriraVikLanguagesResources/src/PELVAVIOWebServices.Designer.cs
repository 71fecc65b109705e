namespace PriraVik.Languages.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PELVAVIOWebServices {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PELVAVIOWebServices() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PriraVik.Languages.Resources.PELVAVIOWebServices", typeof(PELVAVIOWebServices).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BACKEND_SYSTEM_DOWN_MESSAGE {
            get {
                return ResourceManager.GetString("BACKEND_SYSTEM_DOWN_MESSAGE", resourceCulture);
            }
        }
        
        public static string TIMEOUT_MESSAGE {
            get {
                return ResourceManager.GetString("TIMEOUT_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_CONSIGNMENTLABEL_PREFIX {
            get {
                return ResourceManager.GetString("VALIDATE_CONSIGNMENTLABEL_PREFIX", resourceCulture);
            }
        }
        
        public static string VALIDATE_DELIVERY_PREFIX {
            get {
                return ResourceManager.GetString("VALIDATE_DELIVERY_PREFIX", resourceCulture);
            }
        }
        
        public static string VALIDATE_DELIVERYCONTACT_PREFIX {
            get {
                return ResourceManager.GetString("VALIDATE_DELIVERYCONTACT_PREFIX", resourceCulture);
            }
        }
        
        public static string VALIDATE_DIMENSION_EXCEEDS999CM {
            get {
                return ResourceManager.GetString("VALIDATE_DIMENSION_EXCEEDS999CM", resourceCulture);
            }
        }
        
        public static string VALIDATE_EXCEEDMAXLENGTH_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_EXCEEDMAXLENGTH_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_ISEMPTY_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_ISEMPTY_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_MORETHAN5SHIPMENTS_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_MORETHAN5SHIPMENTS_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NOADDRESSLABEL_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NOADDRESSLABEL_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NOCONSIGNMENTLABEL_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NOCONSIGNMENTLABEL_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NOCONSIGNMENTNUMBER_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NOCONSIGNMENTNUMBER_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NOPACKAGEINFORMATION_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NOPACKAGEINFORMATION_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NOPIECEINFORMATION_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NOPIECEINFORMATION_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NOPIECELABEL_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NOPIECELABEL_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NOPIECELINEMEASURMENTINFORMATION_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NOPIECELINEMEASURMENTINFORMATION_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NOROUTINGLABEL_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NOROUTINGLABEL_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_NUMERICVALUE_MESSAGE {
            get {
                return ResourceManager.GetString("VALIDATE_NUMERICVALUE_MESSAGE", resourceCulture);
            }
        }
        
        public static string VALIDATE_PIECE_PREFIX {
            get {
                return ResourceManager.GetString("VALIDATE_PIECE_PREFIX", resourceCulture);
            }
        }
        
        public static string VALIDATE_PIECELABEL_PREFIX {
            get {
                return ResourceManager.GetString("VALIDATE_PIECELABEL_PREFIX", resourceCulture);
            }
        }
        
        public static string VALIDATE_SENDER_PREFIX {
            get {
                return ResourceManager.GetString("VALIDATE_SENDER_PREFIX", resourceCulture);
            }
        }
        
        public static string VALIDATE_WEIGHT_GREATERTHANMAXIMUM {
            get {
                return ResourceManager.GetString("VALIDATE_WEIGHT_GREATERTHANMAXIMUM", resourceCulture);
            }
        }
        
        public static string VALIDATE_WEIGHT_LESSTHANMINIMUM {
            get {
                return ResourceManager.GetString("VALIDATE_WEIGHT_LESSTHANMINIMUM", resourceCulture);
            }
        }
    }
}
