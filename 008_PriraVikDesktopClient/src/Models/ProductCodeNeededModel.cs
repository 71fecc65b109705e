/*
 * Bindable model holding the details of a product code request: the module ID and name, an
 * employee ID, an account number and the code itself. Every setter stores its value and then
 * raises a change notification through BaseNotificationModel, passing the property's name as a
 * string literal.
 */
namespace PriraVik.Desktop.Client.Models
{
  public class ProductCodeNeededModel : BaseNotificationModel
  {
    #region Private Variables
    private string _ModuleID;
    private string _EmployeeID;
    private string _AccountNumber;
    private string _ProductCode;
    private string _ModuleName;
    #endregion

    #region Public Properties
    public string ModuleName
    {
      get { return _ModuleName; }
      set
      {
        _ModuleName = value;
        OnPropertyChanged("ModuleName");
      }
    }
    public string ProductCode
    {
      get { return _ProductCode; }
      set
      {
        _ProductCode = value;
        OnPropertyChanged("ProductCode");
      }
    }
    public string AccountNumber
    {
      get { return _AccountNumber; }
      set
      {
        _AccountNumber = value;
        OnPropertyChanged("AccountNumber");
      }
    }
    public string EmployeeID
    {
      get { return _EmployeeID; }
      set
      {
        _EmployeeID = value;
        OnPropertyChanged("EmployeeID");
      }
    }
    public string ModuleID
    {
      get { return _ModuleID; }
      set
      {
        _ModuleID = value;
        OnPropertyChanged("ModuleID");
      }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// ModuleName is not assigned here, so it starts null while the other four strings start empty.
    /// Each assignment also raises its change notification during construction.
    /// </summary>
    public ProductCodeNeededModel()
    {
      ProductCode = "";
      AccountNumber = "";
      EmployeeID = "";
      ModuleID = "";
    }
    #endregion
  }
}
