/*
 * Describes an image in the repository, with properties that notify on change and a Validate check
 * for the required text fields.
 */
using System;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class ImageItem : BaseModel
    {
        private string _FileName;
        private DateTime _PublishDate;
        private string _Description;
        private string _ImageGUID;

        /// <summary>
        /// The three checks are independent. A fresh instance has a blank FileName and Description
        /// and a generated GUID, so it returns "File name must be populated.\nDescription must be
        /// populated.\n".
        /// </summary>
        public string Validate
        {
            get
            {
                string Ret = "";
                if (FileName == null || FileName.Trim() == "") Ret += "File name must be populated.\n";
                if (Description == null || Description.Trim() == "") Ret += "Description must be populated.\n";
                if (ImageGUID == null ||ImageGUID.Trim() == "") Ret += "Image GUID must be populated.\n";

                return Ret;
            }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; OnPropertyChanged("FileName"); }
        }
        public DateTime PublishDate
        {
            get { return _PublishDate; }
            set { _PublishDate = value; OnPropertyChanged("PublishDate"); }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }
        public string ImageGUID
        {
            get { return _ImageGUID; }
            set { _ImageGUID = value; OnPropertyChanged("ImageGUID"); }
        }

        /// <summary>
        /// PublishDate is non-nullable here and defaults to the local time at construction.
        /// </summary>
        public ImageItem()
        {
            FileName = "";
            PublishDate = DateTime.Now;
            Description = "";
            ImageGUID = System.Guid.NewGuid().ToString();
        }

    }
}
