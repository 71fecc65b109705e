/*
 * Names a group of addresses by Name and Description; the nullable DatabaseID starts null and the
 * strings start empty.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    [Serializable]
    public class AddressGroup
    {
        public int? DatabaseID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
        public AddressGroup()
        {
            DatabaseID = null;
            Name = "";
            Description = "";
        }
            
    }
}
