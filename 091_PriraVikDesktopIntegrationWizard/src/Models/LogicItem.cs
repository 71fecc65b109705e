/*
 * Models one condition row of a logic rule: a field, a comparison operator, a comparison value,
 * optional data manipulations and a join to the next row. Assigning Field switches the row, by the
 * field's data type name, between free text with every comparison and a drop-down of default
 * values limited to Equal and NotEqual. QuickSearchText and Fields drive a sorted, filtered
 * DisplayedFields list. Clone builds an independent copy, reruns the Field setter, then restores
 * the operator and selection that the setter overwrote.
 */
using PriraVik.DataHelper.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;


namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
   public class LogicItem : BaseModel
    {

        private string _QuickEntryText;
        private Field _Field;
        /// <summary>
        /// The value must not be null, because its FieldDataType is read right after the change is
        /// announced. DefaultValues must already exist, since it is cleared before the type is
        /// examined.
        /// </summary>
        public Field Field
        {
            get { return _Field; }
            set
            {
                _Field = value;
                OnPropertyChanged("Field");
                DefaultValues.Clear();
                // The type is resolved by name through GetType below, and an unknown name is
                // treated as string.
                Type t = GetType(Field.FieldDataType);
                if (t == null)
                {
                    t = typeof(String);
                }
                if (t == typeof(bool))
                {
                    TextVisible = false;
                    DropDownVisible = true;
                    DefaultValues.Add(new KeyValuePair<string, string>("true", "Yes"));
                    DefaultValues.Add(new KeyValuePair<string, string>("false", "No"));
                    this.SelectedValue = DefaultValues[0];
                    // Boolean rows offer only Equal and NotEqual, with Equal selected; the
                    // existing list is changed in place.
                    Comparisons.Clear();
                    Comparisons.Add(LogicComparisons.Equal);
                    Comparisons.Add(LogicComparisons.NotEqual);
                    this.ComparisonOperator = Comparisons[0];
                }
                else if (t.IsEnum)
                {
                    TextVisible = false;
                    DropDownVisible = true;
                    // Each member gives a pair of its name and its DescriptionAttribute text,
                    // falling back to the name when that text is null or blank. For a member
                    // Active described as "Is active", the pair is ("Active", "Is active"). The
                    // first pair ends up selected.
                    foreach (var k in Enum.GetValues(t))
                    {
                        string strDesc = k.ToString();
                        System.Reflection.FieldInfo fi = t.GetField(k.ToString());
                        foreach (var att in fi.GetCustomAttributes(false))
                        {
                            if (att is DescriptionAttribute)
                            {
                                strDesc = (att as DescriptionAttribute).Description;
                            }
                        }
                        if (strDesc == null || strDesc.Trim() == "")
                            strDesc = k.ToString();
                        DefaultValues.Add(new KeyValuePair<string, string>(k.ToString(), strDesc));
                        this.SelectedValue = DefaultValues[0];
                    }
                    Comparisons.Clear();
                    Comparisons.Add(LogicComparisons.Equal);
                    Comparisons.Add(LogicComparisons.NotEqual);
                    this.ComparisonOperator = Comparisons[0];
                }
                else
                {
                    // Text fields get every comparison back. SelectedValue is left as it was and
                    // is ignored while the drop-down is hidden.
                    TextVisible = true;
                    DropDownVisible = false;
                    Comparisons = Enum.GetValues(typeof(PriraVik.DataHelper.Translation.LogicComparisons)).Cast<PriraVik.DataHelper.Translation.LogicComparisons>().ToList();
                }
            }
        }
        /// <summary>
        /// Looks the name up with Type.GetType, then in each assembly loaded in the current
        /// AppDomain, and returns the first hit or null. Assemblies not yet loaded are not
        /// searched.
        /// </summary>
        public static System.Type GetType(string typeName)
        {
            var type = System.Type.GetType(typeName);
            if (type != null)
                return type;
            foreach (var a in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                type = a.GetType(typeName);
                if (type != null)
                    return type;
            }
            return null;
        }

        /// <summary>
        /// Holds the operators offered for the current field; the Field setter replaces this list
        /// or edits it in place.
        /// </summary>
        private List<PriraVik.DataHelper.Translation.LogicComparisons> _Comparisons;
        public List<PriraVik.DataHelper.Translation.LogicComparisons> Comparisons
        {
            get { return _Comparisons; }
            set 
            { 
                _Comparisons = value;
                OnPropertyChanged("Comparisons");
            }
        }
        private KeyValuePair<string, string> _SelectedValue;
        public KeyValuePair<string, string> SelectedValue
        {
            get { return _SelectedValue; }
            set
            {
                _SelectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        public System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get { return _DefaultValues; }
            set
            {
                _DefaultValues = value;
                OnPropertyChanged("DefaultValues");
            }
        }
        private bool _TextVisible;
        public bool TextVisible
        {
            get { return _TextVisible; }
            set
            {
                _TextVisible = value;
                OnPropertyChanged("TextVisible");
            }
        }
        private bool _DropDownVisible;
        public bool DropDownVisible
        {
            get { return _DropDownVisible; }
            set
            {
                _DropDownVisible = value;
                OnPropertyChanged("DropDownVisible");
            }
        }
        private string _UniqueID;
        public string UniqueID
        {
            get { return _UniqueID; }
            set
            {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
            }
        }
        private PriraVik.DataHelper.Translation.ManipulateData _Manipulations;
        public PriraVik.DataHelper.Translation.ManipulateData Manipulations
        {
            get { return _Manipulations; }
            set
            {
                _Manipulations = value;
                OnPropertyChanged("Manipulations");
            }
        }
        private PriraVik.DataHelper.Translation.JoinOperation _JoinCondition;
        public PriraVik.DataHelper.Translation.JoinOperation JoinCondition
        {
            get { return _JoinCondition; }
            set
            {
                _JoinCondition = value;
                OnPropertyChanged("JoinCondition");
            }
        }
        private PriraVik.DataHelper.Translation.LogicComparisons _ComparisonOperator;
        public PriraVik.DataHelper.Translation.LogicComparisons ComparisonOperator
        {
            get { return _ComparisonOperator; }
            set
            {
                _ComparisonOperator = value;
                OnPropertyChanged("ComparisonOperator");
            }
        }
        private string _ComparisonValue;
        public string ComparisonValue
        {
            get
            {
                // In drop-down mode the selected key wins over the stored text: for a boolean row
                // with ("false", "No") selected, this returns "false". A default SelectedValue has
                // a null key, so the stored text is returned instead.
                if (DropDownVisible && SelectedValue.Key != null)
                {
                    return SelectedValue.Key;
                }
                return _ComparisonValue;
            }
            set
            {
                // In drop-down mode, a value equal to one of the keys also selects that pair, and
                // an unknown value leaves the selection alone. The text is stored in every case,
                // so it reappears if the row returns to text mode.
                if (DropDownVisible)
                {
                    if (_DefaultValues != null && _DefaultValues.Count((k) => k.Key == value) > 0)
                    {
                        SelectedValue = _DefaultValues.First((k) => k.Key == value);
                    }
                }
                _ComparisonValue = value;
                OnPropertyChanged("ComparisonValue");
            }
        }
        /// <summary>
        /// Clone sets this flag to false rather than copying it.
        /// </summary>
        private bool _LastOne;
        public bool LastOne
        {
            get { return _LastOne; }
            set
            {
                _LastOne = value;
                OnPropertyChanged("LastOne");
            }
        }

        

        bool _IsSelected = false;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; OnPropertyChanged("IsSelected"); }
        }
        private string _QuickSearchText;

        /// <summary>
        /// A filtered, sorted view of Fields, rebuilt by UpdateImportFields; assigning it does not
        /// change Fields.
        /// </summary>
        private List<Field> displayedFields;
        public List<Field> DisplayedFields
        {
            get { return displayedFields; }
            set
            {
                displayedFields = value;
                OnPropertyChanged("DisplayedFields");
            }
        }
        public string QuickSearchText
        {
            get { return _QuickSearchText; }
            set
            {
                _QuickSearchText = value;
                OnPropertyChanged("QuickSearchText");
                UpdateImportFields();
            }
        }
        private List<Field> _Fields;
        public List<Field> Fields
        {
            get { return _Fields; }
            set
            {
                _Fields = value;
                OnPropertyChanged("Fields");
                // Replacing the list refilters at once, so DisplayedFields follows Fields.
                UpdateImportFields();
            }
        }
        /// <summary>
        /// Setting the null properties here goes through their setters, which call this method
        /// again; the inner call does the work and the outer one repeats it on the same data.
        /// Fields are sorted by Description, then kept when every space-separated term appears in
        /// the lowercased description, and a blank search keeps all of them. Example: "cust no"
        /// keeps "Customer No" and drops "Customer Name". The current Field is not changed.
        /// </summary>
        private void UpdateImportFields()
        {
            if (Fields == null)
                Fields = new List<Field>();
            if (QuickSearchText == null)
                QuickSearchText = "";
            if (DisplayedFields == null)
                DisplayedFields = new List<Field>();

            string[] searchTerms = QuickSearchText.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            List<Field> temp = Fields.OrderBy((k) => k.Description).ToList();

            List<Field> temp2 = new List<Field>();
             
              foreach (Field fld in temp)
              {
                  if (QuickSearchText.Trim() == "" || searchTerms.Length == 0)
                      temp2.Add(fld);
                  else
                  {
                      if (searchTerms.All((s) => fld.Description.ToLower().Contains(s)))
                      {
                          temp2.Add(fld);
                      }
                  }
              }

              DisplayedFields = temp2;
              
        }
        /// <summary>
        /// Builds the copy through the constructor, so it gets its own UniqueID, IsSelected false
        /// and empty Fields.
        /// </summary>
        public LogicItem Clone()
        {
            LogicItem retVal = new LogicItem();

            retVal.LastOne = false;


            // This is copied while the copy is still in text mode, so the value lands in the
            // stored text even if the field later makes it a drop-down row.
            retVal.ComparisonValue = this.ComparisonValue;
            // The operator and join are rebuilt from their names, which gives the same enum
            // values.
            retVal.ComparisonOperator = (PriraVik.DataHelper.Translation.LogicComparisons)Enum.Parse(typeof(PriraVik.DataHelper.Translation.LogicComparisons), this.ComparisonOperator.ToString());
            retVal.JoinCondition = (PriraVik.DataHelper.Translation.JoinOperation)Enum.Parse(typeof(PriraVik.DataHelper.Translation.JoinOperation), this.JoinCondition.ToString());

            retVal.Manipulations = this.Manipulations.Clone();
            retVal.Manipulations = new PriraVik.DataHelper.Translation.ManipulateData();
            StringBuilder sb = new StringBuilder();
            // The manipulations are copied by an XmlSerializer round trip, so the copy shares no
            // objects with this item. Only the public read/write members that XmlSerializer
            // handles carry over.
            if (this.Manipulations != null)
            {
                XmlSerializer xs = new XmlSerializer(typeof(PriraVik.DataHelper.Translation.ManipulateData));
                using (StringWriter sw = new StringWriter(sb))
                {
                    xs.Serialize(sw, _Manipulations);
                }
                using (StringReader s = new StringReader(sb.ToString()))
                {
                    retVal.Manipulations = (PriraVik.DataHelper.Translation.ManipulateData)xs.Deserialize(s);
                }
            }
            // Assigning Field runs its setter, which rebuilds the editor mode and defaults from
            // the data type, so the field is filled in first. FieldType is not copied, so the
            // clone keeps "textbox".
            var field = new Field();
            field.Description = this.Field.Description;
            field.FieldName = this.Field.FieldName;
            field.FieldDataType = this.Field.FieldDataType;
            retVal.Field = field;
            // This is reassigned because the Field setter above resets the operator to Equal for
            // boolean and enum fields.
            retVal.ComparisonOperator = this.ComparisonOperator;

            // The default values are copied pair by pair into a new collection, replacing the ones
            // the setter built.
            if (this.DefaultValues != null)
            {
                retVal.DefaultValues = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>>();
                foreach (var item in this.DefaultValues)
                {
                    retVal.DefaultValues.Add(new KeyValuePair<string, string>(item.Key, item.Value));
                }
            }
            // The selection is matched by key against the copied pairs. If no key matches, the
            // copy keeps the first pair chosen by the setter.
            if (this.DropDownVisible)
            {
                foreach (var item in retVal.DefaultValues)
                {
                    if (item.Key == this.SelectedValue.Key)
                        retVal.SelectedValue = item;
                }
            }
            return retVal;

        }
        
        /// <summary>
        /// Order matters: Fields and QuickSearchText come early because the Fields setter filters
        /// at once, and DefaultValues must exist before Field, whose setter clears it. The default
        /// Field is System.String, so a new row starts in text mode with every comparison, Equal
        /// selected and an empty comparison value.
        /// </summary>
        public LogicItem()
        {
            DisplayedFields = new List<Field>();
            Fields = new List<Field>();
            QuickSearchText = "";
            DefaultValues = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>>();
            List<PriraVik.DataHelper.Translation.LogicComparisons> lstComp = new List<PriraVik.DataHelper.Translation.LogicComparisons>();
            foreach (var item in Enum.GetValues(typeof(PriraVik.DataHelper.Translation.LogicComparisons)))
            {
                lstComp.Add((PriraVik.DataHelper.Translation.LogicComparisons)item);
            }
            Comparisons = lstComp;
            this.Field = new Field();
            // Each instance, clones included, gets a fresh GUID string as its ID.
            UniqueID = Guid.NewGuid().ToString();
            JoinCondition = PriraVik.DataHelper.Translation.JoinOperation.None;
            ComparisonOperator = PriraVik.DataHelper.Translation.LogicComparisons.Equal;
            ComparisonValue = "";
            Manipulations = new PriraVik.DataHelper.Translation.ManipulateData();
            LastOne = false;
            IsSelected = false;
        }
    }
}
