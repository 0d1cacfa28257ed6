namespace SimVlakovehoNadrazi.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class SettingsBarev : global::System.Configuration.ApplicationSettingsBase {
        
        private static SettingsBarev defaultInstance = ((SettingsBarev)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SettingsBarev())));
        
        public static SettingsBarev Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color BarvaPozadi {
            get { return ((global::System.Drawing.Color)(this["BarvaPozadi"])); }
            set { this["BarvaPozadi"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color BarvaKoleji {
            get { return ((global::System.Drawing.Color)(this["BarvaKoleji"])); }
            set { this["BarvaKoleji"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Silver")]
        public global::System.Drawing.Color BarvaNastupist {
            get { return ((global::System.Drawing.Color)(this["BarvaNastupist"])); }
            set { this["BarvaNastupist"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Orange")]
        public global::System.Drawing.Color BarvaRezerKoleji {
            get { return ((global::System.Drawing.Color)(this["BarvaRezerKoleji"])); }
            set { this["BarvaRezerKoleji"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Drawing.Color BarvaObsazKoleji {
            get { return ((global::System.Drawing.Color)(this["BarvaObsazKoleji"])); }
            set { this["BarvaObsazKoleji"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color BravaObrysVlaku {
            get { return ((global::System.Drawing.Color)(this["BravaObrysVlaku"])); }
            set { this["BravaObrysVlaku"] = value; }
        }
    }
}
