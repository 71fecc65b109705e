using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    /// <summary>
    /// Contains the printer API method to use for this item.
    /// </summary>
	[Serializable]
    public enum PrintItemType
    {
        /// <summary>
        /// None is 0 and is the default. The other four members pair file or buffer with single or
        /// multiple.
        /// </summary>
        None,

		/// <summary>
		/// Uses the API method for printing multiple physical files.
		/// </summary>
		FileMultiple, 
		
		/// <summary>
		/// Uses the API method for printing one physical file.
		/// </summary>
		FileSingle, 

		/// <summary>
		/// Uses the API method for printing multiple Print Buffers.
		/// </summary>
		BufferMultiple, 

		/// <summary>
		/// Uses the API method for printing one Print Buffer.
		/// </summary>
        BufferSingle        
    }
}
