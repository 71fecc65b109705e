/*
 * Carries the outcome of one database call: an error flag and message, a table or scalar result,
 * and the SQL text. Setters are internal, so only this assembly fills it, and every member starts
 * non-null.
 */
using System;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class DatabaseResults
    {

        public Boolean Error { get; internal set; }
        public string Message { get; internal set; }
        public System.Data.DataTable SearchResults { get; internal set; }
        public object ScalarResults { get; internal set; }
        public string SQL { get; internal set; }

        public DatabaseResults()
        {
            this.Error = false;
            this.Message = "";
            this.SearchResults = new System.Data.DataTable();
            this.ScalarResults = "";
            this.SQL = "";
        }

    }
}
