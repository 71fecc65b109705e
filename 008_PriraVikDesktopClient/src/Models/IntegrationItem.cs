/*
 * Bindable model for one entry in an integration list: a name, a unique ID, a wizard flag and an
 * optional wizard database ID. The Name, UniqueID and Wizard setters raise change notifications
 * through BaseNotificationModel. The WizardIntegrationDatabaseID setter stores its value without
 * raising any notification.
 */
namespace PriraVik.Desktop.Client.Models
{
  public class IntegrationItem : BaseNotificationModel
  {
    #region Private Variables
    private string _Name;
    private string _UniqueID;
    private bool _Wizard;
    private int? _WizardIntegrationDatabaseID;
    #endregion

    #region Public Paramaters
    public int? WizardIntegrationDatabaseID
    {
      get { return _WizardIntegrationDatabaseID; }
      set { _WizardIntegrationDatabaseID = value; }
    }
    #endregion
    #region Public Paramaters
    public bool Wizard
    {
      get { return _Wizard; }
      set
      {
        _Wizard = value;
        OnPropertyChanged("Wizard");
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
    public string UniqueID
    {
      get { return _UniqueID; }
      set
      {
        _UniqueID = value;
        OnPropertyChanged("UniqueID");
      }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Starting values are empty strings, a null database ID and Wizard set to false.
    /// </summary>
    public IntegrationItem()
    {
      Name = "";
      UniqueID = "";
      WizardIntegrationDatabaseID = null;
      Wizard = false;
    }
    #endregion
  }
}
