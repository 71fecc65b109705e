/*
 * Gathers one package's hazardous-material details: contact and signatory strings, an OP900 print
 * flag, a quantity-and-type string and a list of HazardousItem entries.
 */
using System.Collections.Generic;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Shipping.Integration
{
    public class Hazardous
    {
        public string Telephone { get; set; }
        public string OfferorName { get; set; }
        public string SignatoryName { get; set; }
        public bool PrintOP900 { get; set; }
        public string PackageQuantityAndType { get; set; }

        public List<HazardousItem> Items { get; set; }

        public Hazardous()
        {
            Telephone = "";
            OfferorName = "";
            SignatoryName = "";
            PrintOP900 = false;
            PackageQuantityAndType = "";

            // Items starts as an empty list, not null, so callers can add to it straight away.
            Items = new List<HazardousItem>();
        }
    }
}
