/*
 * Saves a window's position, size and show state as XML text tagged with the computer's name, read
 * through the Win32 GetWindowPlacement call into the WINDOWPLACEMENT struct. GetPlacement fetches
 * the native placement and serializes it with one shared XmlSerializer. SavePlacement writes that
 * text to the file path given by Paths. SetPlacement takes such text, deserializes it and compares
 * its machine name with the current one. The Window overloads only turn a WPF window into its
 * native handle.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Client.Views;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// Public fields X then Y. C# structs default to sequential layout, keeping this order in
    /// memory for native interop.
    /// </summary>
    [Serializable]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Stores window position and maximized mode state.
    /// </summary>
    [FileIOPermission(SecurityAction.Demand, Unrestricted = true)]
    public static class WindowPlacement
    {
        /// <summary>
        /// One UTF-8 encoding shared by both directions: turning stored XML text into bytes for
        /// deserializing, and turning serialized bytes back into text.
        /// </summary>
        static Encoding encoding = new UTF8Encoding();
        /// <summary>
        /// Single static instance for WINDOWPLACEMENT, used by both SetPlacement and GetPlacement.
        /// </summary>
        static XmlSerializer serializer =
          new XmlSerializer(typeof(WINDOWPLACEMENT));

        const int SW_SHOWNORMAL = 1;
        const int SW_SHOWMINIMIZED = 2;
        const int SW_MAXIMIZE = 3;

        /// <summary>
        /// Win32 imports from user32. Each returns false when the call fails.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetWindowPlacement(IntPtr hWnd,
            [In] ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        static extern bool GetWindowPlacement(IntPtr hWnd,
            out WINDOWPLACEMENT lpwndpl);

        public static void SetPlacement(IntPtr windowHandle, string placementXml)
        {
            try
            {
                // Null or empty input, for example an empty saved file, returns at once without
                // touching the serializer.
                if (string.IsNullOrEmpty(placementXml)) { return; }
                WINDOWPLACEMENT lpwndpl;
                byte[] xmlBytes = encoding.GetBytes(placementXml);
                try
                {
                    using (var stream = new MemoryStream(xmlBytes))
                    {
                        // Malformed XML makes Deserialize throw InvalidOperationException, which
                        // is caught just below. Other exceptions reach the outer catch.
                        lpwndpl = (WINDOWPLACEMENT)serializer.Deserialize(stream);
                    }

                    if (lpwndpl.MachineName == Environment.MachineName)
                    { 
                    }
                }
                catch (InvalidOperationException) { }
            }
            catch (Exception)
            {
            }
        }

        public static string GetPlacement(IntPtr windowHandle)
        {
            WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
            // The bool result is ignored, so a failed call still serializes the struct as it was
            // initialised.
            GetWindowPlacement(windowHandle, out placement);
            // Stamping the current machine name lets SetPlacement tell whether the XML was written
            // on this computer.
            placement.MachineName = Environment.MachineName;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    serializer.Serialize(xmlTextWriter, placement);
                    byte[] xmlBytes = memoryStream.ToArray();
                    // Decoded with the same UTF-8 encoding that SetPlacement uses to turn the text
                    // back into bytes.
                    return encoding.GetString(xmlBytes);
                }
            }
        }


        /// <summary>
        /// WindowInteropHelper.Handle is IntPtr.Zero until the window's native source exists, so
        /// these overloads only see a real window after it has been shown or its handle created.
        /// </summary>
        public static void SetPlacement(Window window, string placementXml)
        {
            SetPlacement(new WindowInteropHelper(window).Handle, placementXml);
        }

        public static string  GetPlacement(Window window)
        {
            return GetPlacement(new WindowInteropHelper(window).Handle);
        }

        /// <summary>
        /// Replaces any earlier saved file with the current placement. All IO and serialization
        /// errors are swallowed, so the caller gets no exception.
        /// </summary>
        public static void SavePlacement(Window window)
        {
            try
            {
                var placementPath = Paths.WindowsPlacementPath;
                if (System.IO.File.Exists(placementPath))
                {
                    File.Delete(placementPath);
                }
                // GetPlacement runs after the old file was deleted, so if it throws, the previous
                // placement is gone and no new file is written.
                System.IO.File.WriteAllText(placementPath, WindowPlacement.GetPlacement(window));
            }
            catch (Exception) { }
        }
    }

}
