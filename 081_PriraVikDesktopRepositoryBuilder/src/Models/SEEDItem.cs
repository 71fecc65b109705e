/*
 * Describes a seed file entry with properties that notify on change. The property and its
 * notification string are both spelled "Requried", so bindings must use that exact name.
 */
using System;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class SEEDItem : BaseModel
    {
        private string _FileName;
        private string _Description;
        private string _SeedID;
        private DateTime? _PublishDate;
        private bool _Requried;

        public bool Requried
        {
            get { return _Requried; }
            set { _Requried = value; OnPropertyChanged("Requried"); }
        }
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; OnPropertyChanged("FileName"); }
        }
        public string SeedID
        {
            get { return _SeedID; }
            set { _SeedID = value; OnPropertyChanged("SeedID"); }
        }
        public DateTime? PublishDate
        {
            get { return _PublishDate; }
            set { _PublishDate = value; OnPropertyChanged("PublishDate"); }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        /// <summary>
        /// Unlike ImageItem, SeedID starts empty rather than as a generated GUID. PublishDate
        /// starts at the local time of construction, and the required flag starts false.
        /// </summary>
        public SEEDItem()
        {
            FileName = "";
            SeedID = "";
            PublishDate = DateTime.Now;
            Description = "";
            Requried = false;
        }
    }
}
