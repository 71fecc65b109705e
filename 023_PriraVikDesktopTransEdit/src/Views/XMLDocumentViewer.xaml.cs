/*
 * WPF control that displays an XmlDocument in a tree view. Changing the Document dependency
 * property fires a callback that raises a bubbling OnDocumentChanged routed event with the old and
 * new documents. It then rebinds the tree through an XmlDataProvider inside a BackgroundWorker's
 * completion handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;
using PriraVik.Client.Infrastructure;
using System.Xml;
using System.ComponentModel;

namespace PriraVik.Desktop.TransEdit.Views
{
    /// <summary>
    /// Interaction logic for XMLDocumentViewer.xaml
    /// </summary>
    public partial class XMLDocumentViewer : System.Windows.Controls.UserControl
    {
        public XMLDocumentViewer()
        {
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// Bubbles, so ancestor elements can handle a document change coming from this viewer;
        /// handlers receive both the old and new documents.
        /// </summary>
        public static readonly RoutedEvent DocumentChangedEvent =
            EventManager.RegisterRoutedEvent("OnDocumentChanged", 
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<XmlDocument>),
            typeof(XMLDocumentViewer));

        public event RoutedPropertyChangedEventHandler<XmlDocument> OnDocumentChanged
        {
            add { AddHandler(DocumentChangedEvent, value); }
            remove { RemoveHandler(DocumentChangedEvent, value); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// WPF calls the callback only when the stored value changes, and XmlDocument compares by
        /// reference, so reassigning the same instance does not rebind, even after it was edited.
        /// </summary>
        public static DependencyProperty DocumentProperty =
            DependencyProperty.Register("Document", typeof(XmlDocument), typeof(XMLDocumentViewer),
            new PropertyMetadata(null, OnDocumentChangedInvalidated));

        private static void OnDocumentChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XMLDocumentViewer sender = (XMLDocumentViewer)d;
            XmlDocument oldDoc = (XmlDocument)e.OldValue;
            XmlDocument newDoc = (XmlDocument)e.NewValue;
            sender.DocumentChanged(oldDoc, newDoc);
        }

        /// <summary>
        /// Raises the event before rebinding, so handlers run while the tree still shows the old
        /// document; an override that skips the base call loses both steps.
        /// </summary>
        protected virtual void DocumentChanged(XmlDocument oldValue, XmlDocument newValue)
        {
            RoutedPropertyChangedEventArgs<XmlDocument> args = new RoutedPropertyChangedEventArgs<XmlDocument>(oldValue, newValue);
            args.RoutedEvent = DocumentChangedEvent;
            RaiseEvent(args);
            BindXMLDocument();
        }


        public XmlDocument Document
        {
            get { return (XmlDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }
        #endregion


        /// <summary>
        /// Binds the supplied XML document to the tree view control.
        /// </summary>
        private void BindXMLDocument()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                if (Document == null)
                {
                    doc = new XmlDocument();
                    doc.LoadXml("<root></root>");
                }
                else
                    doc = Document;

                // RunWorkerCompleted runs on the thread that called RunWorkerAsync when that
                // thread has a synchronization context, here the UI thread, so touching xmlTree in
                // that handler is allowed.
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;

                //Run code in background thread
                worker.DoWork += (s, args) =>
                {
                };

                //Code to run when background thread is done..
                worker.RunWorkerCompleted += (s, args) =>
                {
                    //Bind to tree view, which was created in the UI thread.
                    XmlDataProvider xml = new XmlDataProvider();
                    xml.Document = this.Document;
                    Binding b = new Binding();
                    b.Source = xml;
                    // Selects every child node of the document, so the tree's top-level items are
                    // the root element plus any top-level comments or processing instructions.
                    b.XPath = "child::node()";

                    // Replacing the binding on each change drops the previous document's items.
                    xmlTree.SetBinding(TreeView.ItemsSourceProperty, b);
                };

                //Run background thread..
                worker.RunWorkerAsync();
            }
            catch (Exception)
            {
            }
        }
    }
}
