/* CLASS RAW PRINTER HELPER

 Shows how to print raw ESC/POS command string to a printer - for Thermal printers.
 */
using System;
using System.Runtime.InteropServices;   // For DllImport
using System.IO;                        // For StreamReader

namespace PriraVik.Desktop.PrintServicesCore.Services
{
    /// <summary>
    /// Win32 spooler calls that send bytes to a printer without a driver rendering them. Each End
    /// or Close call below runs only when its matching Start or Open call succeeded.
    /// </summary>
    public static class RawPrinterHelper
    {
        // Structure and API declarions:
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class DOCINFOA
        {
            /// <summary>
            /// Field order and ANSI strings must match the level 1 document info structure that
            /// StartDocPrinterA reads; reordering the fields breaks the marshaling.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }

        #region dllimport
        /// <summary>
        ///  SECTION 1:  Open printer handle and set up system   
        /// </summary>

        // OpenPrinter - Handle (hPrinter) to the printer 
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        // ClosePrinter
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        // StartDocPrinter
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        // EndDocPrinter
        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        // StartPagePrinter
        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        // EndPagePrinter
        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        // WritePrinter
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
        #endregion

        /// <summary>
        /// Result of a send. The defaults describe success (Status true, ErrorCode -1, empty
        /// message) and change only when the write did not succeed.
        /// </summary>
        public class PrintStatus
        {
            public bool Status { get; set; }
            public int ErrorCode { get; set; }
            public String ErrorMessage { get; set; }

            public PrintStatus()
            {
                Status = true;
                ErrorCode = -1;
                ErrorMessage = "";
            }
        }

        /// <summary>
        /// Sends bytes to the printer as a document of data type "RAW".
        /// </summary>
        /// <param name="szPrinterName"></param>
        /// <param name="pBytes"></param>
        /// <param name="dwCount"></param>
        /// <returns></returns>
        public static PrintStatus SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount, string DocumentName)
        {
            PrintStatus status = new PrintStatus();
            Int32 dwWritten = 0;
            IntPtr hPrinter = new IntPtr(0);
            DOCINFOA di = new DOCINFOA();
            // bSuccess is set only by WritePrinter, so a failure to open the printer, start the
            // document or start the page leaves it false.
            bool bSuccess = false; // Assume failure unless you specifically succeed.

            di.pDocName = DocumentName;
            // The RAW data type tells the spooler to pass the bytes through unchanged. pOutputFile
            // stays null, so output goes to the printer rather than to a file.
            di.pDataType = "RAW";

            // Open the printer.
            if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero) == true)
            {
                // Start a document.
                if (StartDocPrinter(hPrinter, 1, di) == true)
                {
                    // Start a page.
                    if (StartPagePrinter(hPrinter) == true)
                    {
                        // Write your bytes.
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        // The page and document are ended even when the write failed.
                        EndPagePrinter(hPrinter);
                    }
                    // End the document.
                    EndDocPrinter(hPrinter);
                }
                // The handle is closed whenever OpenPrinter succeeded, regardless of later
                // failures.
                ClosePrinter(hPrinter);
            }
            
            // If print did not succeed, GetLastError may give more information
            // about why not.
            
