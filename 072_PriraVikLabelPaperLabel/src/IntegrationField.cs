/*
 * Pairs a field number with a string value, with change notification and cloning.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public  class IntegrationField : INotifyPropertyChanged, ICloneable
    {
        int _IntegrationFieldNumber;
        string _Value;

        public object Clone()
        {
            // Both members are an int and a string, so the copy does not depend on the original.
            return new IntegrationField() { FieldNumber = this.FieldNumber, Value = this.Value };
        }


        public int FieldNumber { get { return _IntegrationFieldNumber; } set { _IntegrationFieldNumber = value; OnPropertyChanged("FieldNumber"); } }
        public string Value { get { return _Value; } set { _Value = value; OnPropertyChanged("Value"); } }
        
        /// <summary>
        /// Its defaults match the parameterless constructor. A plain new IntegrationField() binds
        /// to that constructor, since the compiler prefers an overload that needs no optional
        /// arguments filled in.
        /// </summary>
        public IntegrationField(int id=-42,string value="")
        {
            Value = value;
            FieldNumber = id;
        }

        public IntegrationField()
        {
            Value = "";
            FieldNumber = -42;
        }




        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
    
}
