/*
 * Holds one extra field for an import: a key, a description, a type and a value, with change
 * notifications for data binding. Setting FieldType drives the rest. It raises change notices for
 * the four *Visible flags derived from the type, and for YesNo or Date it overwrites
 * SelectionValues or Value. PrettyString and CanDelete are computed from the stored fields each
 * time they are read.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    public class AdditionalField : INotifyPropertyChanged
    {
        private bool _Focused;
        public bool Focused
        {
            get { return _Focused; }
            set { _Focused = value; OnPropertyChanged("Focused");}
        }


        private string _IntegrationKey;
        /// <summary>
        /// The setter raises no change notification, so bindings to IntegrationKey, or to CanDelete
        /// which reads it, do not refresh when it changes.
        /// </summary>
        public string IntegrationKey { 
            get
            {
                return _IntegrationKey;
            }
            set
            {
                _IntegrationKey = value;
            }
            }

        private string[] _SelectionValues;
        /// <summary>
        /// Only SelectionValues is notified, not PrettyString, even though PrettyString lists these
        /// values for TextSelection fields.
        /// </summary>
        public string[] SelectionValues { 
            get
            {
                return _SelectionValues;
            }
            set
            {
                _SelectionValues = value;
                OnPropertyChanged("SelectionValues");
            }
            }


        private bool _IntegrationLookupKey;
        public bool IntegrationLookupKey { get
            {
                return _IntegrationLookupKey;
            }
            set
            {
                _IntegrationLookupKey = value;
                OnPropertyChanged("IntegrationLookupKey");
            }
            }


        /// <summary>
        /// Focused is not copied and starts false. SelectionValues shares the same array. FieldType
        /// is assigned before Value, so a Date clone keeps its copied Value, and a YesNo clone gets
        /// a fresh Yes/No array.
        /// </summary>
        public AdditionalField CloneObject()
        {
           
            //Return the Clone Object
            return new AdditionalField()
            {
                IntegrationKey = _IntegrationKey,
                Description = _Description,
                IntegrationLookupKey = _IntegrationLookupKey,
                SelectionValues = _SelectionValues,
                FieldType = _FieldType,
                Value = _Value
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Example: Description "Region", type TextSelection and values {"N","S"} give "Region
        /// (Type: X)  Selection Values: N, S, ", where X is the type's friendly name. Every value,
        /// the last one too, is followed by ", ".
        /// </summary>
        public string PrettyString
        {
            get
            {
                  //Write a pretty string to look at the object
                  PriraVik.Client.Infrastructure.EnumToFriendlyNameConverter enumConverter = new PriraVik.Client.Infrastructure.EnumToFriendlyNameConverter();
                  // The friendly name comes from the shared enum converter applied to the stored
                  // type.
                  var returnString = Description + " (Type: " + enumConverter.Convert(_FieldType, typeof(AdditionalType), "", System.Globalization.CultureInfo.CurrentCulture) + ")";
                        

                        if (FieldType == AdditionalType.TextSelection && SelectionValues != null)
                        {
                            var selectionString = "";
                            foreach(var s in SelectionValues)
                                {
                                    selectionString = selectionString + s + ", ";
                                }

                            // An empty array leaves selectionString empty, so no Selection Values
                            // part is added.
                            if(selectionString.Length > 0)
                                returnString = returnString + "  Selection Values: " + selectionString;
                        }
                        return returnString;

            }

        }

        public bool CanDelete
        {
            get
            {
                // False only for this one fixed key; every other key, including null, can be
                // deleted.
                if (_IntegrationKey == "IntegrationKey1_018779C2-D8679ADC64")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }


        }


        private string _Description;
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                
                OnPropertyChanged("Description");
                // PrettyString is built from Description, so it is notified as well.
                OnPropertyChanged("PrettyString");
            }
        }

        private object _Value;
        public object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        private AdditionalType _FieldType;
        public AdditionalType FieldType { get { return _FieldType; }
            set
            {
                // Raises notices for the computed *Visible flags, but not for FieldType itself or
                // for PrettyString, which also shows the type.
                _FieldType = value;
                OnPropertyChanged("TextVisible");
                OnPropertyChanged("DateVisible");
                OnPropertyChanged("BoolVisible");
                OnPropertyChanged("SelectVisible");

                // Switching to YesNo replaces any existing SelectionValues with Yes and No, and
                // switching to Date resets Value to the current time. Other types leave both as
                // they were, so a value from the previous type remains.
                if (_FieldType == AdditionalType.YesNo)
                {
                    SelectionValues = new string[] { "Yes", "No" };
                }
                else if (_FieldType == AdditionalType.Date)
                {
                    Value = System.DateTime.Now;
                }
            }
        }

        public bool SelectVisible
        {
            get
            {
                // YesNo also counts as a selection, so a YesNo field has both SelectVisible and
                // BoolVisible true.
                if (_FieldType == AdditionalType.TextSelection || _FieldType == AdditionalType.YesNo)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool TextVisible
        {
            get
            {
                if (_FieldType == AdditionalType.Text)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool DateVisible
        {
            get
            {
                if (_FieldType == AdditionalType.Date)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool BoolVisible
        {
            get
            {
                if (_FieldType == AdditionalType.YesNo)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public AdditionalField()
        {
            // Value is set before FieldType. Text triggers neither side effect, so Value stays the
            // empty string.
            Value = "";
            FieldType = AdditionalType.Text;
            Description = "";
            // New fields start out as lookup keys.
            IntegrationLookupKey = true;
            Focused = false;
        }



        protected void OnPropertyChanged(string propertyName)
        {
            //Fire Property Change for each
            if (PropertyChanged != null)
            {
                // With no subscribers the event is null and nothing is raised.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