            if (bSuccess == false)
            {
                // Win32Exception turns the error code into the system's message text.
                status.ErrorCode = Marshal.GetLastWin32Error();
                status.ErrorMessage = new System.ComponentModel.Win32Exception( status.ErrorCode).Message;
                status.Status = false;
            }
            return status;
        }

        /// <summary>
        /// This method will accept a System.IO.MemoryStream that is created in a binary writer and will send bytes to the 
        /// printer.  Use this method if you are sending label (thermal) zpl printer data since
        /// label commands are BYTE[] not ASCII.
        /// </summary>
        /// <param name="szPrinterName"></param>
        /// <param name="ms"></param>
        /// <returns></returns>
        public static PrintStatus SendMemoryStreamToPrinter(string szPrinterName, MemoryStream ms, string DocumentName)
        {
            // Force current stream read position to beginning
            ms.Position = 0;

            // Create reader 
            BinaryReader br = new BinaryReader(ms);

            byte[] bytes = new Byte[ms.Length];

            IntPtr pUnmanagedBytes = new IntPtr(0);
            // Without the reset to position 0, a stream left at its end by the writer would read
            // as zero bytes. Convert.ToInt32 throws OverflowException for streams longer than
            // int.MaxValue bytes.
            int nLength = Convert.ToInt32(ms.Length);

            // Read contents of MemoryStream into this byte[] array
            bytes = br.ReadBytes(nLength);

            // Allocate some unmanaged memory for those bytes.
            pUnmanagedBytes = Marshal.AllocCoTaskMem(nLength);

            // Copy the managed byte array into the unmanaged array.
            Marshal.Copy(bytes, 0, pUnmanagedBytes, nLength);

            // Send the unmanaged bytes to the printer.
            PrintStatus ps = SendBytesToPrinter(szPrinterName, pUnmanagedBytes, nLength, DocumentName);

            // Free the unmanaged memory that you allocated earlier so
            // the managed and unmanaged structures can be de-allocated.
            Marshal.FreeCoTaskMem(pUnmanagedBytes);
            return ps;
        }

        /// <summary>
        /// Use this method to send a file (ZPL etc to the printer).
        /// </summary>
        /// <param name="szPrinterName"></param>
        /// <param name="szFileName"></param>
        /// <returns></returns>
        public static PrintStatus SendFileToPrinter(string szPrinterName, string szFileName, string DocumentName)
        {
            // Open the file.
            FileStream fs = new FileStream(szFileName, FileMode.Open);

            // Create a BinaryReader on the file.
            BinaryReader br = new BinaryReader(fs);

            // FileMode.Open with no access argument opens the file for reading and writing, so a
            // read-only file throws here.
            Byte[] bytes = new Byte[fs.Length];

            IntPtr pUnmanagedBytes = new IntPtr(0);
            int nLength = Convert.ToInt32(fs.Length);

            // Read contents of the file into the array.
            bytes = br.ReadBytes(nLength);

            // Allocate some unmanaged memory for those bytes.
            pUnmanagedBytes = Marshal.AllocCoTaskMem(nLength);

            // Copy the managed byte array into the unmanaged array.
            Marshal.Copy(bytes, 0, pUnmanagedBytes, nLength);

            // Send the unmanaged bytes to the printer.

            PrintStatus ps = SendBytesToPrinter(szPrinterName, pUnmanagedBytes, nLength, DocumentName);

            // Free the unmanaged memory that you allocated earlier.
            Marshal.FreeCoTaskMem(pUnmanagedBytes);

            // Closing the reader also closes fs. The Close and Dispose calls after it have nothing
            // left to release, and any exception from them is ignored.
            br.Close();
            try
            {
                fs.Close();
                fs.Dispose();
            }
            catch (Exception)
            {
                ;
            }

            return ps;
        }

        ///<summary>
        // When the function is given a printer name and a string,
        // the function sends the string as ANSI text to the print queue.
        // Returns the status of the print.
        ///</summary>
        public static PrintStatus SendStringToPrinter(string szPrinterName, string szString, string DocumentName)
        {
            // StringToCoTaskMemAnsi converts with the system ANSI code page; characters with no
            // mapping there are replaced.
            IntPtr pBytes;
            Int32 dwCount;
            // Assume that the printer is expecting ANSI text, and then convert
            // the string to ANSI text.
            pBytes = Marshal.StringToCoTaskMemAnsi(szString);
            dwCount = AnsiByteCount(pBytes, szString);

            // Send the converted ANSI string to the printer.
            PrintStatus ps = SendBytesToPrinter(szPrinterName, pBytes, dwCount, DocumentName);
            // Freed with FreeCoTaskMem to match the StringToCoTaskMemAnsi allocation.
            Marshal.FreeCoTaskMem(pBytes); return ps;
        }

        // Bytes in the converted ANSI buffer, keeping the zero bytes of embedded '\0' characters.
        private static int AnsiByteCount(IntPtr pBytes, string szString)
        {
            int zeros = 0;
            foreach (char c in szString) if (c == '\0') zeros++;
            int n = 0;
            while (Marshal.ReadByte(pBytes, n) != 0 || zeros-- > 0) n++;
            return n;
        }
    }
  }
