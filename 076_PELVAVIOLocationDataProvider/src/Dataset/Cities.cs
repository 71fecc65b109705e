// Typed DataSet for the city search (spGetCityData_ByFilter) of the location database (its
// designer file was missing); the columns are those that the city queries select and read.
using System;
using System.Data;

namespace PELVAVIO.Location.DataProvider.Dataset
{
    public class Cities : DataSet
    {
        public spGetCityData_ByFilterDataTable spGetCityData_ByFilter { get; }

        public Cities()
        {
            DataSetName = "Cities";
            spGetCityData_ByFilter = new spGetCityData_ByFilterDataTable();
            Tables.Add(spGetCityData_ByFilter);
        }

        public class spGetCityData_ByFilterDataTable : TypedTableBase<spGetCityData_ByFilterRow>
        {
            public spGetCityData_ByFilterDataTable() : base()
            {
                TableName = "spGetCityData_ByFilter";
                foreach (var name in new[] { "Code", "CountryCode", "CountryName", "PostalCodeStart", "PostalCodeEnd", "Name", "CountryMask",
                    "StateProvinceCode", "StateProvinceName", "IntOriginDepotAlpha", "IntDestinationDepotAlpha", "DomOriginDepotAlpha",
                    "DomDestinationDepotAlpha", "Zone", "Cluster" })
                {
                    Columns.Add(name, typeof(string));
                }
                Columns.Add("PostalAware", typeof(bool));
                foreach (var name in new[] { "IntOriginDepotNumeric", "IntDestinationDepotNumeric", "DomOriginDepotNumeric", "DomDestinationDepotNumeric" })
                {
                    Columns.Add(name, typeof(int));
                }
            }

            protected override Type GetRowType() { return typeof(spGetCityData_ByFilterRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new spGetCityData_ByFilterRow(builder); }
            protected override DataTable CreateInstance() { return new spGetCityData_ByFilterDataTable(); }
        }

        public class spGetCityData_ByFilterRow : DataRow
        {
            internal spGetCityData_ByFilterRow(DataRowBuilder builder) : base(builder) { }

            private string Text(string column) => this[column] as string ?? "";

            public string CountryCode => Text("CountryCode");
            public string CountryName => Text("CountryName");
            public bool PostalAware => this["PostalAware"] is bool b && b;
            public string PostalCodeStart => Text("PostalCodeStart");
            public string PostalCodeEnd => Text("PostalCodeEnd");
            public string Name => Text("Name");
            public string CountryMask => Text("CountryMask");
            public string StateProvinceCode => Text("StateProvinceCode");
            public string StateProvinceName => Text("StateProvinceName");
            public string Zone => (string)this["Zone"];
            public string Cluster => (string)this["Cluster"];
            public string IntOriginDepotAlpha => (string)this["IntOriginDepotAlpha"];
            public string IntDestinationDepotAlpha => (string)this["IntDestinationDepotAlpha"];
            public string DomOriginDepotAlpha => (string)this["DomOriginDepotAlpha"];
            public string DomDestinationDepotAlpha => (string)this["DomDestinationDepotAlpha"];
            public int IntOriginDepotNumeric => (int)this["IntOriginDepotNumeric"];
            public int IntDestinationDepotNumeric => (int)this["IntDestinationDepotNumeric"];
            public int DomOriginDepotNumeric => (int)this["DomOriginDepotNumeric"];
            public int DomDestinationDepotNumeric => (int)this["DomDestinationDepotNumeric"];

            public bool IsZoneNull() => IsNull("Zone");
            public bool IsClusterNull() => IsNull("Cluster");
            public bool IsIntOriginDepotAlphaNull() => IsNull("IntOriginDepotAlpha");
            public bool IsIntDestinationDepotAlphaNull() => IsNull("IntDestinationDepotAlpha");
            public bool IsDomOriginDepotAlphaNull() => IsNull("DomOriginDepotAlpha");
            public bool IsDomDestinationDepotAlphaNull() => IsNull("DomDestinationDepotAlpha");
            public bool IsIntOriginDepotNumericNull() => IsNull("IntOriginDepotNumeric");
            public bool IsIntDestinationDepotNumericNull() => IsNull("IntDestinationDepotNumeric");
            public bool IsDomOriginDepotNumericNull() => IsNull("DomOriginDepotNumeric");
            public bool IsDomDestinationDepotNumericNull() => IsNull("DomDestinationDepotNumeric");
        }
    }
}
