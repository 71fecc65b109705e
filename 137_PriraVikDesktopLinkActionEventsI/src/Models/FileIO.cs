/*
 * Empty serializable model that FileSizeLogicItem reports as its editing type.
 */
using System;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Models
{
    [Serializable()]
    class FileIO
    {
        public FileIO()
        {

        }

    }
}
