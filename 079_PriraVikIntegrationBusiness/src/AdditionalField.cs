/*
 * Describes one extra field in a mapping template: its key, label, type, value, selection choices
 * and the source column it maps to. It raises PropertyChanged so a bound editor can refresh.
 * Setting FieldType is the central step. It re-announces the five *Visible flags that pick which
 * editor shows, fills SelectionValues with Yes/No for YesNo, and stamps Value with the current
 * time for Date. DataColumnMapping reports its stored column only while IntegrationLookupKey is
 * true, so toggling that flag changes what readers and CloneObject see. Index turns the recognised
 * integration keys into a sort position, and CanDelete protects one of them.
 */
using System;
using PriraVik.Client.Infrastructure;
using PriraVik.DataHelper.Translation;
using System.ComponentModel;
using EnumToFriendlyNameConverter = PriraVik.DataHelper.Translation.EnumToFriendlyNameConverter;

namespace PriraVik.Integration.Business
{
    [Serializable]
    public class AdditionalField : INotifyPropertyChanged
    {
        private bool _Focused;

        /// <summary>
        /// Applies NonSerialized to the compiler-generated delegate field behind the event, so
        /// subscribers such as bound views are left out when the object is serialized.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name and does nothing when no handler is attached.
        /// Description and FieldType also call it for properties derived from them (PrettyString,
        /// the *Visible flags), since those have no setter of their own.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _IntegrationKey;
        private string[] _SelectionValues;
        private bool _IntegrationLookupKey;
        private string _Description;
        private Object _Value;
        private AdditionalType _FieldType;
        private string _DataColumnMapping;
        /// <summary>
        /// Starts as an empty string rather than null, and the constructor sets it to "" again.
        /// </summary>
        private string _ParentSourceFieldPath = "";
        private bool _CustomCommand;
        /// <summary>
        /// Placeholder that the constructor stores as the mapping, so a new field reports this text
        /// until a real column is chosen.
        /// </summary>
        public const string SelectColumn = "~~ Select Mapping ~~";

        /// <summary>
        /// used for context actions and fulfilling the source for a field, as its a multi column object
        /// </summary>
        public string ParentSourceFieldPath
        {
            get { return _ParentSourceFieldPath; }
            set { _ParentSourceFieldPath = value; }
        }


        public string DataColumnMapping
        {
            get
            {
                // A non-lookup field reports no column. With IntegrationLookupKey false the getter
                // returns "", but the stored mapping is kept and comes back once the flag is set
                // to true again.
                if (IntegrationLookupKey == false)
                    return "";
                return _DataColumnMapping;
            }
            set
            {
                _DataColumnMapping = value;
                OnPropertyChanged("DataColumnMapping");
            }
        }

        public bool Focused
        {
            get { return _Focused; }
            set
            {
                _Focused = value;
                OnPropertyChanged("Focused");
            }
        }

        public string IntegrationKey
        {
            get { return _IntegrationKey; }
            set { _IntegrationKey = value; }
        }

