namespace DashBoard.Properties {
    
    
    internal sealed partial class Settings {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
    }
}
