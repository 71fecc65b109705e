/*
 * Carries one parsed row from an importer to a RowRead handler, and carries back whether reading
 * should go on. Which members are filled depends on the importer. The delimited and Excel
 * importers set Row, and the fixed-width one sets RowValues and FieldValues.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ImportSource 
{
    public class RowReadEventArgs : EventArgs 
    {
        private int m_rowIndex; 
        public string Line { get; set; }
        public Dictionary<string, string> RowValues { get; set; }  
        public List<string> FieldValues { get; set; } 

        /// <summary>
        /// Defaults to false. The importers set it to true before raising the event, so a handler
        /// stops reading only by setting it false.
        /// </summary>
        public bool ContinueReading { get; set; }
        
        public System.Data.DataRow Row { get; set; }

        public int RowIndex 
        {
            get 
            { 
                return m_rowIndex; 
            } 
            set 
            {
                // Negative values are stored as 0, so setting -3 reads back as 0.
                if (value < 0)
                {
                    m_rowIndex = 0; 
                }
                else
                {
                    m_rowIndex = value; 
                }
                
            } 
        }

        public RowReadEventArgs ()  : base()
        {
            RowValues = new Dictionary<string, string>();
            FieldValues = new List<string>(); 
        }



    }
}
