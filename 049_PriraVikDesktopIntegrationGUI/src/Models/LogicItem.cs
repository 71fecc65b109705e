/*
 * Bindable model for one condition row in a logic editor: a field, a comparison operator, a value
 * to compare with, and a join to the next row. Assigning Field decides how the value is entered. A
 * bool field or an enum field gets a drop-down of key/description pairs and only Equal/NotEqual
 * comparisons. Any other field, including one whose type name cannot be resolved, gets a text box
 * and every comparison. ComparisonValue reads through to the drop-down selection while the
 * drop-down is shown, so Field has to be set before ComparisonValue for a selection to follow the
 * value. Clone builds a separate copy, taking the manipulations through an XML round trip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

using PriraVik.DataHelper;
using PriraVik.DataHelper.Translation;
using PriraVik.Integration.Business;
using PriraVik.DataHelper.ImportTemplate;

using System.ComponentModel;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    [Serializable]
    public class LogicItem : BaseModel
    {
        /// <summary>
        /// Order matters: DefaultValues and Comparisons must exist before Field is assigned,
        /// because the Field setter clears the one and may clear and refill the other. The operator
        /// and value are reset after the setter has run.
        /// </summary>
        public LogicItem()
        {
            this.DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
            List<LogicComparisons> lc = new List<LogicComparisons>();
            foreach (object en in Enum.GetValues(typeof(LogicComparisons)))
            {
                lc.Add((LogicComparisons)en);
            }
            this.Comparisons = lc;
            this.Field = new IntegrationWizardField();
            this.UniqueID = Guid.NewGuid().ToString();
            this.JoinCondition = JoinOperation.None;
            this.ComparisonOperator = LogicComparisons.Equal;
            this.ComparisonValue = "";
            this.Manipulations = new ManipulateData();
            this.LastOne = false;
        }

        private IntegrationWizardField _Field;
        public IntegrationWizardField Field
        {
            get
            {
                return _Field;
            }
            set
            {
                _Field = value;
                OnPropertyChanged("Field");

                // Clearing first means a change of field never keeps the previous field's choices.
                this.DefaultValues.Clear();

                // The result is null when FieldDataType names no type that is loaded. Such a field
                // is then treated as a text field.
                var t = GetType(this.Field.FieldDataType);
              
                // The keys "true"/"false" are what ComparisonValue returns once picked. "Yes" is
                // preselected, so a new bool row starts as Equal to true.
                if (t == typeof(bool))
                {
                    this.TextVisible = false;
                    this.DropDownVisible = true;
                    this.DefaultValues.Add(new KeyValuePair<string, string>("true", "Yes"));
                    this.DefaultValues.Add(new KeyValuePair<string, string>("false", "No"));
                    this.SelectedValue = this.DefaultValues[0];
                    
                    // This edits the existing list in place instead of assigning a new one, so no
                    // Comparisons change notification is raised for it.
                    this.Comparisons.Clear();
                    this.Comparisons.Add(LogicComparisons.Equal);
                    this.Comparisons.Add(LogicComparisons.NotEqual);
                    this.ComparisonOperator = this.Comparisons[0];
                    
                }
                else if (t != null && t.IsEnum)
                {
                    this.TextVisible = false;
                    this.DropDownVisible = true;

                    // Each member becomes a pair of its name and its DescriptionAttribute text,
                    // falling back to the name when the attribute is missing or blank. For
                    // example, a member Pending marked [Description("Waiting")] gives ("Pending",
                    // "Waiting").
                    foreach (object en in Enum.GetValues(t))
                    {
                        var description = en.ToString();
                        object[] attrs = t.GetField(en.ToString()).GetCustomAttributes(false);
                        foreach (object a in attrs)
                        {
                            if (a is DescriptionAttribute)
                            {
                                description = ((DescriptionAttribute)a).Description;
                            }
                        }
                        if (description == null || description.Trim() == "")
                        {
                            description = en.ToString();
                        }

                         this.DefaultValues.Add(new KeyValuePair<string, string> (en.ToString(), description));
                         // The selection is reset on every pass, so the first member ends up
                         // selected; an enum with no members leaves the selection unchanged.
                         this.SelectedValue = this.DefaultValues[0];
                    }
                    this.Comparisons.Clear();
                    this.Comparisons.Add(LogicComparisons.Equal);
                    this.Comparisons.Add(LogicComparisons.NotEqual);
                    this.ComparisonOperator = this.Comparisons[0];
                    
                }
                else
                {
                    this.TextVisible = true;
                    this.DropDownVisible = false;
                    // A new list of all comparisons replaces any Equal/NotEqual list left by an
                    // earlier bool or enum field, and the setter raises the change notification.
                    // SelectedValue is left as it was, but the text box path ignores it.
                    this.Comparisons = Enum.GetValues(typeof(LogicComparisons)).Cast<LogicComparisons>().ToList();
                }
                return;
                
            }
        }

        /// <summary>
        /// First tries Type.GetType, which finds full names in the calling assembly or mscorlib and
        /// any assembly-qualified name. Otherwise it searches each loaded assembly in the order
        /// GetAssemblies returns them and takes the first match. For example, "System.Boolean"
        /// resolves to bool, but "bool" resolves to nothing, so such a field is treated as text. A
        /// type in an assembly not yet loaded is not found.
        /// </summary>
        public static Type GetType(string typeName)
        {
            // try to get it without parsing
            var type = Type.GetType(typeName);

            //if not found then iterate through all assemblies loaded in the current domain.
            if (type == null)
            {

                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = asm.GetType(typeName);
                    if (type != null)
                    {
                        break;
                    }
                }
            }

            return type;
        }

        private List<LogicComparisons> _Comparisons;
        public List<LogicComparisons> Comparisons
        {
            get
            {
                return _Comparisons;
            }
            set
            {
                _Comparisons = value;
                OnPropertyChanged("Comparisons");
            }
        }
        

        private KeyValuePair<string, string> _SelectedValue;
        public KeyValuePair<string, string> SelectedValue
        {
            get
            {
                return _SelectedValue;
            }
            set
            {
                _SelectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
        }

        private ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get
            {
                return _DefaultValues;
            }
            set
            {
                _DefaultValues = value;
                OnPropertyChanged("DefaultValues");
            }
        }

        private bool _TextVisible;

        public bool TextVisible
        {
            get
            {
                return _TextVisible;
            }
            set
            {
                _TextVisible = value;
                OnPropertyChanged("TextVisible");
            }
        }

        private bool _DropDownVisible;

        public bool DropDownVisible
        {
            get
            {
                return _DropDownVisible;
            }
            set
            {
                _DropDownVisible = value;
                OnPropertyChanged("DropDownVisible");
            }
        }

        private string _UniqueID;
        public string UniqueID
        {
            get
            {
                return _UniqueID;
            }
            set
            {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
            }
        }

        private ManipulateData _Manipulations;
        public ManipulateData Manipulations
        {
            get
            {
                return _Manipulations;
            }
            set
            {
                _Manipulations = value;
                OnPropertyChanged("Manipulations");
            }
        }

        private JoinOperation _JoinCondition;
        public JoinOperation JoinCondition
        {
            get
            {
                return _JoinCondition;
            }
            set
            {
                _JoinCondition = value;
                OnPropertyChanged("JoinCondition");
            }
        }

        private LogicComparisons _ComparisonOperator;
        public LogicComparisons ComparisonOperator
        {
            get
            {
                return _ComparisonOperator;
            }
            set
            {
                _ComparisonOperator = value;
                OnPropertyChanged("ComparisonOperator");
            }
        }

        private string _ComparisonValue;
        
        public string ComparisonValue
        {
            // While the drop-down is shown, the selected key takes precedence over the stored
            // text. An unset SelectedValue has a null key, so the stored text is returned instead.
            get
            {
                if (this.DropDownVisible == true)
                {
                    if (this.SelectedValue.Key != null)
                    {
                        return this.SelectedValue.Key;
                    }
                }
                return _ComparisonValue;
            }
            set
            {
                // When the value equals a drop-down key, the selection follows it; for example,
                // "false" on a bool field selects ("false", "No"). The raw text is stored either
                // way, so it is still there if the field later becomes a text field.
                if (this.DropDownVisible == true && _DefaultValues != null && _DefaultValues.Count (k=> k.Key == value ) > 0)
                {
                    this.SelectedValue = _DefaultValues.First(k => k.Key == value);
                  
                }
               _ComparisonValue = value;
                OnPropertyChanged("ComparisonValue");
            }
        }

        private bool _LastOne;

        public bool LastOne
        {
            get
            {
                return _LastOne;
            }
            set
            {
                _LastOne = value;
                OnPropertyChanged("LastOne");
            }
        }


        public LogicItem Clone()
        {
            var ret = new LogicItem();
            
            // A copy never starts as the last row, whatever the source is.
            ret.LastOne = false;
            ret.ComparisonValue = this.ComparisonValue;
            // Parsing the enum's own name gives back the same value.
            ret.ComparisonOperator = (LogicComparisons)Enum.Parse(typeof(LogicComparisons), this.ComparisonOperator.ToString());
            ret.JoinCondition = (JoinOperation)Enum.Parse(typeof(JoinOperation), this.JoinCondition.ToString());


            ret.Manipulations = this.Manipulations.Clone();

            ret.Manipulations = new ManipulateData();
            StringBuilder sb = new StringBuilder();
           
            if (this.Manipulations != null)
            {
                // The manipulations are copied by writing them to XML text and reading them back,
                // so only what XmlSerializer carries (public read/write members) survives in the
                // copy.
                XmlSerializer xmlStudentSerializer = new XmlSerializer(typeof(ManipulateData));
                using (StringWriter textWriter = new StringWriter(sb))
                {
                    xmlStudentSerializer.Serialize(textWriter, _Manipulations);
                }

                using (StringReader textReader = new StringReader(sb.ToString()))
                {
                    ret.Manipulations = (ManipulateData)xmlStudentSerializer.Deserialize(textReader);
                }
            }

            var field = new IntegrationWizardField();
            field.Description = this.Field.Description;
            field.FieldName = this.Field.FieldName;
            // The field is filled in before it is assigned, so the setter sees the copied data
            // type. DefaultValues is then copied next.
            field.FieldDataType = this.Field.FieldDataType;
            ret.Field = field;
            // Set again after Field, because assigning a bool or enum field resets
            // ComparisonOperator to Equal.
            ret.ComparisonOperator = this.ComparisonOperator;

            if (this.DefaultValues != null)
            {
                // The copy gets its own collection of copied pairs in place of the one its Field
                // setter filled, so the two rows share no collection.
                ret.DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                foreach (var kv in this.DefaultValues)
                {
                    ret.DefaultValues.Add(new KeyValuePair<string, string>(kv.Key, kv.Value));
                }
            }
            // The selection is matched by key in the copy's list. If no key matches, the copy
            // keeps the pair its Field setter chose.
            if (this.DropDownVisible == true)
            {
                foreach (var kv in ret.DefaultValues)
                {
                    if (kv.Key == this.SelectedValue.Key)
                    {
                        ret.SelectedValue = kv;
                    }
                }
            }

            return ret;
            
        }


    }
}
