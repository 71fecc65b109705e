using System;

namespace PriraVik.Desktop.Client.Models
{
  /// <summary>
  /// This holds a transaction that can be implemented for any process that sends or receives data.
  /// IE. Manifesting, ECFR, Freight, etc.
  /// </summary>
  public class TransactionItem : BaseNotificationModel
  {
    #region Private Variables
    private Type _InterfaceType;
    private string _Name;
    private string _ImplementorType;
    #endregion
    #region Public Properties
    public Type InterfaceType
    {
      get { return _InterfaceType; }
      set
      {
        _InterfaceType = value;
        OnPropertyChanged("InterfaceType");
      }
    }
    public string Name
    {
      get { return _Name; }
      set
      {
        _Name = value;
        OnPropertyChanged("Name");
      }
    }
    /// <summary>
    /// Holds a type name as text, not a Type. The backing field is named differently from the
    /// property.
    /// </summary>
    public string ImplementorTypeName
    {
      get { return _ImplementorType; }
      set
      {
        _ImplementorType = value;
        OnPropertyChanged("ImplementorTypeName");
      }
    }
    #endregion
  }
}
