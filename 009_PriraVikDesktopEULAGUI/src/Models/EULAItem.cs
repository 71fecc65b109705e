/*
 * Wraps a catalog EULA entry with an Accepted flag that drives how it is shown. An unaccepted
 * entry gets an error icon and an Accept label. An accepted entry gets a verify icon and a View
 * label.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;
using System;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace PriraVik.Desktop.EULA.GUI.Models
{
    public class EULAItem : EulaItem
    {
        public bool Accepted { get; set; }
        public EULAItem() : base ()
        {
            Accepted = false;
        }
        public Uri ImagePath
        {
            get
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                var icon = "Views/Images/Error.png";
                if (Accepted)
                {
                    icon = "Views/Images/Verify.png";
                }
                // The pack URI points into the executing assembly's own resources, so both images
                // must be compiled into this assembly at these relative paths.
                return new Uri("pack://application:,,,/" + assembly + ";component/" + icon, UriKind.RelativeOrAbsolute);
            }
        }
        public string Text
        {
            get
            {
                if (Accepted)
                    return "  [ View ]  ";
                else
                    return " [ Accept ] ";
            }
        }
        /// <summary>
        /// A new BitmapFrame is created from ImagePath on every read, so the image always matches
        /// the current Accepted value.
        /// </summary>
        public BitmapSource Image
        {
            get
            {
                return BitmapFrame.Create(ImagePath);
            }
        }

    }
}
