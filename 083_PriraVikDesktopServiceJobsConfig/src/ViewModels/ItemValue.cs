/*
 * Holds one user-supplied job parameter as a bindable row: the name the job expects, the type its
 * text is converted to, and the text the user typed. The popup's Load fills ConstantName, DataType
 * and both IDs from a job's expected values. RunJob passes Value, converted to DataType, only for
 * rows whose UniqueJobID equals the running settings' UniqueID.
 */
using System;
using System.Reflection;

using PriraVik.Desktop.ServiceJobs.Configuration.Models;

namespace PriraVik.Desktop.ServiceJobs.Configuration.ViewModels
{
    public class ItemValue : BaseModel
    {
        private string _JobID;
        private string _JobName;
        private string _ConstantName;
        private Type _DataType;
        private string _Value;

        private string _UniqueJobID;

        /// <summary>
        /// Every string starts empty and DataType starts as string, so no property begins null.
        /// </summary>
        public ItemValue()
        {
            JobID = "";
            JobName = "";
            ConstantName = "";
            DataType = typeof(string);
            Value = "";
            UniqueJobID = "";
        }

        public string UniqueJobID
        {
            get { return _UniqueJobID; }
            // Each setter raises its own property name; "set_UniqueJobID" minus its first four
            // characters gives "UniqueJobID".
            set { _UniqueJobID = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// the expected data type of the parameter value
        /// </summary>
        public Type DataType
        {
            get { return _DataType; }
            set { _DataType = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// The parameter value
        /// </summary>
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// the variable name
        /// </summary>
        public string ConstantName
        {
            get { return _ConstantName; }
            set { _ConstantName = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        /// <summary>
        /// the name of the job
        /// </summary>
        public string JobName
        {
            get { return _JobName; }
            set { _JobName = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        /// <summary>
        /// JOb id
        /// </summary>
        public string JobID
        {
            get { return _JobID; }
            set { _JobID = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
    }
}
