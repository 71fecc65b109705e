using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PriraVik.Desktop.TranslationEditor.GUI.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
namespace PriraVik.Desktop.TranslationEditor.GUI
{
    namespace Models
    {
        public class BaseModel : System.ComponentModel.INotifyPropertyChanged
        {

            /// <summary>
            /// An event that is fired if a property is changed.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raised the PropertyChanged event.
            /// </summary>
            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new
                    System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        [Serializable]
        public class CastType : System.ComponentModel.INotifyPropertyChanged
        {
            private string _Name;
            private Type _DataType;
            private bool _Enum;

            public string Name
            {
                get { return _Name; }
                set 
                { 
                    _Name = value;
                    OnPropertyChanged("Name");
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
            public bool Enum
            {
                get { return _Enum; }
                set
                {
                    _Enum = value;
                }               
            }

            public CastType()
            {
                Name = "";
                DataType = typeof(string);
                Enum = false;
            }

            #region INotifyPropertyChanged Members


            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raised the PropertyChanged event.
            /// </summary>
            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new
                    System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }

        public class DateFormatType
        {
            public string FormatSpecified { get; set; }
            public string Description { get; set; }

            public DateFormatType()
            {
                FormatSpecified = "";
                Description = "";
            }

            public DateFormatType(string f, string d)
            {
                FormatSpecified = f.Trim();
                Description = d.Trim();
            }
        }
        public static class DateTypes
        {
            public static List<DateFormatType> GetTypes()
            {
                List<DateFormatType> types = new List<DateFormatType>();

                types.Add(new DateFormatType("d", "The day of the month, from 1 through 31."));
                types.Add(new DateFormatType("dd", "The day of the month, from 01 through 31."));
                types.Add(new DateFormatType("ddd", "The abbreviated name of the day of the week."));
                types.Add(new DateFormatType("dddd", "The full name of the day of the week."));
                types.Add(new DateFormatType("f", "The tenths of a second in a date and time value."));
                types.Add(new DateFormatType("ff", "The hundredths of a second in a date and time value."));
                types.Add(new DateFormatType("fff", "The milliseconds in a date and time value."));
                types.Add(new DateFormatType("F", "If non-zero, the tenths of a second in a date and time value."));
                types.Add(new DateFormatType("FF", "If non-zero, the hundredths of a second in a date and time value."));
                types.Add(new DateFormatType("FFF", "If non-zero, the milliseconds in a date and time value."));
                types.Add(new DateFormatType("h", "The hour, using a 12-hour clock from 1 to 12."));
                types.Add(new DateFormatType("hh", "The hour, using a 12-hour clock from 01 to 12."));
                types.Add(new DateFormatType("H", "The hour, using a 24-hour clock from 0 to 23."));
                types.Add(new DateFormatType("HH", "The hour, using a 24-hour clock from 00 to 23."));
                types.Add(new DateFormatType("m", "The minute, from 0 through 59."));
                types.Add(new DateFormatType("mm", "The minute, from 00 through 59."));
                types.Add(new DateFormatType("M", "The month, from 1 through 12."));
                types.Add(new DateFormatType("MM", "The month, from 01 through 12."));
                types.Add(new DateFormatType("MMM", "The abbreviated name of the month."));
                types.Add(new DateFormatType("MMMM", "The full name of the month."));
                types.Add(new DateFormatType("s", "The second, from 0 through 59."));
                types.Add(new DateFormatType("ss", "The second, from 00 through 59."));
                types.Add(new DateFormatType("y", "The year, from 0 to 99."));
                types.Add(new DateFormatType("yy", "The year, from 00 to 99."));
                types.Add(new DateFormatType("yyy", "The year, with a minimum of three digits."));
                types.Add(new DateFormatType("yyyy", "The year as a four-digit number."));
                types.Add(new DateFormatType(":", "The time separator."));
                types.Add(new DateFormatType("/", "The date separator."));

                return types;
            }
        }
        public class DATHelp : PriraVik.Client.Infrastructure.Services.IHelpFile
        {
            /// <summary>
            /// Module Name
            /// </summary>
            public string ModuleName
            {
                get
                {
                    return "Data Translation Wizard";
                }
            }

            /// <summary>
            /// Help File ID
            /// </summary>
            public string HelpFileID { get { return "A82E0E84-F42F-4268-A66E-CF1864C172B9"; } }
        }
        public class IntegrationMapping
        {
            public string ScriptID { get; set; }
            public string ScriptName { get; set; }
            public IntegrationMapping()
            {
                ScriptID = "";
                ScriptName = "";
            }
        }
        [Serializable]
        public class LogicItem : BaseModel
        {
            public List<ComparisionType> ComparisionTypes
            {
                get
                {
                    List<ComparisionType> output = new List<ComparisionType>();
                    output.Add(ComparisionType.Text);
                    output.Add(ComparisionType.Column);
                    return output;
                }
            }

            private ComparisionType _SelectedComparisionType;
            private PriraVik.DataHelper.ImportTemplate.Field _Field2;
            private PriraVik.DataHelper.ImportTemplate.Field _Field;
            private System.Collections.ObjectModel.ObservableCollection<PriraVik.DataHelper.Translation.LogicComparisons> _Comparisons;
            private List<PriraVik.DataHelper.ImportTemplate.Field> _Fields;
            private string _QuickSearchText;
            private string _QuickSearchText2;
            private List<PriraVik.DataHelper.ImportTemplate.Field> _DisplayedFields;
            private List<PriraVik.DataHelper.ImportTemplate.Field> _DisplayedFields2;
            private bool _IsSelected;
            private KeyValuePair<string, string> _SelectedValue;
            private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
            private bool _TextVisible;
            private bool _DropDownVisible;
            private string _UniqueID;
            private PriraVik.DataHelper.Translation.ManipulateData _Manipulations;
            private PriraVik.DataHelper.Translation.JoinOperation _JoinCondition;
            private PriraVik.DataHelper.Translation.LogicComparisons _ComparisonOperator;
            private string _ComparisonValue;
            private bool _LastOne;


            public PriraVik.DataHelper.ImportTemplate.Field Field2
            {
                get { return _Field2; }
                set 
                {
                    _Field2 = value;
                    OnPropertyChanged("Field2");
                }
            }
            /// <summary>
            /// Field to compare against
            /// </summary>
            public PriraVik.DataHelper.ImportTemplate.Field Field
            {
                get { return _Field; }
                set 
                {
                    _Field = value;
                    OnPropertyChanged("Field");

                    if (Comparisons == null)
                        Comparisons = new System.Collections.ObjectModel.ObservableCollection<PriraVik.DataHelper.Translation.LogicComparisons>();

                    List<Type> NumericTypes = new List<Type>();
                    NumericTypes.Add(typeof(double));
                    NumericTypes.Add(typeof(double?));
                    NumericTypes.Add(typeof(int));
                    NumericTypes.Add(typeof(int?));
                    NumericTypes.Add(typeof(Decimal));
                    NumericTypes.Add(typeof(Decimal?));
                    NumericTypes.Add(typeof(UInt16));
                    NumericTypes.Add(typeof(UInt16?));
                    NumericTypes.Add(typeof(UInt32));
                    NumericTypes.Add(typeof(UInt32?));
                    NumericTypes.Add(typeof(Int64));
                    NumericTypes.Add(typeof(Int64?));
                    NumericTypes.Add(typeof(Int16));
                    NumericTypes.Add(typeof(Int16?));
                    NumericTypes.Add(typeof(UInt64));
                    NumericTypes.Add(typeof(UInt64?));
                    NumericTypes.Add(typeof(float));
                    NumericTypes.Add(typeof(float?));
                    NumericTypes.Add(typeof(DateTime));
                    NumericTypes.Add(typeof(DateTime?));

                    DefaultValues.Clear();

                    if (Field == null)
                    {
                        TextVisible = true;
                        DropDownVisible = false;
                    }
                    else if (NumericTypes.Contains(Field.FieldType))
                    {
                        DropDownVisible = false;
                        TextVisible = true;
                        Comparisons.Clear();
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.Equals);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.NotEquals);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.GreaterThan);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.GreaterThanOrEquals);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.LessThan);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.LessThanOrEquals);
                        this.ComparisonOperator = this.Comparisons[0];
                    }
                    else if (Field.FieldType == typeof(string))
                    {
                        TextVisible = true;
                        DropDownVisible = false;
                        Comparisons.Clear();
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.Equals);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.NotEquals);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.Contains);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.InString);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.BeginWith);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.InBegin);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.EndWith);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.InEnd);
                        this.ComparisonOperator = this.Comparisons[0];
                    } 
                    else if(Field.FieldType == typeof(bool))
                    {
                        TextVisible = false;
                        DropDownVisible = true;
                        DefaultValues.Add(new KeyValuePair<string,string>("true","Yes"));
                        DefaultValues.Add(new KeyValuePair<string, string>("false", "No"));
                        SelectedValue = DefaultValues[0];
                        Comparisons.Clear();
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.Equals);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.NotEquals);
                        ComparisonOperator = Comparisons[0];
                    }
                    else if (Field.FieldType.IsEnum)
                    {
                        TextVisible = false;
                        DropDownVisible = true;
                        foreach (var val in Enum.GetValues(this.Field.FieldType))
                        {              
                            string EnumDescription = val.ToString();
                            System.Reflection.FieldInfo fi = Field.FieldType.GetField(val.ToString());
                            foreach (var attr in fi.GetCustomAttributes(false))
                            {
                                if (attr is System.ComponentModel.DescriptionAttribute)
                                {
                                    EnumDescription = ((System.ComponentModel.DescriptionAttribute)attr).Description;
                                }
                            }

                            if (EnumDescription == null || EnumDescription.Trim() == "")
                                EnumDescription = val.ToString();


                            DefaultValues.Add(new KeyValuePair<string, string>(val.ToString(), EnumDescription));
                            SelectedValue = DefaultValues[0];
                        }

                        Comparisons.Clear();
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.Equals);
                        Comparisons.Add(PriraVik.DataHelper.Translation.LogicComparisons.NotEquals);
                        ComparisonOperator = Comparisons[0];
                    }
                    else
                    {
                        TextVisible = true;
                        DropDownVisible = false;
                        Comparisons.Clear();

                        foreach (var val in Enum.GetValues(typeof(PriraVik.DataHelper.Translation.LogicComparisons)))
                        {
                            Comparisons.Add((PriraVik.DataHelper.Translation.LogicComparisons)val);
                        }
                        ComparisonOperator = PriraVik.DataHelper.Translation.LogicComparisons.Contains;
                    }
                }
            }
            /// <summary>
            /// Available comparison types
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<PriraVik.DataHelper.Translation.LogicComparisons> Comparisons
            {
                get { return _Comparisons; }
                set {
                    _Comparisons = value;
                    OnPropertyChanged("Comparisons");
                }
            }
            public List<PriraVik.DataHelper.ImportTemplate.Field> Fields
            {
                get { return _Fields; }
                set 
                { 
                    _Fields = value;
                    OnPropertyChanged("Fields");
                    UpdateImportFields(this.QuickSearchText, 0);
                    UpdateImportFields(this.QuickSearchText2, 2);
                }
            }

            /// <summary>
            /// Text to search the Available to display
            /// </summary>
            public string QuickSearchText
            {
                get{
                    return _QuickSearchText;
                }
                set{
                    _QuickSearchText = value;
                    OnPropertyChanged("QuickSearchText");
                    UpdateImportFields(this.QuickSearchText,0);
                }
            }

            /// <summary>
            /// Text to search the Available to display
            /// </summary>
            public string QuickSearchText2
            {
                get
                {
                    return _QuickSearchText2;
                }
                set
                {
                    _QuickSearchText2 = value;
                    OnPropertyChanged("QuickSearchText2");
                    UpdateImportFields(this.QuickSearchText2, 2);
                }
            }

            public List<PriraVik.DataHelper.ImportTemplate.Field> DisplayedFields
            {
                get { return _DisplayedFields; }
                set 
                { 
                    _DisplayedFields = value;
                    OnPropertyChanged("DisplayedFields");
                }
            }
            public  List<PriraVik.DataHelper.ImportTemplate.Field> DisplayedFields2
            {
                get { return _DisplayedFields2; }
                set 
                { 
                    _DisplayedFields2 = value;
                    OnPropertyChanged("DisplayedFields2");
                }
            }

            private void UpdateImportFields(string text,int i)
            {
                if (Fields == null)
                    Fields = new List<PriraVik.DataHelper.ImportTemplate.Field>();

                if (text == null)
                    text = "";

                if (DisplayedFields == null)
                    DisplayedFields = new List<PriraVik.DataHelper.ImportTemplate.Field>();


                if (DisplayedFields2 == null)
                    DisplayedFields2 = new List<PriraVik.DataHelper.ImportTemplate.Field>();

                string[] Filters = text.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                List<PriraVik.DataHelper.ImportTemplate.Field> Sorted = this.Fields.OrderBy(k => k.Description).ToList();

                List<PriraVik.DataHelper.ImportTemplate.Field> displayed =new List<PriraVik.DataHelper.ImportTemplate.Field>();
                foreach (PriraVik.DataHelper.ImportTemplate.Field fld in Sorted)
                {
                    if (text.Trim() == "" || Filters.Length == 0)
                        displayed.Add(fld);
                    else
                    {
                        if(Filters.All(s=>fld.Description.ToLower().Contains(s)))
                        {
                            displayed.Add(fld);
                        }                        
                    }
                }

                if(i ==2)
                    this.DisplayedFields2 = displayed;
                else
                    this.DisplayedFields = displayed;
            }

            public bool IsSelected
            {
                get { return _IsSelected; }
                set 
                { 
                    _IsSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }

            public KeyValuePair<string, string> SelectedValue
            {
                get { return _SelectedValue; }
                set 
                { 
                    _SelectedValue = value;
                    OnPropertyChanged("SelectedValue");
                }
            }

            public System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>> DefaultValues
            {
                get { return _DefaultValues; }
                set { 
                    _DefaultValues = value;
                    OnPropertyChanged("DefaultValues");
                }
            }

            public bool TextVisible
            {
                get { return _TextVisible; }
                set { 
                    _TextVisible = value;
                    OnPropertyChanged("TextVisible");
                }
            }

            public bool DropDownVisible
            {
                get { return _DropDownVisible; }
                set {
                    _DropDownVisible = value;
                    OnPropertyChanged("DropDownVisible");
                }
            }

            public string UniqueID
            {
                get { return _UniqueID; }
                set {
                    _UniqueID = value;
                    OnPropertyChanged("UniqueID");
                }
            }

            public PriraVik.DataHelper.Translation.ManipulateData Manipulations
            {
                get { return _Manipulations; }
                set { 
                    _Manipulations = value;
                    OnPropertyChanged("Manipulations");
                }
            }

            public PriraVik.DataHelper.Translation.JoinOperation JoinCondition
            {
                get { return _JoinCondition; }
                set {
                    _JoinCondition = value;
                    OnPropertyChanged("JoinCondition");
                }
            }

            public PriraVik.DataHelper.Translation.LogicComparisons ComparisonOperator
            {
                get { return _ComparisonOperator; }
                set { 
                    _ComparisonOperator = value;
                    OnPropertyChanged("ComparisonOperator");
                }
            }

            /// <summary>
            /// This is used to define a text box value if the field is not limted to certain values using the Default Values Drop Down
            /// </summary>
            public string ComparisonValue
            {
                get 
                {
                    if (DropDownVisible && this.SelectedValue.Key != null)
                    {
                        return this.SelectedValue.Key;
                    }
                    return _ComparisonValue; 
                }

                set 
                {
                    //set to drop down
                    if (DropDownVisible)
                    {
                        if (_DefaultValues != null && _DefaultValues.Count(k => k.Key == value) > 0)
                        {
                            SelectedValue = _DefaultValues.First(k => k.Key == value);
                        }
                    }                        

                    _ComparisonValue = value;
                    OnPropertyChanged("ComparisonValue");
                }
            }

            public bool LastOne
            {
                get { return _LastOne; }
                set { 
                    _LastOne = value;
                    OnPropertyChanged("LastOne");
                }
            }

            public ComparisionType SelectedComparisionType 
            {
                get { return _SelectedComparisionType; }
                set { 
                    _SelectedComparisionType = value;
                    OnPropertyChanged("SelectedComparisionType");
                    OnPropertyChanged("ColumnVisible");
                    OnPropertyChanged("TextBoxVisible");
                }
            }

            public  bool ColumnVisible
            {
                get
                {
                    return SelectedComparisionType == ComparisionType.Column;
                }
                set
                {
                    if (value)
                        SelectedComparisionType = ComparisionType.Column;
                    else
                        SelectedComparisionType = ComparisionType.Text;
                }
            }

            public bool TextBoxVisible
            {
                get
                {
                    return SelectedComparisionType == ComparisionType.Text;
                }
                set
                {
                    if (value)
                        SelectedComparisionType = ComparisionType.Text;
                    else
                        SelectedComparisionType = ComparisionType.Column;
                }
            }

            /// <summary>
            /// Creates a clone of this object
            /// </summary>
            public LogicItem Clone()
            {
                LogicItem LI = new LogicItem();
                LI.LastOne = false;

                LI.ComparisonValue = this.ComparisonValue;
                LI.ComparisonOperator = (PriraVik.DataHelper.Translation.LogicComparisons)Enum.Parse(typeof(PriraVik.DataHelper.Translation.LogicComparisons), this.ComparisonOperator.ToString());
                LI.JoinCondition = (PriraVik.DataHelper.Translation.JoinOperation)Enum.Parse(typeof(PriraVik.DataHelper.Translation.JoinOperation), this.JoinCondition.ToString());
                //clone manipulate
                LI.Manipulations = this.Manipulations.Clone();



                LI.Manipulations = new PriraVik.DataHelper.Translation.ManipulateData();
                StringBuilder sb = new StringBuilder();

                if (this.Manipulations != null)
                {
                    System.Xml.Serialization.XmlSerializer ser2 = new System.Xml.Serialization.XmlSerializer(typeof(PriraVik.DataHelper.Translation.ManipulateData));

                    using (var writer = new StringWriter(sb))
                    {
                        ser2.Serialize(writer, _Manipulations);
                    }

                    using (StringReader rdr = new StringReader(sb.ToString()))
                    {
                        LI.Manipulations = (PriraVik.DataHelper.Translation.ManipulateData)ser2.Deserialize(rdr);
                    }
                }

                PriraVik.DataHelper.ImportTemplate.Field fld = new PriraVik.DataHelper.ImportTemplate.Field();
                fld.Description = this.Field.Description;
                fld.EnumeratedValue = this.Field.EnumeratedValue;
                fld.FieldPath = this.Field.FieldPath;
                fld.FieldType = this.Field.FieldType;
                fld.KeyValuePairList = this.Field.KeyValuePairList;
                fld.Required = this.Field.Required;
                LI.Field = fld;
                LI.ComparisonOperator = this.ComparisonOperator;
                LI.ComparisonValue = this.ComparisonValue;

                if (this.Field2 != null)
                {
                    LI.Field2 = new PriraVik.DataHelper.ImportTemplate.Field();
                    LI.Field2.Description = this.Field2.Description;
                    LI.Field2.EnumeratedValue = this.Field2.EnumeratedValue;
                    LI.Field2.FieldPath = this.Field2.FieldPath;
                    LI.Field2.FieldType = this.Field2.FieldType;
                    LI.Field2.KeyValuePairList = this.Field2.KeyValuePairList;
                    LI.Field2.Required = this.Field2.Required;
                }

                return LI;
            }

            public LogicItem()
            {
                IsSelected = false;
                DefaultValues = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>>();

                Comparisons = new System.Collections.ObjectModel.ObservableCollection<PriraVik.DataHelper.Translation.LogicComparisons>();
                foreach (var val in Enum.GetValues(typeof(PriraVik.DataHelper.Translation.LogicComparisons)))
                {
                    Comparisons.Add((PriraVik.DataHelper.Translation.LogicComparisons)val);
                }

                Field = new PriraVik.DataHelper.ImportTemplate.Field();
                UniqueID = Guid.NewGuid().ToString();
                JoinCondition = PriraVik.DataHelper.Translation.JoinOperation.AND;
                ComparisonOperator = PriraVik.DataHelper.Translation.LogicComparisons.Equals;
                ComparisonValue = "";
                Manipulations = new PriraVik.DataHelper.Translation.ManipulateData();
                LastOne = false;

                Field2 = null;
                QuickSearchText = "";
                QuickSearchText2 = "";
                Fields = new List<PriraVik.DataHelper.ImportTemplate.Field>();
                DisplayedFields = new List<PriraVik.DataHelper.ImportTemplate.Field>();
            }
        }

        class LogicStatement
        {

        }

        public class MappedTranslation
        {
            public PriraVik.DataHelper.Translation.Manipulations type { get; set; }
            /// <summary>
            /// This can be any object from all the View Models
            /// </summary>
            public object ManipulationObject { get; set; }
            public string TranslationID { get; set; }
            public string Name { get; set; }

            public bool EditVisible
            {
                get
                {
                    switch(type)
                    {
                        case PriraVik.DataHelper.Translation.Manipulations.Condition:
                        case PriraVik.DataHelper.Translation.Manipulations.DateFormat:
                        case PriraVik.DataHelper.Translation.Manipulations.EnumConversion:
                        case PriraVik.DataHelper.Translation.Manipulations.Replace:                            
                        case PriraVik.DataHelper.Translation.Manipulations.Object:
                        case PriraVik.DataHelper.Translation.Manipulations.Substring:
                        case PriraVik.DataHelper.Translation.Manipulations.Formatted:
                        case PriraVik.DataHelper.Translation.Manipulations.RowValue:
                            return true;
                        default:
                            return false;
                    }
                }
            }

            public MappedTranslation()
            {
                type = PriraVik.DataHelper.Translation.Manipulations.None;
                ManipulationObject = null;
                TranslationID = Guid.NewGuid().ToString() + DateTime.Now.ToString("yyyyddMM_HHmmss_fffff");
            }
        }

        [Serializable]
        public class Mappings
        {
            public List<TranslateData> Data { get; set; }
            public string CastType { get; set; }
            public PriraVik.DataHelper.Translation.ManipulateData Translation { get; set; }
            public List<PriraVik.DataHelper.Translation.ConcatenationItem> Concatentations { get; set; }

            public Mappings()
            {
                Data = new List<TranslateData>();
                CastType = "System.String";
                Translation = new PriraVik.DataHelper.Translation.ManipulateData();
                Concatentations = new List<PriraVik.DataHelper.Translation.ConcatenationItem>();
            }

            public bool Translations { 
                get
                {
                    if (Concatentations != null && Concatentations.Count > 0)
                        return false;
                    else
                        return true;
                }
            }
        }

        public class ModuleName
        {
            public const string Name = "Translation Mapper GUI";
        }
        public class Security
        {
            /// <summary>
            /// Module GUID
            /// </summary>
            public const string GUID = "9c04dcc8-5e1e-4fb2-9d7b-a561dceefb9a";

            /// <summary>
            /// Menu Option
            /// </summary>
            public static PriraVik.Client.Infrastructure.Security.SecuredKeyDescription Menu
            {
                get
                {
                    PriraVik.Client.Infrastructure.Security.SecuredKeyDescription skey = new PriraVik.Client.Infrastructure.Security.SecuredKeyDescription();
                    skey.Key = "TemplateExample_51ca0eef-fc75-47ab-a792-02183c252e8b";
                    skey.Name = "TemplateExample";
                    return skey;
                }
            }
        }
        public class Test
        {
            public int? DatabaseID { get; set; }
            public DateTime? ModifyDate { get; set; }

            public string Name { get; set; }

            public Test()
            {
                DatabaseID = null;
                Name = "";
                ModifyDate = null;
            }
        }
        public class TextSearchReplace : BaseModel
        {
            private string _SearchText;
            private string _ReplaceText;
            private TextSearchType _SearchType;
            public PriraVik.DataHelper.Translation.TextCompare Value
            {
                get {
                    PriraVik.DataHelper.Translation.TextCompare tc = new PriraVik.DataHelper.Translation.TextCompare();
                    tc.ReplacementText = _ReplaceText;
                    tc.SearchText = _SearchText;

                    return tc; 
                }
                set { 
                    if(value != null)
                    {
                        SearchText = value.SearchText;
                        ReplaceText = value.ReplacementText;
                    }
                }
            }
            public TextSearchType SearchType 
            {
                get { return _SearchType; }
                set 
                { 
                    _SearchType = value;
                    OnPropertyChanged("SearchType");
                }
            }
            public string ReplaceText
            {
                get { return _ReplaceText; }
                set 
                { 
                    _ReplaceText = value;
                    OnPropertyChanged("ReplaceText");
                }
            }
            public string SearchText
            {
                get { return _SearchText; }
                set 
                { 
                    _SearchText = value;
                    OnPropertyChanged("SearchText");
                }
            }

            public TextSearchReplace()
            {
                SearchText = "";
                ReplaceText = "";
                SearchType = TextSearchType.None;
            }
        }
        [Serializable]
        public class TranslateData : System.ComponentModel.INotifyPropertyChanged
        {
            public const string NULL_VALUE = "NULL_VALUE";
            public const string EMPTY_VALUE = "EMTPY_VALUE";


            private string _InputValue;
            private string _OutputValue;

            private string _CastPassed;
            private bool? _Passed;

            public System.Windows.Media.Brush Brush
            {
                get
                {
                    if(!Passed.HasValue)
                    {
                        return System.Windows.Media.Brushes.Blue;
                    }
                    else if (Passed.Value)
                        return System.Windows.Media.Brushes.Green;
                    else
                        return System.Windows.Media.Brushes.Red;
                }
            }

            public string InputValue
            {
                get { return _InputValue; }
                set 
                { 
                    _InputValue = value;
                    OnPropertyChanged("InputValue");
                }
            }
            public string OutputValue
            {
                get { return _OutputValue; }
                set 
                { 
                    _OutputValue = value;
                    OnPropertyChanged("OutputValue");
                }
            }

            public string CastPassed
            {
                get { return _CastPassed; }
                set 
                { 
                    _CastPassed = value;
                    OnPropertyChanged("CastPassed");
                    OnPropertyChanged("Brush");
                }
            }
            public bool? Passed
            {
                get { return _Passed; }
                set 
                {
                    _Passed = value;

                    if (!value.HasValue)
                        CastPassed = "N/A";
                    else if (value.Value)
                        CastPassed = "Yes";
                    else
                        CastPassed = "No";
                }
            }

            public TranslateData()
            {
                InputValue = "";
                OutputValue = "";
                Passed = null;
            }

            #region INotifyPropertyChanged Members


            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raised the PropertyChanged event.
            /// </summary>
            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new
                    System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }
    }
    namespace Views
    {
        public class HighlightConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return false;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return false;
            }
        }
    }
}
namespace PriraVik.Desktop.TranslationEditor.GUI.Views {
    
    /// <summary>
    /// AdjustCasePopupView
    /// </summary>
    public partial class AdjustCasePopupView : System.Windows.Controls.UserControl, IAdjustCasePopupView, PriraVik.Client.Infrastructure.IView {
        
        public AdjustCasePopupView()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Display Index
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }

        /// <summary>
        /// View Model
        /// </summary>
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
