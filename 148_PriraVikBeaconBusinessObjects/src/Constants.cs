/*
 * Returns a fixed image folder path, creating the folder on each read where it does not yet exist.
 */
using System;

namespace PriraVik.Beacon.BusinessObjects
{
    public static class Constants
    {

        public static String ImagePath
        {
            get
            {
                String path = @"C:\Beacon\Images\";
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
