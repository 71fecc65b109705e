/*
 * WPF view that previews a selected file in an embedded browser. When the combo box selection
 * changes to a File, its FileName is normalized into a path that File.Exists and the browser
 * accept. The browser navigates only if that file exists, and any exception resets it to a blank
 * page.
 */
using PriraVik.Desktop.Tracking.ViewModels;
using PriraVik.Client.Infrastructure;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Tracking.Views
{
    /// <summary>
    /// Interaction logic for SPODView.xaml
    /// </summary>
    public partial class SPODView : UserControl, ISPODView
    {
        public SPODView()
        {
            InitializeComponent();
        }

        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Example: a FileName of \\server\share\a.pdf collapses to \server\share\a.pdf, then
        /// becomes //server/share/a.pdf, restoring the double-slash prefix of a network share.
        /// </summary>
        private void ComboBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Ignores selection changes that only removed items.
                if (e.AddedItems.Count > 0)
                {
                    if (e.AddedItems[0] is File)
                    {
                        File f = (File)e.AddedItems[0];
                        string filename = f.FileName.Trim();
                        string filen = "";
                        filename = filename.Replace(@"\\\", @"\");
                        filename = filename.Replace(@"\\", @"\");
                        if (filename.StartsWith(@"\"))
                        {
                            filen = filename.Replace(@"\", "/");
                            if (!filen.StartsWith("//"))
                                filen = "/" + filen;
                        }
                        else
                            filen = filename;

                        // A missing file leaves the browser on whatever it showed before.
                        if (System.IO.File.Exists(filen))
                        {
                            wbBrowse.Navigate(filen);
                        }
                    }
                }
            }
            catch (Exception)
            {
                wbBrowse.Navigate("about:blank");
            }
        }
    }
}
