namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Where a registered menu item appears. The shell's menu registry places Configuration,
    /// Databases, Modules and Toolbar items in their own lists; the other names are those the
    /// modules register under.
    /// </summary>
    public enum MenuType
    {
        Configuration,
        Databases,
        Modules,
        Toolbar,
        About,
        Admin,
        AdminPane,
        AutomationSettings,
        DPConformance,
        External,
        Figure,
        General,
        HeaderComplex,
        HelpFile,
        LaunchPad,
        LogMenu,
        LogisticsTabMenu,
        Main,
        MainMenu,
        Maintenance,
        Modal,
        Module,
        Navigation,
        NotSet,
        Other,
        PELVAVIO,
        PopUp,
        Primary,
        RibbonButton,
        RibbonItem,
        RibbonfectedItem,
        RightSideMenu,
        SetupMenu,
        Shipping,
        StandardToolBarMenu,
        SubMenu,
        Tool,
        Transit,
        Translate,
        WindowRight,
    }
}
