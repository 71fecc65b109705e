using System.Linq;
using System.Windows.Controls;

namespace PriraVik.Desktop.Client.Controls
{
  /// <summary>
  /// This class which just inherets from an ItemsControl exists
  /// because you can't htttps://msdn.microsoft.com/en-us/library/ff479305(v=VS.100).aspx
  /// a DataTemplateSelector to a standard ItemsControl...
  /// which is needed for our Moving settings between Connections and Environments.
  /// </summary>
  public class WorkAroundItemsControl : ItemsControl
  {
    #region Constructor
    public WorkAroundItemsControl()
    {

    }
    #endregion
    #region Overrides
    /// <summary>
    /// Returning false makes every item, even a UIElement, get a generated container. The item
    /// template selector then applies to all items.
    /// </summary>
    protected override
    bool IsItemItsOwnContainerOverride(object item)
    {
      return false;
    }
    #endregion
  }
}
