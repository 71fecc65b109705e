/*
 * Holds one user-supplied configuration value for a service job, identified by job IDs, job name
 * and a constant name, with the raw text in Value and its target type in DataType. Each setter
 * stores its field and then raises a change notification through the inherited OnPropertyChanged
 * with the property's own name, so bound views refresh.
 */
using System;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Models
{
    /// <summary>
    /// this is a data model to model item values as they appear on the user's service job configuration control
    /// </summary>
    public class ItemValue : BaseModel
    {
        public string UniqueJobID
        {
            get { return _UniqueJobID; }
            set
            {
                _UniqueJobID = value;
                OnPropertyChanged("UniqueJobID");
            }
        }
        public Type DataType
        {
            get { return _DataType; }
            set
            {
                _DataType = value;
                OnPropertyChanged("DataType");
            }
        }
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }
        public string ConstantName
        {
            get { return _ConstantName; }
            set
            {
                _ConstantName = value;
                OnPropertyChanged("ConstantName");
            }
        }
        public string JobName
        {
            get { return _JobName; }
            set
            {
                _JobName = value;
                OnPropertyChanged("JobName");
            }
        }
        public string JobID
        {
            get { return _JobID; }
            set
            {
                _JobID = value;
                OnPropertyChanged("JobID");
            }
        }
        /// <summary>
        /// Starts every text property as an empty string rather than null, so bindings and string
        /// operations have a value from first use.
        /// </summary>
        public ItemValue()
        {
            JobID = "";
            JobName = "";
            ConstantName = "";
            // With string as the type, an empty Value converts without error, because
            // ConvertType.Convert returns an empty string for that pair instead of calling
            // Activator.CreateInstance.
            DataType = typeof(string);// this can always be handled
            Value = "";
            UniqueJobID = "";
        }
        private string _JobID;
        private string _JobName;
        private string _ConstantName;
        private Type _DataType;
        private string _Value;
        private string _UniqueJobID;
    }
}
