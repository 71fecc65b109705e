/*
 * Extends FieldEventArgs with the states of five mouse buttons: right, left, middle, X1 and X2.
 * Since it derives from FieldEventArgs, a mouse payload also carries the field name, value,
 * control and automation identifiers, along with their defaults. The mouse capture events in the
 * Integration family publish this type.
 */
namespace PriraVik.Client.Infrastructure.Events {
    public class MouseFieldEventArgs : FieldEventArgs {
        #region Variables

        #endregion

        #region Properties
        #region RightButtonState
        /// <summary>
        /// Property RightButtonState
        /// </summary>
        public MouseButtonState RightButtonState { get; set; }
        #endregion
        #region LeftButtonState
        /// <summary>
        /// Property LeftButtonState
        /// </summary>
        public MouseButtonState LeftButtonState { get; set; }
        #endregion
        #region MiddleButtonState
        /// <summary>
        /// Property MiddleButtonState
        /// </summary>
        public MouseButtonState MiddleButtonState { get; set; }
        #endregion
        #region X1ButtonState
        /// <summary>
        /// Property X1ButtonState
        /// </summary>
        public MouseButtonState X1ButtonState { get; set; }
        #endregion
        #region X2ButtonState
        /// <summary>
        /// Property X2ButtonState
        /// </summary>
        public MouseButtonState X2ButtonState { get; set; }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for MouseFieldEventArgs.
        /// </summary>
        public MouseFieldEventArgs()
            {
            // The base FieldEventArgs constructor runs before this body, so field defaults are
            // already in place. Each of the five button states is then reset to
            // MouseButtonState.None, and a publisher only overwrites the buttons it knows about.
            RightButtonState = MouseButtonState.None;
            LeftButtonState = MouseButtonState.None;
            MiddleButtonState = MouseButtonState.None;
            X1ButtonState = MouseButtonState.None;
            X2ButtonState = MouseButtonState.None;
            }

        #endregion

        #region Methods

        #endregion

    }
}
