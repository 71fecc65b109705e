/*
 * Declares two Prism events, one for a case change and one for a trim setting, each with its own
 * payload keyed by an ID. Both payload constructors start the ID as an empty string. The case
 * payload starts at CaseTypes.None.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  /// <summary>
  /// Event used when Saving the Case Change
  /// </summary>
  public class SaveCaseEvent : CompositePresentationEvent<SaveCasePayload>
  {
  }

  public class SaveTrimEvent : CompositePresentationEvent<SaveTrimPayload>
  {
  }

  public class SaveCasePayload
  {
    public SaveCasePayload( )
    {
      ID = "";
      Case = CaseTypes.None;
    }

    public string ID
    {
      get;
      set;
    }
    public CaseTypes Case
    {
      get;
      set;
    }

  }

    public class SaveTrimPayload
    {
        /// <summary>
        /// The trim payload does not start at a None-style value as the case payload does; it
        /// starts at TrimType.Both.
        /// </summary>
        public SaveTrimPayload()
        {
            ID = "";
            Trim = TrimType.Both;
        }

        public string ID
        {
            get;
            set;
        }
        public TrimType Trim
        {
            get;
            set;
        }

    }

}
