/*
 * Shows the contents of a string-keyed dictionary, or a single key/value pair, as rows of
 * DicValues and lets the user drill into any row. ViewObjectCommand passes the chosen row to
 * DisplayData, which branches on the runtime type of the row's Object. Scalars, strings and string
 * dictionaries become tables published through DisplayDataTableEvent, and other objects are
 * flattened by ObjectToDataTable. Collections and nested values open another
 * DisplayDictionaryPopupViewModel resolved from the container. Errors anywhere along that path are
 * caught once in ViewObjectCommand and shown as a message.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Unity;
    using Microsoft.Practices.Prism.Events;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.DataHelper;
    using PriraVik.Desktop.Integration.GUI.Views;

    /// <summary>
    /// One grid row: the key, a display text, the underlying object used for drill-down, and a
    /// short type label.
    /// </summary>
    public class DicValues
    {
        public string Key { get; set; }
        public string SimpleValue { get; set; }
        public object Object { get; set; }
        public string Type { get; set; }

        public DicValues()
        {
            this.Key = "";
            this.SimpleValue = "";
            this.Object = null;
            this.Type = "";
        }
        /// <summary>
        /// Fields are reset to empty strings and null first, then filled from the pair.
        /// </summary>
        public DicValues(KeyValuePair<string, object> o)
        {
            this.Key = "";
            this.SimpleValue = "";
            this.Object = null;
            this.Type = "";

            this.Key = o.Key;

            // A null value gets fixed "Null" and "NULL" texts and a string Object, so DisplayData
            // later treats the row as a plain string.
            if (o.Value == null)
            {
                this.SimpleValue = "Null";
                this.Object = "NULL";
                this.Type = "NULL Object";
            }
            else
            {
                // Non-null entries store the whole pair, not just its value, as Object;
                // SimpleValue is the pair's ToString text, such as "[items,
                // System.Collections.Generic.List`1[System.Object]]", and Type is the generic name
                // "KeyValuePair`2".
                this.SimpleValue = o.ToString();
                this.Object = o;
                this.Type = o.GetType().Name;
            }

            // Shortens type names for display: "KeyValuePair`2" becomes "KeyValuePair", and the
            // list example above becomes "[items, List<Object>]".
            this.Type = this.Type.Replace("System.", "");
            this.Type = this.Type.Replace("KeyValuePair`2", "KeyValuePair");
            this.SimpleValue = SimpleValue.Replace("System.Collections.Generic.List`1[System.Object]", "List<Object>");
            this.SimpleValue = SimpleValue.Replace("System.Collections.Generic.Dictionary`2[System.String,System.String]]", "Dictionary<string, string>");

        }
    }

    public class DisplayDictionaryPopupViewModel : PopupViewModelBase, IDisplayDictionaryPopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
       
        public DisplayDictionaryPopupViewModel(IDisplayDictionaryPopupView view, IEventAggregator eventaggregator
            , IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) 
            : base(view, container, "Display Dictionary", "Link User Interface", "DisplayDictionary", PopupWindowState.Close)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        public void Dispose()
        {
         
        }

        /// <summary>
        /// Item to display in grid
        /// </summary>
        public void SetValues(KeyValuePair<string, object> item)
        {
            // Produces exactly two rows, "Key" and "Value", both labelled String whatever the
            // value's real type; a null value is shown as "NULL".
            List<DicValues> items = new List<DicValues>();

            DicValues key = new DicValues();
            key.Key = "Key";
            key.Type = "String";
            key.Object = item.Key;
            key.SimpleValue = item.Key;
            items.Add(key);

            DicValues val = new DicValues();
            val.Key = "Value";
            val.Type = "String";
           val.Object = item.Value;
            if (item.Value == null)
            {
                val.Object = "NULL";
                val.SimpleValue = "NULL";
            }
            else
            {
                val.Object = item.Value;
                val.SimpleValue = item.Value.ToString();
            }
            
            items.Add(val);

            this.Values = items;
        }
        /// <summary>
        /// Displays a string, key value dictionary
        /// </summary>
        public void SetValues(Dictionary<string, object> os)
        {
            List<DicValues> items = new List<DicValues>();

            // A null dictionary gives an empty grid rather than an error; each entry becomes a row
            // through the pair constructor.
            if (os != null)
            {
                foreach (KeyValuePair<string, object> item in os)
                {
                    DicValues d = new DicValues(item);
                    items.Add(d);
                }
            }
            
            this.Values = items;
        }

        #region Values
        private List<DicValues> _Values;
        public List<DicValues> Values
        {
            get
            {
                return this._Values;
            }
            set
            {
                // The list is replaced as a whole and then announced, since a plain List raises no
                // change events of its own.
                this._Values = value;
                this.OnPropertyChanged("Values");
            }
        }
        #endregion Values

        /// <summary>
        /// The branches are tried in order: null, string dictionary, key/value pair (the kind of
        /// Object rows from the dictionary constructor carry), any non-string object, then string.
        /// </summary>
        private void DisplayData(DicValues d)
        {
            DataTable table = GetTable();

            if (d.Object == null)
            {
                table.Rows.Add(new object[] { d.Key, "", d.Key });
                this.DisplayTable(table);
            }
            else if (d.Object is Dictionary<string, string>)
            {
                Dictionary<string, string> item = (Dictionary<string, string>)d.Object;
                foreach (KeyValuePair<string, string> i in item)
                {
                    table.Rows.Add(new object[] { i.Key, i.Value, i.Key });
                }
                this.DisplayTable(table);
            }
            else if (d.Object is KeyValuePair<string, object>)
            {
                KeyValuePair<string, object> i = (KeyValuePair<string, object>)d.Object;

                // The lower-cased runtime type name of the pair's value is compared against a
                // fixed list of simple names; a match is shown as a single row with its ToString
                // text.
                string t = i.Value.GetType().Name.ToLower();

                if (t == "string" || t == "double" || t == "int" || t == "decimal" || t == "boolean")
                {
                    table.Rows.Add(new object[] { d.Key, i.Value.ToString(), d.Key });
                    this.DisplayTable(table);
                }
                else if (i.Value as IEnumerable != null)
                {
                    // Elements are keyed by position as "0", "1" and so on; a single element is
                    // flattened directly, otherwise the keyed elements open a nested popup.
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    int count = 0;

                    foreach (var q in i.Value as IEnumerable)
                    {
                        items.Add(count.ToString(), q);
                        count++;
                    }

                    if (items.Count == 1)
                        this.DisplayObject(d.Key, items["0"]);
                    else
                    {
                        DisplayDictionaryPopupViewModel view = this._Container.Resolve<DisplayDictionaryPopupViewModel>();
                        view.SetValues(items);
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                        // The caption is set on the same instance after it has been published.
                        view.Caption = "Displaying " + d.Key;
                    }
                }
                else
                {
                    // Any other value opens a nested popup that shows it as a Key row and a Value
                    // row.
                    DisplayDictionaryPopupViewModel view = this._Container.Resolve<DisplayDictionaryPopupViewModel>();
                    view.SetValues(i);
                    this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                    view.Caption = "Displaying: " + d.Key;
                }
            }
            else if (d.Object != null && d.Object.GetType().Name != "String")
            {
                // Objects that are not null, not string dictionaries, not pairs and not strings
                // are flattened field by field.
                this.DisplayObject(d.Key, d.Object);
            }
            else if (d.Object is string)
            {
                // A string gets a table titled with the key plus " Values", not the shared "Value"
                // title used by DisplayTable.
                DataTable t = new DataTable();
                t.Columns.Add("Description");
                t.Columns.Add("Value");
                t.Columns.Add("Path");
                t.Rows.Add(new object[] { d.Key, d.Object.ToString(), d.Key });

                DisplayDataTablePayload payload = new DisplayDataTablePayload();
                payload.Table = t;
                payload.TableName = d.Key + " Values";
                this._EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(payload);
            }
            else
            {
                IEnumerable setEnumerable = d.Object as IEnumerable;
                if (setEnumerable != null)
                {
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    int count = 0;

                    foreach (var q in setEnumerable)
                    {
                        items.Add(count.ToString(), q);
                        count++;
                    }

                    if (items.Count > 0)
                        this.DisplayObject(d.Key, items["0"]);
                    else
                    {
                        DisplayDictionaryPopupViewModel view = this._Container.Resolve<DisplayDictionaryPopupViewModel>();
                        view.SetValues(items);
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                        view.Caption = "Displaying " + d.Key;
                    }
                }
                else
                {
                    this.DisplayObject(d.Key, d.Object);
                }
            }
        }

        /// <summary>
        /// Every table built through GetTable is published under the fixed name "Value".
        /// </summary>
        private void DisplayTable(DataTable table)
        {
            DisplayDataTablePayload payload = new DisplayDataTablePayload();
            payload.Table = table;
            payload.TableName = "Value";
            this._EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(payload);
        }

        private DataTable GetTable()
        {
            // The collection initializer calls Columns.Add for each name, giving the same three
            // columns DisplayObject builds by hand.
            return new DataTable() { Columns = { "Description", "Value", "Path" } };
        }

        #region ViewObjectCommand
        private RelayCommand _ViewObjectCommand;
        public ICommand ViewObjectCommand
        {
            get
            {
                if (this._ViewObjectCommand == null)
                    this._ViewObjectCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // Only DicValues rows are handled; any other parameter is ignored
                            // without a message.
                            if (param != null && param is DicValues)
                            {
                                DicValues d = (DicValues)param;
                                this.DisplayData(d);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception raised while drilling down, including in nested popups
                            // and the flattening code, ends here and is shown with its message
                            // under "Object Error".
                            Message m = new Message();
                            m.Title = "Object Error";
                            m.MessageContents = "Can not display object at this time: " + ex.Message;
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    }, (param) => { return true; });
                return this._ViewObjectCommand;
            }
        }
        #endregion ViewObjectCommand

        /// <summary>
        /// Flattens the item through ObjectToDataTable.GetValues into description, value and path
        /// entries, one table row each, and publishes the table for the host to show.
        /// </summary>
        private void DisplayObject(string title, object item)
        {
            // Create valid object
            object o = item;
            // Create list for object picker
            List<ObjectToDataTable.ObjectValue> li = new List<ObjectToDataTable.ObjectValue>();
            // Execute object picker
            ObjectToDataTable.GetValues(ref o, "", ref li, "", "");
            // Create data table for return
            DataTable table = new DataTable();
            table.Columns.Add("Description");
            table.Columns.Add("Value");
            table.Columns.Add("Path");
            // Populate the data table
            foreach (ObjectToDataTable.ObjectValue ov in li)
            {
                table.Rows.Add(new object[] { ov.Description, ov.Value, ov.Path });
            }
            // Create a payload
            DisplayDataTablePayload payload = new DisplayDataTablePayload();
            // Populate the payload
            payload.Table = table;
            // The title is the row key plus " Values", for example "Customer Values" for a key
            // "Customer".
            payload.TableName = title + " Values";
            // Publish to parent
            this._EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(payload);
        }
    }
}
