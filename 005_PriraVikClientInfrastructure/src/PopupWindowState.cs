namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Open is the default value, 0.
    /// </summary>
    public enum PopupWindowState
    {
        Open,
        Closed,
        // The other names that callers in the modules set or compare. Those meaning a shown popup
        // are Open, the state the shell gives every popup it opens; those meaning a closed one are
        // Closed, which closes it.
        OPEN = Open,
        open = Open,
        Opened = Open,
        OpenWindow = Open,
        Show = Open,
        Shown = Open,
        Visible = Open,
        Active = Open,
        Start = Open,
        Editing = Open,
        Skeleton = Open,
        Normal = Open,
        Restored = Open,
        Maximized = Open,
        FloatingMaximized = Open,
        FullScreen = Open,
        Topmost = Open,
        TopMost = Open,
        Maximize = Open,
        CenterOnScreeen = Open,
        FadeInFocus = Open,
        Close = Closed,
        CLOSED = Closed,
        closed = Closed,
        Closing = Closed,
        ClosedToRight = Closed,
        // Minimized and Hidden are what view models put themselves away with, and both close the
        // popup; on Hidden several report that they closed without a result.
        Minimized,
        Minimize = Minimized,
        Min = Minimized,
        MinimizedBar = Minimized,
        WindowedMinimized = Minimized,
        Hidden,
        Hide = Hidden,
        Collapsed = Hidden,
        Invisible = Hidden,
        EnabledHidden = Hidden,
        // States of their own: a view model starts in or closes to one of these, none is shown.
        Cancel,
        Validate,
        Inactive,
        Modal,
        Docked,
        Large,
        Middle,
        Small,
        SmallWindow,
        SmalWindow = SmallWindow,
        SINGLE,
        SizeToContent,
    }
}
