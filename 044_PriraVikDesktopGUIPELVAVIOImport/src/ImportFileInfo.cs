/*
 * Models one file offered for import: its name and path, which import type handles it, whether it
 * exists, how many records succeeded or failed, and whether the user has selected it. Setting
 * IsSelected raises property-change notices and the SelectionChanged event, so a listener can
 * react to each selection toggle.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Input;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Models;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Views;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import
{
    public class ImportFileInfo : BaseModel
    {
        public event EventHandler SelectionChanged;
        /// <summary>
        /// Handlers receive this item as sender and null event arguments.
        /// </summary>
        public void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, null);
        }

        internal ViewModels.ImportType ImportProvider { get; set; }

        public String Name { get; internal set; }
        internal String FullPath { get; set; }
        private bool _IsSelected = false;
        private bool _fileExists = true;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                OnPropertyChanged("IsSelected");
                // Also announces IsAnyItemSelected, a name not declared here, so bindings to it on
                // this object refresh with each toggle.
                OnPropertyChanged("IsAnyItemSelected");
                OnSelectionChanged();
            }
        }

        internal bool FileExists {
            get
            { return _fileExists; }
            set
            {
                _fileExists = value;
            }
        }

        internal int SuccessfulImports { get; set; } = 0;
        internal int FailedImports { get; set; } = 0;

        public ImportFileInfo()
        {
            IsSelected = false;
            Name = "";
            FullPath = "";
            ImportProvider = ViewModels.ImportType.AddressBook;
        }
    }
}
