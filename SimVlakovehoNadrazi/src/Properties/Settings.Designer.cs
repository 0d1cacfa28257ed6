namespace SimVlakovehoNadrazi.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2024-01-01T08:00:00")]
        public global::System.DateTime PocatekSimulace {
            get { return ((global::System.DateTime)(this["PocatekSimulace"])); }
            set { this["PocatekSimulace"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2024-01-01T09:00:00")]
        public global::System.DateTime KonecSimulace {
            get { return ((global::System.DateTime)(this["KonecSimulace"])); }
            set { this["KonecSimulace"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:30")]
        public global::System.TimeSpan DobaPostaveniCesty {
            get { return ((global::System.TimeSpan)(this["DobaPostaveniCesty"])); }
            set { this["DobaPostaveniCesty"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SimulaceSAnimaci {
            get { return ((bool)(this["SimulaceSAnimaci"])); }
            set { this["SimulaceSAnimaci"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SimulaceSVypisem {
            get { return ((bool)(this["SimulaceSVypisem"])); }
            set { this["SimulaceSVypisem"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool VytvoritLogSoubor {
            get { return ((bool)(this["VytvoritLogSoubor"])); }
            set { this["VytvoritLogSoubor"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SouborSVlaky {
            get { return ((string)(this["SouborSVlaky"])); }
            set { this["SouborSVlaky"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("log.xml")]
        public string SouborLog {
            get { return ((string)(this["SouborLog"])); }
            set { this["SouborLog"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int SirkaPlatna {
            get { return ((int)(this["SirkaPlatna"])); }
            set { this["SirkaPlatna"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int VyskaPlatna {
            get { return ((int)(this["VyskaPlatna"])); }
            set { this["VyskaPlatna"] = value; }
        }
    }
}
