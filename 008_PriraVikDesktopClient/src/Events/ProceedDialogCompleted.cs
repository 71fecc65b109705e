/*
 * Prism event reporting a dialog result as an ID plus a status.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Client.Events
{
  public class ProceedDialogCompleted : CompositePresentationEvent<ProceedStatus>
  {
  }
  public class ProceedStatus
  {
    public string UniqueID { get; set; }
    public bool Status { get; set; }

    /// <summary>
    /// Status starts false and UniqueID starts empty.
    /// </summary>
    public ProceedStatus()
    {
      Status = false;
      UniqueID = "";
    }
  }
}
