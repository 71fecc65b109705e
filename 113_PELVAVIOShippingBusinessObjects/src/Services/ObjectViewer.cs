using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Unity;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// Shows business objects as tables: one text column per public readable property of the
    /// object's type, one row per object. DisplayObject opens the table in a window; ExportObject
    /// saves the object as XML to a file the user picks.
    /// </summary>
    public class ObjectViewer : IObjectViewer
    {
        private IUnityContainer _Container;

        public ObjectViewer(IUnityContainer container)
        {
            _Container = container;
        }

        public DataTable GetTable(object o)
        {
            return GetTableFromList(new List<object>() { o });
        }

        /// <summary>
        /// The columns come from the first item's type; an item of another type fills the columns
        /// it shares by name. A property that throws when read shows as an empty value.
        /// </summary>
        public DataTable GetTableFromList(List<object> o)
        {
            DataTable table = new DataTable();
            if (o == null) return table;
            object first = o.FirstOrDefault(k => k != null);
            if (first == null) return table;

            table.TableName = first.GetType().Name;
            foreach (PropertyInfo p in ReadableProperties(first.GetType()))
            {
                if (!table.Columns.Contains(p.Name)) table.Columns.Add(p.Name, typeof(string));
            }

            foreach (object item in o.Where(k => k != null))
            {
                DataRow row = table.NewRow();
                foreach (PropertyInfo p in ReadableProperties(item.GetType()))
                {
                    if (!table.Columns.Contains(p.Name)) continue;
                    object value = null;
                    try
                    {
                        value = p.GetValue(item, null);
                    }
                    catch (Exception)
                    {
                    }
                    row[p.Name] = value == null ? "" : value.ToString();
                }
                table.Rows.Add(row);
            }
            return table;
        }

        public void DisplayObject(object o)
        {
            DisplayObject(o, o == null ? "" : o.GetType().FullName);
        }

        public void DisplayObject(object o, string name)
        {
            DataGrid grid = new DataGrid();
            grid.IsReadOnly = true;
            grid.AutoGenerateColumns = true;
            grid.ItemsSource = GetTable(o).DefaultView;

            Window window = new Window();
            window.Title = name;
            window.Width = 800;
            window.Height = 400;
            window.Content = grid;
            window.Show();
        }

        /// <summary>
        /// Nothing is written when the user cancels the dialog.
        /// </summary>
        public void ExportObject(object o)
        {
            if (o == null) return;
            SaveFile file = new SaveFile();
            file.Title = o.GetType().Name;
            file.Filter = "XML (*.xml)|*.xml";
            file.SelectedFileName = o.GetType().Name + ".xml";
            _Container.Resolve<ISaveFileDialogService>().SaveFileDialog(ref file);
            if (!file.FileSelected || string.IsNullOrWhiteSpace(file.SelectedFileName)) return;

            File.WriteAllText(file.SelectedFileName, o.ObjectAsXML());
        }

        private static IEnumerable<PropertyInfo> ReadableProperties(Type t)
        {
            return t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0);
        }
    }
}
