using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Security;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Desktop.Client.Events
{
  public class SaveParameterStringEvent : CompositePresentationEvent<SaveParameterStringPayload>
  {

  }
  /// <summary>
  /// The Modules need to send the parameter strings back to the Mainframe for saving...
  /// as well as needing the method which will value the paramterized string during execution of saving
  /// this setting...  So, we need to pass the object that the string will be attached to.
  /// See: ParamterizedStringSETTING from Legacy code from prior to 3.0.0 to see how this was 
  /// ironed out before and made namespaced...
  /// </summary>
  public class SaveParameterStringPayload
  {
    public  List<ParamterizedString> Strings { get; set; }
    public string GUID { get; set; }

    public SaveParameterStringPayload()
    {
      Strings = new List<ParamterizedString>();
      GUID = "";
    }
  }
}
