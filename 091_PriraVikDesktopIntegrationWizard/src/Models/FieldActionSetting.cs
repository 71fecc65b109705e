/*
 * Backs an editor for choosing a field, the action to apply to it, and a value. Typing into
 * QuickSearch filters AllFields into Fields and selects the first match. Assigning Field rebuilds
 * the allowed actions, picks the first one, and switches between a text box and a drop-down of
 * default values based on the field's data type name. Each property setter raises PropertyChanged,
 * so bound views follow these cascades. AllFields must be filled before QuickSearch is set,
 * because filtering reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public class FieldActionSetting : System.ComponentModel.INotifyPropertyChanged
    {
        List<Field> _Fields;
        /// <summary>
        /// This is the unfiltered source list for QuickSearch; it is a plain field and raises no
        /// change notification.
        /// </summary>
        public List<Field> AllFields;
        private string _QuickSearch;
        public List<Field> Fields
        {
            get { return _Fields; }
            set 
            { 
                _Fields = value;
                OnPropertyChanged("Fields");
            }
        }
        public string QuickSearch
        {
            get { return _QuickSearch; }
            set 
            { 
                _QuickSearch = value;
                OnPropertyChanged("QuickSearch");
                UpdateImportFields();
            }
        }
        /// <summary>
        /// Rebuilds Fields from AllFields. A null search is replaced by an empty string, whose
        /// setter runs this method again, and the null pass then returns. Otherwise each
        /// space-separated term must occur in the lowercased Description; for example "cust no"
        /// keeps "Customer No" but drops "Customer Name". An empty search keeps every field in
        /// AllFields order.
        /// </summary>
        private void UpdateImportFields()
        {
            List<Field> temp = new List<Field>();
            if (QuickSearch == null)
            {
                QuickSearch = "";
                return;
            }
            else
            {
                string[] searchTerms = QuickSearch.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                foreach (Field fld in AllFields)
                {
                    if (QuickSearch != null && QuickSearch.Trim() != "" && searchTerms.Length>0)
                    {
                        if (searchTerms.All((s) => fld.Description.ToLower().Contains(s)))
                        {
                            temp.Add(fld);
                        }
                    }
                    else
                        temp.Add(fld);
                }
            }
            Fields = temp;
            
            // Selecting the first match runs the Field setter, which resets the actions, the
            // action and the default values. With no matches, the current Field stays.
            if(Fields.Count>0)
                Field = Fields[0];
        }
        private string _Value;
        public string Value
        {
            get { return _Value; }
            set 
            { 
                _Value = value;
                OnPropertyChanged("Value");
            }
        }
        /// <summary>
        /// Resolves a type name with Type.GetType first, then by asking each assembly loaded in the
        /// current AppDomain in turn. Returns null if none of them knows the name; assemblies not
        /// yet loaded are not searched.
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
        /// Order matters: AllFields and DefaultValues must exist before Field and QuickSearch are
        /// set, because their setters read and clear them. Assigning Field selects SetFocus, but
        /// the later Action assignment leaves a new instance at FieldAction.None. The final empty
        /// QuickSearch filters an empty AllFields without changing Field.
        /// </summary>
        public FieldActionSetting()
        {
            AllFields = new List<Field>();
            Value = "";
            DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
            Field = new Field();
            SelectedValue = new KeyValuePair<string, string>();
            Action = FieldAction.None;
            LoadActions();
            QuickSearch = "";
        }


        private Field _Field;
        public Field Field
        {
            get { return _Field; }
            set
            {
                _Field = value;
                OnPropertyChanged("Field");
                // A null field is announced, but the actions and editor mode keep their previous
                // state.
                if (value == null)
                    return;
                LoadActions();
                if (SetActions != null && SetActions.Count > 0)
                    Action = SetActions[0];
                // A data type name that no loaded assembly knows falls back to string, which gives
                // a text box.
                Type t = GetType(Field.FieldDataType);
                if (t == null)
                    t = typeof(String);
                DefaultValues.Clear();
                // Booleans get a Yes/No drop-down with the "true" entry selected.
                if (t == typeof(bool))
                {
                    TextVisible = false;
                    DropDownVisible = true;
                    DefaultValues.Add(new KeyValuePair<string, string>("true", "Yes"));
                    DefaultValues.Add(new KeyValuePair<string, string>("false", "No"));
                    this.SelectedValue = DefaultValues[0];
                }
                else if (t.IsEnum)
                {
                    TextVisible = false;
                    DropDownVisible = true;
                    // Each enum member becomes a pair of its name and the text of its
                    // DescriptionAttribute, or the name when that text is missing or blank.
                    // Example: a member Active described as "Is active" gives ("Active", "Is
                    // active"). The selection is set to the first entry on each pass.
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
                }
                else
                {
                    // Any other type uses free text, and DefaultValues stays empty after the clear
                    // above.
                    TextVisible = true;
                    DropDownVisible = false;
                }
            }
        }
        List<FieldAction> _SetActions;
        /// <summary>
        /// A button is recognised by "button" anywhere in FieldType, regardless of case, and can be
        /// pressed, enabled or disabled. Other fields can take focus, take a value, or be enabled
        /// or disabled. Example: FieldType "pushbutton" yields PressButton, EnableField and
        /// DisableField.
        /// </summary>
        private void LoadActions()
        {
            List<FieldAction> lst = new List<FieldAction>();
            if (Field == null)
            {
                lst.Add(FieldAction.SetFocus);
                lst.Add(FieldAction.SetValue);
                lst.Add(FieldAction.EnableField);
                lst.Add(FieldAction.DisableField);

            }
            else
            {
                if (Field.FieldType.ToLower().Contains("button"))
                {
                    lst.Add(FieldAction.PressButton);
                    lst.Add(FieldAction.EnableField);
                    lst.Add(FieldAction.DisableField);
                }
                else
                {
                    lst.Add(FieldAction.SetFocus);
                    lst.Add(FieldAction.SetValue);
                    lst.Add(FieldAction.EnableField);
                    lst.Add(FieldAction.DisableField);
                }
                this.SetActions = lst;
            }
        }
        public List<FieldAction> SetActions
        {
            get { return _SetActions; }
            set 
            { 
                _SetActions = value;
                OnPropertyChanged("SetActions");
            }
        }
        private FieldAction _Action;
        public FieldAction Action
        {
            get { return _Action; }
            set {
                _Action = value;
                OnPropertyChanged("Action");
                // SetValue mirrors whether the chosen action is FieldAction.SetValue, so it
                // changes whenever Action does.
                if (value == FieldAction.SetValue)
                    SetValue = true;
                else
                    SetValue = false;
            }
        }
        private bool _SetValue;
        public bool SetValue
        {
            get { return _SetValue; }
            set 
            { 
                _SetValue = value;
                OnPropertyChanged("SetValue");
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
        private ObservableCollection<KeyValuePair<string,string>> _DefaultValues;
        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get { return _DefaultValues; }
            set { 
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
            set { 
                _DropDownVisible = value;
                OnPropertyChanged("DropDownVisible");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
