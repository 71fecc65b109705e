/*
 * Pairs a country code with the name of an agreement file. A new instance defaults to "US" and
 * "EULA_Default.html". Each setter raises PropertyChanged with the property's own name.
 */
using System;
using System.ComponentModel;

namespace PriraVik.EULA.BusinessObjects.Models
{
   public class EULAMapping
   {
      private String _CountryCode = "US";
      private String _EULAFile;

      public EULAMapping()
      {
         // These assignments go through the setters, so they raise the event, but no handler can
         // be attached during construction.
         CountryCode = "US";
         EULAFile = "EULA_Default.html";

      }

      public String CountryCode
      {
         get { return _CountryCode; }
         set
         {
            _CountryCode = value;
            // Inside the setter the current method is named "set_CountryCode", and Substring(4)
            // drops "set_", so the event reports "CountryCode".
            OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
         }
      }

      public String EULAFile
      {
         get { return _EULAFile; }
         set
         {
            _EULAFile = value;
            OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
         }
      }

      #region INotifyPropertyChanged Members
      public event PropertyChangedEventHandler PropertyChanged;
      protected void OnPropertyChanged(String propertyName)
      {
         // With no subscribers the event is null, so raising it does nothing.
         if (this.PropertyChanged != null)
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
      #endregion
   }
}
