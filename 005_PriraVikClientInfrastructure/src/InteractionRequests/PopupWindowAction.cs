/*
 * A Prism trigger action that shows an interaction request's notification in a WPF window. Invoke
 * takes the InteractionRequestedEventArgs and gets a window from GetWindow. That window is either
 * a new one hosting WindowContent, wired up by PrepareContentForWindow, or a default notification
 * or confirmation window built from ContentTemplate. Invoke then hooks Closed to detach the
 * content and run the request's callback, optionally centres the window once it has a size, and
 * shows it modal or modeless.
 */
using System;
using System.Windows;

using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;

namespace PriraVik.Client.Infrastructure.InteractionRequests
{
    public class PopupWindowAction : TriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty WindowContentProperty =
            DependencyProperty.Register("WindowContent", typeof(FrameworkElement), typeof(PopupWindowAction), new PropertyMetadata(null));

        public FrameworkElement WindowContent
        {
            get { return (FrameworkElement)GetValue(WindowContentProperty); }
            set { SetValue(WindowContentProperty, value); }
        }

        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(PopupWindowAction), new PropertyMetadata(null));

        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register("IsModal", typeof(bool), typeof(PopupWindowAction), new PropertyMetadata(null));

        public bool IsModal
        {
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        public static readonly DependencyProperty CenterOverAssociatedObjectProperty =
            DependencyProperty.Register("CenterOverAssociatedObject", typeof(bool), typeof(PopupWindowAction), new PropertyMetadata(null));

        public bool CenterOverAssociatedObject
        {
            get { return (bool)GetValue(CenterOverAssociatedObjectProperty); }
            set { SetValue(CenterOverAssociatedObjectProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            InteractionRequestedEventArgs args = parameter as InteractionRequestedEventArgs;

            if (args == null)
            {
                return;
            }

            // An element can have only one logical parent. The Closed handler clears Content so
            // the same WindowContent can be shown again, but while it is still hosted somewhere
            // the request is ignored and its callback never runs.
            if (WindowContent != null && WindowContent.Parent != null)
            {
                // cannot show a content that has a Parent.
                return;
            }

            Window wrapperWindow = GetWindow(args.Context);

            Action callback = args.Callback;

            EventHandler handler = null;
            // The handler removes itself so it runs once. Clearing Content frees WindowContent for
            // the next Invoke, and the request's callback runs only after that. With ShowDialog
            // this happens before ShowDialog returns.
            handler = (o, e) =>
                {
                    wrapperWindow.Closed -= handler;
                    wrapperWindow.Content = null;
                    callback();
                };
            
            wrapperWindow.Closed += handler;

            if (CenterOverAssociatedObject == true)
            {
                SizeChangedEventHandler sizeHandler = null;
                // Waits for the first SizeChanged because ActualWidth and ActualHeight are zero
                // until layout, then unsubscribes so a later resize does not re-centre. For
                // example, with the associated object at screen point (100,200), 400x300 in size,
                // and a 200x100 popup: Top = 200+(300-100)/2 = 300 and Left = 100+(400-200)/2 =
                // 200.
                sizeHandler = (o, e) =>
                {
                    wrapperWindow.SizeChanged -= sizeHandler;
                    FrameworkElement window = AssociatedObject;
                    Point relativeLocation = window.PointToScreen(new Point(0, 0));
                    wrapperWindow.Top = relativeLocation.Y + (window.ActualHeight - wrapperWindow.ActualHeight) / 2;
                    wrapperWindow.Left = relativeLocation.X + (window.ActualWidth - wrapperWindow.ActualWidth) / 2;                
                };

                wrapperWindow.SizeChanged += sizeHandler;
            }

            if (IsModal == true)
            {
                // Blocks until the window closes.
                wrapperWindow.ShowDialog();
            }
            else
            {
                wrapperWindow.Show();
            }
        }

        /// <summary>
        /// Gives the popup content a region manager: it reuses one already attached to
        /// WindowContent or attaches a new one. It then hands that manager, the host window and the
        /// notification to both the view and its DataContext when they implement the aware
        /// interfaces. Nothing is done when WindowContent is null.
        /// </summary>
        protected void PrepareContentForWindow(Notification notification, Window wrapperWindow)
        {
            if (WindowContent == null)
            {
                return;
            }

            wrapperWindow.Content = WindowContent;

            IRegionManager regionManager = WindowContent.GetValue(RegionManager.RegionManagerProperty) as IRegionManager;

            if (regionManager == null)
            {
                var newRegionManager = new RegionManager();
                WindowContent.SetValue(RegionManager.RegionManagerProperty, newRegionManager);
                regionManager = newRegionManager;
            }

            var contentAsRequestAware = WindowContent as IRegionManagerAware;
            if (contentAsRequestAware != null)
            {
                contentAsRequestAware.RegionManager = regionManager;
            }

            var dataContextAsRequestAware = WindowContent.DataContext as IRegionManagerAware;
            if (dataContextAsRequestAware != null)
            {
                dataContextAsRequestAware.RegionManager = regionManager;
            }

            IPopupWindowActionAware contentAsWindowSetAware = WindowContent as IPopupWindowActionAware;
            if (contentAsWindowSetAware != null)
            {
                contentAsWindowSetAware.HostWindow = wrapperWindow;
                contentAsWindowSetAware.HostNotification = notification;
            }

            IPopupWindowActionAware dataContextAsWindowSetAware = WindowContent.DataContext as IPopupWindowActionAware;
            if (dataContextAsWindowSetAware != null)
            {
                dataContextAsWindowSetAware.HostWindow = wrapperWindow;
                dataContextAsWindowSetAware.HostNotification = notification;
            }
        }

        protected Window GetWindow(Notification notification)
        {
            Window wrapperWindow;

            if (WindowContent != null)
            {
                wrapperWindow = new Window();
                wrapperWindow.DataContext = notification;
                wrapperWindow.Title = notification.Title;
                // Lets the window take its size from the hosted content.
                wrapperWindow.SizeToContent = SizeToContent.WidthAndHeight;

                PrepareContentForWindow(notification, wrapperWindow);
            }
            else
            {
                wrapperWindow = CreateDefaultWindow(notification);
                wrapperWindow.DataContext = notification;
            }

            return wrapperWindow;
        }

        private Window CreateDefaultWindow(Notification notification)
        {
            Window window;
            // Only a Confirmation gets the confirmation window; every other notification gets the
            // notification window. Both receive the same ContentTemplate.
            if (!(notification is Confirmation))
            {
                var notificationWindow = new DefaultWindows.DefaultNotificationWindow();
                notificationWindow.NotificationTemplate = ContentTemplate;
                window = notificationWindow;
            }
            else
            {
                var confirmationWindow = new DefaultWindows.DefaultConfirmationWindow();
                confirmationWindow.ConfirmationTemplate = ContentTemplate;
                window = confirmationWindow;
            }

            return window;
        }
    }
}
