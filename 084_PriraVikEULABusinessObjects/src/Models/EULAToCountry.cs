/*
 * Loads the country-to-agreement mappings from EULAListCatalog.XML in Paths.EULAPath when the
 * object is built. If that file is missing, it writes a catalog holding one default mapping (US
 * and EULA_Default.html). In that case EULAs stays empty for this instance. Any exception is
 * swallowed, so a failed read or write also leaves EULAs as the empty list.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

namespace PriraVik.EULA.BusinessObjects.Models
{
   public class EULAToCountry : INotifyPropertyChanged

   {
      private List<EULAMapping> _EULAs;
      public List<EULAMapping> EULAs
      {
         get { return _EULAs; }
         set
         {
            _EULAs = value;
            OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
         }
      }
      
      public EULAToCountry()
      {
         // Set before the try so EULAs is a list, not null, whatever happens below.
         EULAs = new List<EULAMapping>(); // list must be defined before use ...

         try //to read the EULA Catalog...
         {
            // This one default mapping supplies the list type for the serializer and is the
            // content written when no catalog exists.
            EULAMapping e = new EULAMapping();
            List<EULAMapping> theList = new List<EULAMapping>();
            theList.Add(e);
         
            String path = Paths.EULAPath + "\\EULAListCatalog.XML";
            if (File.Exists(path))    // if the file exists read catalog...
            {
               using (StreamReader reader = new StreamReader(path))
               {
                  XmlSerializer deserializer = new XmlSerializer(theList.GetType());
                  // Replaces the seeded list entirely, so the default mapping is not kept
                  // alongside what the file holds.
                  theList = (List < EULAMapping > )deserializer.Deserialize(reader);
                  EULAs = theList;
               }
            }
            else // file doesn't exist so write default catalog definition ...
            {
               // StreamWriter creates the file. If the folder is missing, it throws and the catch
               // ignores it.
               using (StreamWriter writer = new StreamWriter(path))
               {
                  XmlSerializer serializer = new XmlSerializer(theList.GetType());
                  serializer.Serialize(writer, theList);
               }
            }
         
         }
         catch (Exception ) { }
      }

      #region INotifyPropertyChanged Members
      public event PropertyChangedEventHandler PropertyChanged;
      protected void OnPropertyChanged(String propertyName)
      {
         if (this.PropertyChanged != null)
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
      #endregion
   }
}
