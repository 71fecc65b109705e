// Typed DataSet for the CountriesAvailable and PostalMasks tables of the location database
// (its designer file was missing); the columns are those that dataSetProviderCE and
// DataSetProvider select and read.
using System;
using System.Data;

namespace PELVAVIO.Location.DataProvider.Dataset
{
    public class Countries : DataSet
    {
        public CountriesAvailableDataTable CountriesAvailable { get; }
        public PostalMasksDataTable PostalMasks { get; }

        public Countries()
        {
            DataSetName = "Countries";
            CountriesAvailable = new CountriesAvailableDataTable();
            PostalMasks = new PostalMasksDataTable();
            Tables.Add(CountriesAvailable);
            Tables.Add(PostalMasks);
            Relations.Add(new DataRelation("CountriesAvailable_PostalMasks",
                CountriesAvailable.Columns["CountryCode"], PostalMasks.Columns["CountryCode"], false));
        }

        public class CountriesAvailableDataTable : TypedTableBase<CountriesAvailableRow>
        {
            public CountriesAvailableDataTable() : base()
            {
                TableName = "CountriesAvailable";
                Columns.Add("CountryCode", typeof(string));
                Columns.Add("CountryName", typeof(string));
                Columns.Add("CurrencyAbbrev", typeof(string));
                Columns.Add("CurrencyName", typeof(string));
                Columns.Add("PostalAware", typeof(bool));
            }

            protected override Type GetRowType() { return typeof(CountriesAvailableRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CountriesAvailableRow(builder); }
            protected override DataTable CreateInstance() { return new CountriesAvailableDataTable(); }
        }

        public class CountriesAvailableRow : DataRow
        {
            internal CountriesAvailableRow(DataRowBuilder builder) : base(builder) { }

            public string CountryCode => (string)this["CountryCode"];
            public string CountryName => (string)this["CountryName"];
            public string CurrencyAbbrev => this["CurrencyAbbrev"] as string ?? "";
            public string CurrencyName => this["CurrencyName"] as string ?? "";
            public bool PostalAware => this["PostalAware"] is bool b && b;

            public PostalMasksRow[] GetPostalMasksRows()
            {
                return Array.ConvertAll(GetChildRows("CountriesAvailable_PostalMasks"), r => (PostalMasksRow)r);
            }
        }

        public class PostalMasksDataTable : TypedTableBase<PostalMasksRow>
        {
            public PostalMasksDataTable() : base()
            {
                TableName = "PostalMasks";
                Columns.Add("CountryCode", typeof(string));
                Columns.Add("PostalMask", typeof(string));
            }

            protected override Type GetRowType() { return typeof(PostalMasksRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PostalMasksRow(builder); }
            protected override DataTable CreateInstance() { return new PostalMasksDataTable(); }
        }

        public class PostalMasksRow : DataRow
        {
            internal PostalMasksRow(DataRowBuilder builder) : base(builder) { }

            public string CountryCode => (string)this["CountryCode"];
            public string PostalMask => (string)this["PostalMask"];
        }
    }
}
