/*
 * A bindable model for one module file that holds its file name, file path, an install flag and
 * the Module information read from the manifest. Every setter stores the value and then calls
 * BaseModel.OnPropertyChanged with the property's name so that bound views refresh.
 */
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public class DevModule : BaseModel
    {
        private string _FileName;
        private bool _Install;
        private string _FilePath;
        private Module _ModuleInformation;
        /// <summary>
        /// Information taken from manifest to be saved in deployment folder for the Shell
        /// </summary>
        public Module ModuleInformation
        {
            get
            {
                return _ModuleInformation;
            }
            set
            {
                _ModuleInformation = value;
                // The string passed must match the property name exactly, or bindings listening
                // for this property will not refresh.
                this.OnPropertyChanged("ModuleInformation");
            }
        }
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
                this.OnPropertyChanged("FileName");
            }
        }
        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
                this.OnPropertyChanged("FilePath");
            }
        }
        public bool Install
        {
            get
            {
                return _Install;
            }
            set
            {
                _Install = value;
                this.OnPropertyChanged("Install");
            }
        }

        /// <summary>
        /// New instances start with empty strings for the name and path, and Install is false.
        /// ModuleInformation stays null until it is assigned. The assignments go through the
        /// setters, so change notifications are raised during construction.
        /// </summary>
        public DevModule()
        {
            FileName = "";
            Install = false;
            FilePath = "";
        }

    }
}