        public int Index
        {
            get
            {
                // A null, empty or whitespace-only key gets 2000 and an unrecognised non-blank key
                // gets 5000. Sorting by Index therefore puts the recognised keys 1 to 25 first,
                // then blank keys, then unknown ones.
                if (_IntegrationKey == null || _IntegrationKey.Trim() == "")
                    return 2000;
                // Exact, case-sensitive ordinal match against 25 recognised keys, each returning
                // its position from 1 to 25.
                switch (_IntegrationKey)
                {
                    case "IntegrationKey1_018779C2-D8679ADC64":
                        return 1;
                    case "IntegrationKey2_028779C2-D8679ADC64":
                        return 2;
                    case "IntegrationKey3_038779C2-D8679ADC64":
                        return 3;
                    case "IntegrationKey4_048779C2-D8679ADC64":
                        return 4;
                    case "IntegrationKey5_058779C2-D8679ADC64":
                        return 5;
                    case "IntegrationKey6_068779C2-D8679ADC64":
                        return 6;
                    case "IntegrationKey7_078779C2-D8679ADC64":
                        return 7;
                    case "IntegrationKey8_088779C2-D8679ADC64":
                        return 8;
                    case "IntegrationKey9_098779C2-D8679ADC64":
                        return 9;
                    case "IntegrationKey10_108779C2-D8679ADC64":
                        return 10;
                    case "IntegrationKey11_118779C2-D8679ADC64":
                        return 11;
                    case "IntegrationKey12_128779C2-D8679ADC64":
                        return 12;
                    case "IntegrationKey13_138779C2-D8679ADC64":
                        return 13;
                    case "IntegrationKey14_148779C2-D8679ADC64":
                        return 14;
                    case "IntegrationKey15_158779C2-D8679ADC64":
                        return 15;
                    case "IntegrationKey16_168779C2-D8679ADC64":
                        return 16;
                    case "IntegrationKey17_178779C2-D8679ADC64":
                        return 17;
                    case "IntegrationKey18_188779C2-D8679ADC64":
                        return 18;
                    case "IntegrationKey19_198779C2-D8679ADC64":
                        return 19;
                    case "IntegrationKey20_208779C2-D8679ADC64":
                        return 20;
                    case "IntegrationKey21_218779C2-D8679ADC64":
                        return 21;
                    case "IntegrationKey22_228779C2-D8679ADC64":
                        return 22;
                    case "IntegrationKey23_238779C2-D8679ADC64":
                        return 23;
                    case "IntegrationKey24_248779C2-D8679ADC64":
                        return 24;
                    case "IntegrationKey25_258779C2-D8679ADC64":
                        return 25;
                    default:
                        return 5000;
                }
            }
        }

        public String[] SelectionValues
        {
            get { return _SelectionValues; }
            set
            {
                _SelectionValues = value;
                OnPropertyChanged("SelectionValues");
            }
        }

        /// <summary>
        /// Joins the selection values with a comma after each one, so {"Yes","No"} becomes
        /// "Yes,No," and a null array gives "".
        /// </summary>
        public string SelectionValuez
        {
            get
            {
                string vals = "";
                if (SelectionValues != null)
                {
                    foreach (string item in SelectionValues)
                    {
                        vals += item + ",";
                    }
                }
                return vals;
            }
        }


        public bool IntegrationLookupKey
        {
            get { return _IntegrationLookupKey; }
            set
            {
                _IntegrationLookupKey = value;
                OnPropertyChanged("IntegrationLookupKey");
            }
        }

        /// <summary>
        /// Logic processed before value of field is set to database using this mapping template
        /// </summary>
        public ManipulateData Translations { get; set; }

        /// <summary>
        /// Initializer order matters. DataColumnMapping is read through its getter, so a non-lookup
        /// field clones with "" instead of its stored mapping. FieldType is assigned before Value,
        /// so a Date clone keeps its copied Value, and a YesNo clone gets a new Yes/No array.
        /// </summary>
        public AdditionalField CloneObject()
        {
            // The constructor's defaults apply first and the initializers then overwrite them, so
            // Focused is false in the clone and no PropertyChanged handlers are carried over.
            // Translations is copied through its Clone method. For any type other than YesNo, the
            // clone holds the same SelectionValues array reference as the source.
            return new AdditionalField()
            {
                IntegrationKey = _IntegrationKey,
                Description = _Description,
                IntegrationLookupKey = _IntegrationLookupKey,
                SelectionValues = _SelectionValues,
                FieldType = _FieldType,
                Value = _Value,
                Translations = Translations.Clone(),
                DataColumnMapping = this.DataColumnMapping,
                ParentSourceFieldPath = ParentSourceFieldPath,
                CustomCommand = _CustomCommand,
            };
        }


