/*
 * Declares a Prism event for updating a logic statement. The payload pairs an ID, which starts
 * empty, with a LogicCombinedStatement instance that the constructor creates.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  public class UpdateLogicStatementEvent : CompositePresentationEvent<UpdateLogicStatementPayload>
  {
  }

  public class UpdateLogicStatementPayload
  {
    public UpdateLogicStatementPayload( )
    {
      ID = "";
      Statement = new LogicCombinedStatement( );
    }
    public string ID
    {
      get;
      set;
    }
    public LogicCombinedStatement Statement
    {
      get;
      set;
    }
  }
}
