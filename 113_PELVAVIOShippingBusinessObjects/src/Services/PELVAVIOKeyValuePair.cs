/*
 * Holds the pairs used for stored provider settings and the TNTEDISettings list object. Only the
 * two-argument constructor trims values and turns null into empty, and Options starts null.
 */
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class PELVAVIOKeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public PELVAVIOKeyValuePair()
        {
            Key = "";
            Value = "";
        }

        public PELVAVIOKeyValuePair(string k, string v)
        {
            Key = (k ?? "").Trim();
            Value = (v ?? "").Trim();
        }
    }

    public class TNTEDISettings
    {
        public List<EDIProviderSettings> Options { get; set; }
    }
}
