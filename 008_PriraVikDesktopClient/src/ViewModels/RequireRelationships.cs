using System.Collections.ObjectModel;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// A join the data source table mapper requires: a field of one selected table equal to a field
    /// of another. Relationship gives it as the TableRelationship that the mapper saves and tests.
    /// </summary>
    public class RequireRelationships : BaseViewModel
    {
        private ObservableCollection<TableSource> _Tables;
        public ObservableCollection<TableSource> Tables { get { return _Tables; } set { _Tables = value; OnPropertyChanged("Tables"); } }

        private TableSource _SelectedTable1;
        public TableSource SelectedTable1 { get { return _SelectedTable1; } set { _SelectedTable1 = value; OnPropertyChanged("SelectedTable1"); } }

        private string _SelectedField1;
        public string SelectedField1 { get { return _SelectedField1; } set { _SelectedField1 = value; OnPropertyChanged("SelectedField1"); } }

        private TableSource _SelectedTable2;
        public TableSource SelectedTable2 { get { return _SelectedTable2; } set { _SelectedTable2 = value; OnPropertyChanged("SelectedTable2"); } }

        private string _SelectedField2;
        public string SelectedField2 { get { return _SelectedField2; } set { _SelectedField2 = value; OnPropertyChanged("SelectedField2"); } }

        private bool _Table1Enabled;
        public bool Table1Enabled { get { return _Table1Enabled; } set { _Table1Enabled = value; OnPropertyChanged("Table1Enabled"); } }

        public TableRelationship Relationship
        {
            get
            {
                TableRelationship r = new TableRelationship();
                r.Field1.TableName = SelectedTable1 == null ? "" : SelectedTable1.Name;
                r.Field1.FieldName = SelectedField1 ?? "";
                r.Field2.TableName = SelectedTable2 == null ? "" : SelectedTable2.Name;
                r.Field2.FieldName = SelectedField2 ?? "";
                return r;
            }
        }
    }
}
