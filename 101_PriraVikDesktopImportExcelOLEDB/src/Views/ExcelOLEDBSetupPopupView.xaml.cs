using System;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Views
{
   /// <summary>
   /// View Class for the Excel Connection control.
   /// <para>Provide circular reference for Prism</para>
   /// </summary>
   public partial class ExcelOLEDBSetupPopupView : UserControl, IExcelOLEDBSetupPopupView
   {

      #region Constructor

      /// <summary>
      /// Constructor for the Excel Connection View control
      /// </summary>
      public ExcelOLEDBSetupPopupView()
      {
         InitializeComponent();
      }     
      #endregion Constructor
      
      
      private int displayIndex;        
      /// <summary>
      /// The Display Index of the view
      /// </summary>
      /// <returns>Zero or set by the configuration</returns>
      public int DisplayIndex 
      { 
        // This is a plain stored value that stays 0 until it is set.
        get { return this.displayIndex; } 
        set { this.displayIndex = value; } 
      }
          
      /// <summary>
      /// The View Model with which to bind.
      /// </summary>
      public IViewModel ViewModel
      {
         get 
         { 
            // The view model is the DataContext itself. Casting throws if the DataContext holds a
            // non-null object that is not an IViewModel.
            return (IViewModel)this.DataContext; 
         }
         set 
         { 
            this.DataContext = value; 
         }
      }     

   }
}
