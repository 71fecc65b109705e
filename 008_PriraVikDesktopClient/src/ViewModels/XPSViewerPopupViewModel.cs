/*
 * Holds the path of an XPS file for the viewer popup and gives the view its pages. Setting
 * FileName raises notifications for both FileName and Document, so the view reads Document again,
 * and each read opens the file read-only.
 */
using System.Windows.Controls;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.IO.Ports;
using System.Xml.Serialization;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

using PriraVik.BusinessObjects;
using PriraVik.Desktop.Client.Views;
using PriraVik.Desktop.Client.Events;


namespace PriraVik.Desktop.Client.ViewModels
{
	public class XPSViewerPopupViewModel : PopupViewModelBase, IXPSViewerPopupViewModel
	{
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		private string _fileName;

		#region Constructor
		public XPSViewerPopupViewModel(IXPSViewerPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
										 IUserSecurityPermissions securityRegistry)
				: base(view, container, "XPS Document Viewer", "Shell", "XPSViewer", PopupWindowState.Closed)
		{
				// Starts empty, so Document is null until FileName names a file that exists.
				FileName = "";
				this._EventAggregator = eventaggregator;
				this._Container = container;
				this._Logger = logger;
				this._SecurityRegistry = securityRegistry;
		}
		#endregion Constructor

		public string FileName
		{
				get { return _fileName; }
				set { _fileName = value; OnPropertyChanged("FileName"); OnPropertyChanged("Document"); }
		}

		/// <summary>
		/// The pages of the XPS file the viewer shows; null while the file does not exist.
		/// </summary>
		public System.Windows.Documents.FixedDocumentSequence Document
		{
				// Each read opens a new XpsDocument; a path with no file behind it, such as one
				// whose file was deleted, gives null instead of an exception.
				get { return System.IO.File.Exists(_fileName) ? new XpsDocument(_fileName, System.IO.FileAccess.Read).GetFixedDocumentSequence() : null; }
		}
	}
}
