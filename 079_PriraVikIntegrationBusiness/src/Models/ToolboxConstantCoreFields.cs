/*
 * Adds a fixed set of Toolbox⇒-prefixed columns to a DataTable and fills every row with context
 * values. These values are the current sender, the Windows user and machine, the authenticated
 * user and group, the selected integration profile, the current date and time, and a data source
 * name and file name. The sender, user and profile services are resolved from the Unity container
 * once per call, before the row loop. Each column name is a constant built from one shared prefix.
 */
using System;
using System.Data;
using System.Linq;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using Unity;

namespace PriraVik.Integration.Business.Models
{
    public static class ToolboxConstantCoreFields
    {
        /// <summary>
        /// Holds the same text as _startTag; ToolboxDataSourceColumnStart returns it.
        /// </summary>
        static string _st = "Toolbox⇒";

        /// <summary>
        /// Returns the prefix that every core column name starts with.
        /// </summary>
        public static string ToolboxDataSourceColumnStart
        {
            get { return _st;  }
        }

        /// <summary>
        /// Adds the core toolbox fields to a data table and fills them for every row
        /// </summary>
        public static void AddCoreToolboxData(System.Data.DataTable data, string dataSourceName, string dataSourceFileName, IUnityContainer container)
        {
            // Note: If you change these, you are likely to screw up the distributed mapping files where the
            // column ordinals are used
            if (data.Columns.Contains(LTLAccount))
            {
                // The LTL account column is treated as the marker for an already processed table,
                // so a second call adds and fills nothing. A table that has this column but lacks
                // the others is left as it is.
                return;
            }

            // Columns are appended in this sequence, so in a table that has none of them they take
            // the next ordinals in this order.
            if (!data.Columns.Contains(SenderName))
            {
                data.Columns.Add(SenderName);
            }

            if (!data.Columns.Contains(SenderAccount))
            {
                data.Columns.Add(SenderAccount);
            }

            if (!data.Columns.Contains(UserName))
            {
                data.Columns.Add(UserName);
            }

            if (!data.Columns.Contains(ComputerName))
            {
                data.Columns.Add(ComputerName);
            }

            if (!data.Columns.Contains(GroupName))
            {
                data.Columns.Add(GroupName);
            }

            if (!data.Columns.Contains(ToolboxUserName))
            {
                data.Columns.Add(ToolboxUserName);
            }

            // This point is reached only when the column is absent, so LTLAccount is always added
            // here, seventh in the sequence.
            if (!data.Columns.Contains(LTLAccount))
            {
                data.Columns.Add(LTLAccount);
            }

            if (!data.Columns.Contains(IntegrationProfileName))
            {
                data.Columns.Add(IntegrationProfileName);
            }

            if (!data.Columns.Contains(CurrentDate))
            {
                data.Columns.Add(CurrentDate);
            }

            if (!data.Columns.Contains(CurrentTime))
            {
                data.Columns.Add(CurrentTime);
            }

            if (!data.Columns.Contains(ImportDataSourceName))
            {
                data.Columns.Add(ImportDataSourceName);
            }

            if (!data.Columns.Contains(DataSourceFileName))
            {
                data.Columns.Add(DataSourceFileName);
            }

            // Both default to empty, so an unauthenticated user, or one without a parent group,
            // leaves empty strings in these columns.
            string toolboxUserName = "";
            string groupName = "";

            // Resolved once and reused for every row; all rows get the same sender, user and
            // profile.
            ICurrentSender sender = container.Resolve<ICurrentSender>();
            IUser user = container.Resolve<IUser>();
            ISelectedIntegration integrationProfile = container.Resolve<ISelectedIntegration>();

            if (user.IsAuthenticated)
            {
                toolboxUserName = user.UserName;
                if (user.ParentGroup != null)
                {
                    groupName = user.ParentGroup.GroupName;
                }
            }

            // An empty table gets the columns but no values.
            foreach (DataRow row in data.Rows)
            {
                // Sender, user, profile and time values are written unconditionally, overwriting
                // anything a pre-existing column held.
                row[SenderName] = sender.CurrentSender.Name;
                row[SenderAccount] = sender.CurrentSender.AccountNumber;
                row[UserName] = Environment.UserName;
                row[ComputerName] = Environment.MachineName;
                row[GroupName] = groupName;
                row[ToolboxUserName] = toolboxUserName;
                row[LTLAccount] = sender.CurrentSender.LTLAccountNumber;
                row[IntegrationProfileName] = integrationProfile.Name;
                // The / and : in these formats are the current culture's date and time separators,
                // and HH is a 24-hour clock. DateTime.Now is read separately for each cell, so
                // date and time can straddle midnight.
                row[CurrentDate] = DateTime.Now.ToString("MM/dd/yyyy");
                row[CurrentTime] = DateTime.Now.ToString("HH:mm:ss");

                //if blank use input file name value. This is for direct export mappings only.
                if (row[ImportDataSourceName] == null || row[ImportDataSourceName].ToString().Trim() == "")
                    row[ImportDataSourceName] = dataSourceName;

                // A freshly added column holds DBNull, whose ToString is empty, so the trim test
                // catches it. A non-blank value already in the row is kept.
                if (row[DataSourceFileName] == null || row[DataSourceFileName].ToString().Trim() == "")
                    row[DataSourceFileName] = dataSourceFileName;
            }
        }

        /// <summary>
        /// The prefix shared by every column name; it has the same text as _st.
        /// </summary>
        private const string _startTag = "Toolbox⇒";

        public const string SenderName = _startTag + "SenderName";

        public const string SenderAccount = _startTag + "SenderAccount";

        /// <summary>
        /// The constant is UserName but its value ends in WindowsUserName; cells hold
        /// Environment.UserName.
        /// </summary>
        public const string UserName = _startTag + "WindowsUserName";

        public const string ComputerName = _startTag + "WindowsComputerName";

        /// <summary>
        /// Filled with the authenticated user's parent group name, or left empty.
        /// </summary>
        public const string GroupName = _startTag + "ToolboxGroupName";

        /// <summary>
        /// Used to be usernmae, this is the toolroom username
        /// </summary>
        public const string ToolboxUserName = _startTag + "ToolboxUserName";

        /// <summary>
        /// Also the marker column checked at the top of AddCoreToolboxData.
        /// </summary>
        public const string LTLAccount = _startTag + "SenderLTLAccount";

        /// <summary>
        /// Integration Profile Name
        /// </summary>
        public const string IntegrationProfileName = _startTag + "LinkProfileName";

        /// <summary>
        /// Holds the fill-time date in MM/dd/yyyy form.
        /// </summary>
        public const string CurrentDate = _startTag + "CurrentImportDate";

        public const string CurrentTime = _startTag + "CurrentImportTime";

        /// <summary>
        /// Filled from the dataSourceName argument only when the row has no non-blank value.
        /// </summary>
        public const string ImportDataSourceName = _startTag + "ImportDataSourceName";

        public const string DataSourceFileName = _startTag + "ImportDataSourceFileName";


    }
}
