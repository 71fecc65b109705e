/*
 * Data objects passed around SPOD requests and downloads. SPODEventArgs carries shipment details,
 * a display flag and a storage folder. SPODDownloadedArgs reports a tracking number together with
 * a file path.
 */
using System;
using Microsoft.Practices.Prism.Events; 

namespace PriraVik.Client.Infrastructure.Events
{
   
    

    public class SPODEventArgs
    {
        public string GUID { get; set; }
        public Nullable<DateTime> ShipDate { get; set; }
        public string TrackingNumber { get; set; }
        public string AccountNumber { get; set; }
        public string UniqueID { get; set; }
        public string StoragePath { get; set; }
        public bool Display { get; set; }


        public SPODEventArgs()
        {
            // A new GUID per instance gives each request its own identifier unless a caller
            // overwrites it.
            GUID = System.Guid.NewGuid().ToString();
            ShipDate = null;
            TrackingNumber = "";
            AccountNumber = "";
            UniqueID = "";
            Display = false;
            // If GetFolderPath throws, the exception is swallowed and StoragePath stays null.
            try
            {
                // The result is the user's Personal folder plus "PriraVik SPODs", ending in a
                // backslash. A file name appended directly therefore lands inside that folder.
                StoragePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\PriraVik SPODs\\"; 
            }
            catch (Exception) { }
        }

    }


    public class SPODDownloadedArgs
    {
        public string TrackingNumber { get; set; }
        public string Path { get; set; }
        public string GUID { get; set; }

        public SPODDownloadedArgs()
        {
            TrackingNumber = "";
            Path = "";
            // This GUID is also new and is not taken from any SPODEventArgs, so it must be
            // assigned to match a request.
            GUID = System.Guid.NewGuid().ToString();
        }
    }
}
