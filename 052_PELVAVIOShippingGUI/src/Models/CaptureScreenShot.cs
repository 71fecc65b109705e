using System.Drawing;
using System.Windows.Forms;

namespace PELVAVIO.Shipping.GUI.Models
{
    /// <summary>
    /// Takes a picture of the whole desktop (every screen) for the advanced debug capture.
    /// </summary>
    public static class CaptureScreenShot
    {
        public static Image CaptureDesktop()
        {
            Rectangle bounds = SystemInformation.VirtualScreen;
            Bitmap picture = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.CopyFromScreen(bounds.Left, bounds.Top, 0, 0, bounds.Size);
            }
            return picture;
        }
    }
}
