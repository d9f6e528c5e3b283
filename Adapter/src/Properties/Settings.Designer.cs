namespace adapter.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string defaultVideoSourceDirectory {
            get {
                return ((string)(this["defaultVideoSourceDirectory"]));
            }
            set {
                this["defaultVideoSourceDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string defaultAudioSourceDirectory {
            get {
                return ((string)(this["defaultAudioSourceDirectory"]));
            }
            set {
                this["defaultAudioSourceDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string defaultImageSourceDirectory {
            get {
                return ((string)(this["defaultImageSourceDirectory"]));
            }
            set {
                this["defaultImageSourceDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting {
            get {
                return ((string)(this["Setting"]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string outputVideoDirectory {
            get {
                return ((string)(this["outputVideoDirectory"]));
            }
            set {
                this["outputVideoDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string outputAudioDirectory {
            get {
                return ((string)(this["outputAudioDirectory"]));
            }
            set {
                this["outputAudioDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string outputImageDirectory {
            get {
                return ((string)(this["outputImageDirectory"]));
            }
            set {
                this["outputImageDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool welcomeScreenShown {
            get {
                return ((bool)(this["welcomeScreenShown"]));
            }
            set {
                this["welcomeScreenShown"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection selectedFormatProfileDescriptions {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["selectedFormatProfileDescriptions"]));
            }
            set {
                this["selectedFormatProfileDescriptions"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TRUE")]
        public string useXMLDefaultFormatProfiles {
            get {
                return ((string)(this["useXMLDefaultFormatProfiles"]));
            }
            set {
                this["useXMLDefaultFormatProfiles"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string defaultVideoFormat {
            get {
                return ((string)(this["defaultVideoFormat"]));
            }
            set {
                this["defaultVideoFormat"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string defaultImageFormat {
            get {
                return ((string)(this["defaultImageFormat"]));
            }
            set {
                this["defaultImageFormat"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string defaultAudioFormat {
            get {
                return ((string)(this["defaultAudioFormat"]));
            }
            set {
                this["defaultAudioFormat"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int lastActiveTab {
            get {
                return ((int)(this["lastActiveTab"]));
            }
            set {
                this["lastActiveTab"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool shareScreenShown {
            get {
                return ((bool)(this["shareScreenShown"]));
            }
            set {
                this["shareScreenShown"] = value;
            }
        }
    }
}