        public string PrettyString
        {
            get
            {
                EnumToFriendlyNameConverter converter = new EnumToFriendlyNameConverter();
                // Builds e.g. "Amount (Type: X)", where X is the friendly name the converter
                // yields for the field type. For TextSelection, each choice is appended followed
                // by ", ", so {"A","B"} adds "  Selection Values: A, B, ".
                string val = Description + " (Type: " + converter.Convert(_FieldType, typeof(AdditionalType), "", System.Globalization.CultureInfo.CurrentCulture) + ")";
                if (FieldType == AdditionalType.TextSelection && SelectionValues != null)
                {
                    string selection = "";
                    foreach (string s in SelectionValues)
                    {
                        selection += s + ", ";
                    }
                    // An empty selection array leaves the label without the Selection Values
                    // suffix.
                    if (selection.Length > 0)
                    {
                        val += "  Selection Values: " + selection;
                    }
                }
                return val;

            }
        }

        /// <summary>
        /// No fields can be deleted from the Wizard collection because this could provide unstable integrations or create
        /// an invalid state.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                // Only a field carrying exactly this key is undeletable; every other key,
                // including null or blank, returns true.
                if (_IntegrationKey == "IntegrationKey1_018779C2-D8679ADC64")
                {
                    return false;
                }
                return true;
            }
        }

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
                // PrettyString is built from Description, so it is announced here as well, letting
                // bindings that show it refresh when the label changes.
                OnPropertyChanged("PrettyString");
            }
        }

        public Object Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        public AdditionalType FieldType
        {
            get { return _FieldType; }
            set
            {
                // The type is stored before the notifications, so listeners reading the *Visible
                // flags already see the new type.
                _FieldType = value;
                OnPropertyChanged("TextVisible");
                OnPropertyChanged("DateVisible");
                OnPropertyChanged("BoolVisible");
                OnPropertyChanged("SelectVisible");
                OnPropertyChanged("MultiLineTextVisible");
                // YesNo replaces any existing choices with a fresh Yes/No array, and Date
                // overwrites Value with the current time. Every other type leaves SelectionValues
                // and Value as they were. Both assignments go through their setters, so they raise
                // their own notifications.
                if (_FieldType == AdditionalType.YesNo)
                {
                    SelectionValues = new string[] { "Yes", "No" };
                }
                else if (_FieldType == AdditionalType.Date)
                {
                    Value = DateTime.Now;
                }
            }
        }

        public bool SelectVisible
        {
            get
            {
                // YesNo counts as a selection type here, so a YesNo field makes both SelectVisible
                // and BoolVisible true.
                if (_FieldType == AdditionalType.TextSelection ||
                    _FieldType == AdditionalType.YesNo)
                {
                    return true;
                }
                return false;
            }
        }

        public bool MultiLineTextVisible
        {
            get
            {
                // Both multi-line variants share one editor flag.
                if (_FieldType == AdditionalType.MultiLineText || 
                    _FieldType==AdditionalType.MultiLineTextDelimited)
                {
                    return true;
                }
                return false;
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
                return false;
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
                return false;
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
                return false;
            }
        }
        /// <summary>
        /// This will prevent the system from setting the field unless explicitly invoked by an action/command
        /// </summary>
        public bool CustomCommand
        {
            get { return _CustomCommand; }
            set { _CustomCommand = value; OnPropertyChanged("CustomCommand"); }
        }

        /// <summary>
        /// Fields are assigned directly, so construction raises no notifications and skips the
        /// FieldType side effects. A new field starts as Text with Value "", lookup-key mode on and
        /// the SelectColumn placeholder as mapping, so DataColumnMapping reads as the placeholder
        /// until a column is picked.
        /// </summary>
        public AdditionalField()
        {
            _Value = "";
            _FieldType = AdditionalType.Text;
            _Description = "";
            _IntegrationLookupKey = true;
            _Focused = false;
            _DataColumnMapping = SelectColumn;
            Translations = new ManipulateData();
            _CustomCommand = false;
            _ParentSourceFieldPath = "";
        }
    }
}
