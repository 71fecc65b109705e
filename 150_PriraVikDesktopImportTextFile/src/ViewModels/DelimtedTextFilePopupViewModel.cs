using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Import.TextFile.Events;
using PriraVik.Desktop.Import.TextFile.Models;
using PriraVik.Desktop.Import.TextFile.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Import.TextFile.ViewModels
{
    /// <summary>
    /// Setup popup of the "Delimited Text File" data source: the files of a profile (delimiter, qualifier,
    /// headers, ANSI or UTF-8, custom column layout), saved as a TextFileSource in a ProviderSource row.
    /// </summary>
    public class DelimtedTextFilePopupViewModel : PopupDataSourceViewModelBase, IDelimtedTextFilePopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private int? _DatabaseID;
        private string _SourceName = "";
        private Models.TextFile _File = new Models.TextFile();
        private Models.TextFile _SelectedFile;
        private RelayCommand _AddFileCommand, _RemoveFileCommand, _EditColumnsCommand, _SaveCommand;

        public DelimtedTextFilePopupViewModel(IDelimtedTextFilePopupView view, IEventAggregator eventaggregator, IUnityContainer container)
            : base(view, container, "Delimited Text File", "Import Provider Delimited Text File", "DelimitedTextFile", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            Files = new ObservableCollection<Models.TextFile>();
            FileTypes = new List<string>() { Constants.UTF8, Constants.ANSI };
            // The custom column layout popup hands its names back through this event.
            _EventAggregator.GetEvent<CustomFieldsSaveEvent>().Subscribe(fields =>
            {
                _File.CustomColumns = fields;
                _File.CustomLayout = fields != null && fields.Count > 0;
                OnPropertyChanged("CustomLayout");
            });
        }

        public ObservableCollection<Models.TextFile> Files { get; private set; }
        public List<string> FileTypes { get; private set; }

        public string SourceName { get { return _SourceName; } set { _SourceName = value; OnPropertyChanged(); } }
        public string FileSourceName { get { return _File.SourceName; } set { _File.SourceName = value ?? ""; OnPropertyChanged(); } }
        public string FileName { get { return _File.FileName; } set { _File.FileName = value; OnPropertyChanged(); } }
        public string Delimiter { get { return _File.Delimiter; } set { _File.Delimiter = value; OnPropertyChanged(); } }
        public string Qualifier { get { return _File.Qualifier; } set { _File.Qualifier = value; OnPropertyChanged(); } }
        public bool ColumnHeaders { get { return _File.ColumnHeaders; } set { _File.ColumnHeaders = value; OnPropertyChanged(); } }
        public string FileType { get { return _File.FileType; } set { _File.FileType = value; OnPropertyChanged(); } }
        public bool CustomLayout { get { return _File.CustomLayout; } }

        /// <summary>Selecting a file of the profile puts it in the editor.</summary>
        public Models.TextFile SelectedFile
        {
            get { return _SelectedFile; }
            set
            {
                _SelectedFile = value;
                if (value != null) Edit(value);
                OnPropertyChanged();
            }
        }

        private void Edit(Models.TextFile file)
        {
            _File = file;
            foreach (string p in new[] { "FileSourceName", "FileName", "Delimiter", "Qualifier", "ColumnHeaders", "FileType", "CustomLayout" })
                OnPropertyChanged(p);
        }

        /// <summary>Adds the file in the editor to the profile (once), when its settings are valid.</summary>
        public ICommand AddFileCommand
        {
            get
            {
                return _AddFileCommand ?? (_AddFileCommand = new RelayCommand(param =>
                {
                    string errors = _File.Validate();
                    if (errors != "")
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "File Settings", MessageContents = errors });
                        return;
                    }
                    if (!Files.Contains(_File)) Files.Add(_File);
                    Edit(new Models.TextFile());
                }, param => true));
            }
        }

        public ICommand RemoveFileCommand
        {
            get
            {
                return _RemoveFileCommand ?? (_RemoveFileCommand = new RelayCommand(param =>
                {
                    if (_SelectedFile != null) Files.Remove(_SelectedFile);
                    Edit(new Models.TextFile());
                }, param => true));
            }
        }

        /// <summary>Opens "Custom Column Layout" with the file's custom columns, or the columns read from it.</summary>
        public ICommand EditColumnsCommand
        {
            get
            {
                return _EditColumnsCommand ?? (_EditColumnsCommand = new RelayCommand(param =>
                {
                    EditColumnsPopupViewModel popup = (EditColumnsPopupViewModel)_Container.Resolve<IEditColumnsPopupViewModel>();
                    List<string> columns = _File.CustomColumns;
                    if (columns == null || columns.Count == 0)
                        columns = new DelimitedFileImport() { FileSettings = _File, FileName = _File.FileName }.ColumnNames;
                    popup.Fields = columns;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                }, param => true));
            }
        }

        /// <summary>Inserts or updates the profile as a ProviderSource row whose XML is a TextFileSource.</summary>
        public ICommand SaveCommand
        {
            get
            {
                return _SaveCommand ?? (_SaveCommand = new RelayCommand(param =>
                {
                    if (SourceName == null || SourceName.Trim() == "" || Files.Count == 0)
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Data Source", MessageContents = "Please enter a Data Source Name and add one or more files." });
                        return;
                    }
                    StringBuilder sb = new StringBuilder();
                    using (TextWriter writer = new StringWriter(sb))
                    {
                        new XmlSerializer(typeof(TextFileSource)).Serialize(writer, new TextFileSource() { Files = Files.ToList() });
                    }
                    ProviderSource source = new ProviderSource()
                    {
                        CreateDate = DateTime.Now,
                        DatabaseID = _DatabaseID,
                        GroupID = GroupID,
                        UserID = UserID,
                        Name = SourceName,
                        ProviderType = typeof(DelimitedTextFileConnection).FullName,
                        XML = sb.ToString().ToCharArray()
                    };
                    IProviderSourceProvider database = _Container.Resolve<IProviderSourceProvider>();
                    if (_DatabaseID.HasValue) database.Update(source);
                    else _DatabaseID = database.Insert(source);
                    WindowState = PopupWindowState.Closed;
                }, param => true));
            }
        }

        public override void SetProvider(ProviderSource s)
        {
            if (s == null) return;
            _DatabaseID = s.DatabaseID;
            UserID = s.UserID;
            GroupID = s.GroupID;
            SourceName = s.Name;
            Files.Clear();
            using (StringReader reader = new StringReader(new string(s.XML)))
            {
                foreach (Models.TextFile file in ((TextFileSource)new XmlSerializer(typeof(TextFileSource)).Deserialize(reader)).Files)
                    Files.Add(file);
            }
            Edit(new Models.TextFile());
        }
    }
}
