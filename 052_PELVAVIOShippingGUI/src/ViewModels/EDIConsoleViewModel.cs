/*
 * Keeps a running list of EDI records as they are created and shows the details of whichever
 * record the user selects. Each EDICreatedEvent payload is appended to ShippingHistory. Setting
 * SelectedItem rebuilds the EDI text, a title from the consignment number, and three DataTables
 * for the shipment, its packages and their articles, all produced by the resolved IObjectViewer
 * from a clone of the selected shipment. Clearing the selection empties each of those outputs and
 * hides the details. DisplayOnQuickLinks is read from EDIVMDisplay.IsVisible at construction and
 * written back to it on every change.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Views;
using PELVAVIO.Shipping.GUI.Models;                                                                                                              
using System.Xml.Serialization;
using System.IO;
using System.Text;
using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;



namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class EDIConsoleViewModel : ViewModelBase, IEDIConsoleViewModel
    {
        #region Private Variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Resolved from the container in the constructor rather than injected; LoadItem uses it to
        /// turn single objects and lists into DataTables.
        /// </summary>
        private IObjectViewer _ObjectViewer;
        #endregion

        #region Constructor
        public EDIConsoleViewModel(IEDIConsoleView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "PELVAVIO Shipping")
        {

            Caption = Resources.EDIViewer;
            ShippingHistory = new ObservableCollection<EDICreatedPayload>();
            ShipmentTitle = Resources.EDIViewer;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _ObjectViewer = _Container.Resolve<IObjectViewer>();
            // Assigns the backing field directly, so construction does not write the value back to
            // EDIVMDisplay or raise a change notification.
            _DisplayOnQuickLinks = EDIVMDisplay.IsVisible;
            // The subscription holds this view model for as long as it takes to receive records;
            // only non-null payloads are added in AddShipment. Records made while shipments close
            // off the UI thread are added to the bound list on the UI thread.
            _EventAggregator.GetEvent<EDICreatedEvent>().Subscribe(AddShipment, ThreadOption.UIThread, false);
        }
        #endregion
     




        /// <summary>
        /// Use XMLSerialization to create a deep copy of a package object.
        /// </summary>
        private Package GetPackage(object o)
        {

            StringBuilder strObject = new StringBuilder();
            using (StringWriter writer = new StringWriter(strObject))
            {
                // Serializing uses the runtime type of o, but reading back always uses Package, so
                // o must produce XML that a Package serializer accepts; the returned object is
                // built fresh from that text.
                XmlSerializer ser = new XmlSerializer(o.GetType());
                ser.Serialize(writer, o);

            }

            using (StringReader reader = new StringReader(strObject.ToString()))
            {
                XmlSerializer ser = new XmlSerializer(typeof(Package));
                return (Package)ser.Deserialize(reader);
            }
        }
        #region Public Properties
        private EDICreatedPayload _SelectedItem;
        public EDICreatedPayload SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                this.OnPropertyChanged("SelectedItem");
                // LoadItem runs on every assignment, including re-selecting the same item, so the
                // details are rebuilt each time.
                LoadItem();
            }
        }


        private void LoadItem()
        {
            if (SelectedItem == null)
            {

                // A null selection resets every bound output, so no details from the previously
                // selected item remain on screen.
                ShipmentDetails = false;
                ShipmentTitle = "";
                EDI = "";
                ShipmentTable = null;
               PackageTable = null;
                ArticleTable = null;

            }
            else
            {
            #region load viewer

                ShipmentDetails = true;
                ShipmentTitle = Resources.Details + " : " + SelectedItem.Shipment.ConsignmentNumber;
                EDI = SelectedItem.EDIRecord;
                // The tables are built from this clone, not from the shipment held in the payload.
                Shipment clonedShipment = SelectedItem.Shipment.CloneObject();
                DataTable _shipment = _ObjectViewer.GetTable(clonedShipment);

                var packages = new List<Object>();
                foreach (var p in clonedShipment.Packages)
                    packages.Add(p);
                DataTable _packages = _ObjectViewer.GetTableFromList(packages);
                // A single blank article supplies the column layout; its row is removed next,
                // leaving an empty table with the article columns plus a Package Index column.
                DataTable _articles = _ObjectViewer.GetTableFromList(new List<object>() { new PELVAVIOArticle() });
                _articles.Rows.Clear();
                _articles.Columns.Add("Package Index");
                // Package numbering is 1-based and follows the order of the Packages collection.
                int IndexPackage = 1;
                foreach (Package package in clonedShipment.Packages)
                {
                    if (package.Articles != null)
                    {
                        var articles = new List<object>();
                        foreach (var a in package.Articles)
                            articles.Add(a);
                        DataTable packageArticles = _ObjectViewer.GetTableFromList(articles);
                        foreach (DataRow article in packageArticles.Rows)
                        {
                            var newArticle = new List<object>();
                            // Rows are added by position, so the columns of each package's article
                            // table must line up with those from the blank article, with the
                            // package index as the last value.
                            newArticle.AddRange(article.ItemArray);
                            newArticle.Add(IndexPackage.ToString());
                            _articles.Rows.Add(newArticle.ToArray());
                        }
                    }
                    // Advances for every package, including those with no articles, so each index
                    // keeps its package's position: packages holding 2, null and 1 articles give
                    // rows tagged 1, 1 and 3.
                    IndexPackage++;
                }


                // The three tables are assigned only after all of them are complete, so bindings
                // never see a partly filled articles table.
                ShipmentTable = _shipment;
                PackageTable = _packages;
               ArticleTable = _articles;
                #endregion

            }
        }

   

        private DataTable _ArticleTable;
        public DataTable ArticleTable
        {
            get { return _ArticleTable; }
            set
            {
                _ArticleTable = value;
                OnPropertyChanged("ArticleTable");
            }
        }

        private DataTable _PackageTable;
        public DataTable PackageTable
        {
            get { return _PackageTable; }
            set
            {
                _PackageTable = value;
                OnPropertyChanged("PackageTable");
            }
        }

        private DataTable _ShipmentTable;
        public DataTable ShipmentTable
        {
            get { return _ShipmentTable; }
            set
            {
                _ShipmentTable = value;
                OnPropertyChanged("ShipmentTable");
            }
        }


        private bool _ShipmentDetails;
        public bool ShipmentDetails
        {
            get { return _ShipmentDetails; }
            set
            {
                _ShipmentDetails = value;
                OnPropertyChanged("ShipmentDetails");
            }
        }
        private ObservableCollection<EDICreatedPayload> _ShippingHistory;
        public ObservableCollection<EDICreatedPayload> ShippingHistory
        {
            get { return _ShippingHistory; }
            set
            {
                _ShippingHistory = value;
                OnPropertyChanged("ShippingHistory");
            }
        }

        private string _EDI;
        public string EDI
        {
            get { return _EDI; }
            set
            {
                _EDI = value;
                OnPropertyChanged("EDI");
            }
        }
        #endregion

        private void AddShipment(EDICreatedPayload p)
        {
            if (p != null)
            {
                // New records go to the end, so the list shows them in arrival order.
                ShippingHistory.Add(p);
            }

        }


        private string _ShipmentTitle;
        public string ShipmentTitle
        {
            get { return _ShipmentTitle; }
            set
            {
                _ShipmentTitle = value;
                OnPropertyChanged("ShipmentTitle");
            }
        }

        #region display on quick links
        private bool _DisplayOnQuickLinks;
        public bool DisplayOnQuickLinks
        {
            get { return _DisplayOnQuickLinks; }
            set
            {
                _DisplayOnQuickLinks = value;
                OnPropertyChanged("DisplayOnQuickLinks");
                // Writes the value back, so the setting read in the constructor follows later
                // changes.
                EDIVMDisplay.IsVisible = value;
            }
        }
        #endregion


    }
}
