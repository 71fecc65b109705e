/*
 * Kinds of downloadable item, with explicit numbers spaced by 5. The alias names below reuse those
 * numbers and repeat their originals' Description text.
 */
using System.ComponentModel;


namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public enum DownloadItemType
    {
        [Description("Core Library")]
        CoreLibrary = 5,

        [Description("Module")]
        Module = 10,

        [Description("Shell")]
        Shell = 15,

        [Description("Image")]
        Image = 20,

        [Description("Database Seed")]
        Seed = 25,

        [Description("Help File")]
        HelpFile = 30,

        [Description("Database Installer")]
        DatabaseInstaller = 35,

        /// <summary>
        /// ShellZDX, the next name, has no initializer and no Description, so it takes 41, one past
        /// Eula.
        /// </summary>
        [Description("Toolbox EULA")]
        Eula = 40,
        // Further names the modules use.
        ShellZDX,
        [Description("Toolbox EULA")]
        EULA = Eula,
        [Description("Help File")]
        Help = HelpFile,
        [Description("Database Seed")]
        InstallSeed = Seed,
        [Description("Shell")]
        ModuleShell = Shell,
        [Description("Shell")]
        ShellZip = Shell,
    }
}
