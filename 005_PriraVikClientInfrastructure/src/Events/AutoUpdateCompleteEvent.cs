/*
 * Declares a Prism event and the payload it carries. The payload holds a single Updated flag that
 * the publisher sets before publishing.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class AutoUpdateCompleteEvent : CompositePresentationEvent<AutoUpdateCompletePayload>
    {
        public AutoUpdateCompleteEvent() {}
    }

    public class AutoUpdateCompletePayload
    {
        #region Variables

        #endregion

        #region Properties

        #region Updated
        /// <summary>
        /// Updated Property
        /// </summary>
        public bool Updated { get; set; }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for AutoUpdateCompletePayload.
        /// </summary>
        public AutoUpdateCompletePayload()
        {
            // Assigned explicitly though false is already the bool default, so subscribers see
            // true only when the publisher sets it.
            Updated = false;
        }

        #endregion

        #region Methods

        #endregion

    }
}
