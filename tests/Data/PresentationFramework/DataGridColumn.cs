// Test stand-in (see PresentationFramework.csproj): WPF's data grid columns and Binding, which the
// batch screens' view models hold (021, 080 and 124's batch information keeps the result grid's
// columns) and build when a run starts (124's MainViewModel adds a text column per result field).
// No grid is drawn in the tests: a column only keeps its header and binding.
namespace System.Windows.Data
{
    public class BindingBase
    {
    }

    public class Binding : BindingBase
    {
        public Binding(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}

namespace System.Windows.Controls
{
    public class DataGridColumn
    {
        public object Header { get; set; }
    }

    public class DataGridBoundColumn : DataGridColumn
    {
        public System.Windows.Data.BindingBase Binding { get; set; }
    }

    public class DataGridTextColumn : DataGridBoundColumn
    {
    }

    public class DataGridCheckBoxColumn : DataGridBoundColumn
    {
    }
}
