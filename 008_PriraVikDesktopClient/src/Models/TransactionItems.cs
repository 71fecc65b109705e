/*
 * Bindable model for one transaction interface and the implementations that may be chosen for it.
 * It holds a name, the interface type, the allowed TransactionItem entries, the selected entry and
 * a visibility flag. Each setter raises a change notification through BaseNotificationModel.
 * InterfaceName is computed from InterfaceType and raises no notification of its own.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PriraVik.Desktop.Client.Models
{
  public class TransactionItems : BaseNotificationModel
  {
    #region Private Variables
    private string _Name;
    private List<TransactionItem> _AllowedItems;
    private TransactionItem _SelectedItem;
    private Type _InterfaceType;
    private bool _Visible;
    #endregion
    #region Public Properties
    public bool Visible
    {
      get
      {
          return _Visible;
      }
      set
      {
          _Visible = value;
          // The notified name is taken from the running setter's method name. For example,
          // set_Visible with its first four characters removed gives "Visible".
          OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
      }
    }
    public string Name {
      get { return _Name; }
      set
      {
        _Name = value;
        OnPropertyChanged("Name");
      }
    }
    public Type InterfaceType
    {
      get { return _InterfaceType; }
      set
      {
        _InterfaceType = value;
        OnPropertyChanged("InterfaceType");
      }
    }
    public string InterfaceName
    {
      get
      {
        // A null InterfaceType gives "Unknown"; otherwise the result is the type's full name, for
        // example System.IDisposable.
        if (InterfaceType == null ) return "Unknown";
        return InterfaceType.FullName;
      }
    }
    public List<TransactionItem> AllowedItems
    {
      get { return _AllowedItems; }
      set
      {
        _AllowedItems = value;
        OnPropertyChanged("AllowedItems");
      }
    }
    public TransactionItem SelectedItem
    {
      get { return _SelectedItem; }
      set
      {
        _SelectedItem = value;
        OnPropertyChanged("SelectedItem");
      }
    }
    #endregion
    #region Constructor
    public TransactionItems()
    {
      Name = "";
      SelectedItem = null;
      // AllowedItems starts as an empty list rather than null, while SelectedItem and
      // InterfaceType start null.
      AllowedItems = new List<TransactionItem>();
      InterfaceType = null;
    }
    #endregion
  }
}
