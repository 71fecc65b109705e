using System.ComponentModel;

namespace PriraVik.Desktop.ModuleManager.Models
{
    //primarily used to specify what kind of module is being installed
    public enum UpdateItemType
    {
        /// <summary>
        /// Description holds the user-facing name, which differs from the member name, so Shell
        /// shows as Application and Module as Feature.
        /// </summary>
        [Description("Application")]
        Shell = 0,
        [Description("Image")]
        Image = 1,
        [Description("Database Template")]
        Database = 2,
        [Description("Feature")]
        Module = 3,
        [Description("Help File")]
        HelpFile = 4,
        /// <summary>
        /// Seed is shown to users as Database Update.
        /// </summary>
        [Description("Database Update")]
        Seed = 5,
        [Description("Core Library")]
        CoreLibrary = 6,
    }
} 
