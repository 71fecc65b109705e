/*
 * Declares the notification area events. NotificationAreaEvent carries a payload describing one
 * message: text, optional read-more text and title, a font size, a colour and a progress bar flag.
 * NotificationAreaClear carries only a string. DisplayReadMoreText and Brush are computed on each
 * read from ReadMoreText and Color, so they always reflect the current values and never need
 * updating by hand. A new payload shows 12-point red text, with no read-more section and no
 * progress bar.
 */
using System;
using Microsoft.Practices.Prism.Events;
using System.Windows.Media;

namespace PriraVik.Client.Infrastructure.Events
{
    public class NotificationAreaEvent : CompositePresentationEvent<NotificationAreaPayload>
    {
        public NotificationAreaEvent() {}
    }

    public class NotificationAreaClear : CompositePresentationEvent<String>  // GUID  of session sending message
    {
		public NotificationAreaClear() {}
	}
    
    public class NotificationAreaPayload
    {
        #region Variables

        #endregion

        #region Properties
        #region Text
        /// <summary>
        /// Property Text
        /// </summary>
        public String Text { get; set; }
        #endregion
        #region ReadMoreText
        /// <summary>
        /// Property ReadMoreText
        /// </summary>
        public String ReadMoreText { get; set; }
        #endregion
        #region FontSize
        /// <summary>
        /// Property FontSize
        /// </summary>
        public int FontSize { get; set; }
        #endregion

        #region Color
        /// <summary>
        /// Property Color
        /// </summary>
        public System.Windows.Media.Color Color { get; set; }
        #endregion

        #region ReadMoreTextTitle
        /// <summary>
        /// Property ReadMoreTextTitle
        /// </summary>
        public string ReadMoreTextTitle { get; set; }
        #endregion

        #region DisplayReadMoreText
        public Boolean DisplayReadMoreText
        {
            get
            {
                // Null, empty or whitespace-only text counts as absent: "   " trims to "" and
                // yields false, while " more " yields true.
                if (ReadMoreText == null || ReadMoreText.Trim() == "")
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #region Brush

        public SolidColorBrush Brush
        {
            get
            {
				// Builds a new SolidColorBrush from Color on every read, so changing Color is seen
				// on the next read, but each call returns a different brush object.
				return new System.Windows.Media.SolidColorBrush(Color);
            }
        }

        #endregion

        #region ProgressBar
        /// <summary>
        /// Property ProgressBar
        /// </summary>
        public Boolean ProgressBar { get; set; }
        #endregion
        #endregion


        #region Constructors

        /// <summary>
        /// Default constructor for NotificationAreaPayload.
        /// </summary>
        public NotificationAreaPayload()
        {
            // ReadMoreText starts empty, so DisplayReadMoreText is false until real text is set,
            // even though ReadMoreTextTitle already has a value.
            Text = "";
            ReadMoreText = "";
            ReadMoreTextTitle = "Notification Area Message";
            FontSize = 12;
            ProgressBar = false;
            // The default colour is red; a publisher wanting another colour sets Color, and Brush
            // follows automatically.
            this.Color = Colors.Red;
        }

        #endregion

        #region Methods

        #endregion

    }

}
