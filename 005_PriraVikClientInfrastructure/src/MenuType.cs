namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Where a registered menu item appears. The shell's menu registry places Configuration,
    /// Databases, Modules and Toolbar items in their own lists; the other names are those the
    /// modules register under. Each of them stands for the list it belongs in: settings and
    /// maintenance screens in Configure, screens in Modules, buttons (labels broken over lines,
    /// with an image) in the toolbar. A second registration of the same screen for another
    /// place (RibbonfectedItem, Transit) and the shell's own help items keep values of their own
    /// and are placed by no list. About is a screen (081's Repository Builder registers under it).
    /// </summary>
    public enum MenuType
    {
        Configuration,
        Databases,
        Modules,
        Toolbar,
        About = Modules,
        Admin = Configuration,
        AdminPane = Configuration,
        AutomationSettings = Configuration,
        DPConformance = Toolbar,
        External = Modules,
        Figure = Modules,
        General = Toolbar,
        HeaderComplex = Modules,
        HelpFile = Toolbar + 1,
        LaunchPad = Toolbar,
        LogMenu = Modules,
        LogisticsTabMenu = Modules,
        Main = Modules,
        MainMenu = Modules,
        Maintenance = Configuration,
        Modal = Modules,
        Module = Modules,
        Navigation = Modules,
        NotSet = Configuration,
        Other = Toolbar,
        PELVAVIO = Modules,
        PopUp = Toolbar,
        Primary = Toolbar,
        RibbonButton = Toolbar,
        RibbonItem = Modules,
        RibbonfectedItem = HelpFile + 1,
        RightSideMenu = Modules,
        SetupMenu = Configuration,
        Shipping = Toolbar,
        StandardToolBarMenu = Toolbar,
        SubMenu = Modules,
        Tool = Toolbar,
        Transit = RibbonfectedItem + 1,
        Translate = Toolbar,
        WindowRight = Modules,
    }
}
