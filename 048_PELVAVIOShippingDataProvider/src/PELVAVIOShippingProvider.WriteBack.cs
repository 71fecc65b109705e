/*
 * Returns the shipment write-back records that match a caller's scope and search criteria, sorted
 * by process time. The rows are first limited to a scope: rows owned by the given user, rows in
 * any of the given groups and, on request, global rows. Each search criterion is then ANDed onto
 * that scope with LinqKit's PredicateBuilder. The combined predicate is compiled and run over
 * PELVAVIOShipmentItemsNoXML, and each matching row is converted by FormatItemNoXML. Errors raised
 * once the query stage starts are not thrown: they come back in the DatabaseMessage with Status
 * false and are logged.
 */
#region Directives

using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Encryption;
using PELVAVIO.Shipping.BusinessObjects;
using static PriraVik.BusinessObjects.EnumNames;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using LinqKit;
using Strings = PELVAVIO.Shipping.BusinessObjects.Strings;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using PELVAVIOAddressTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes;

#endregion

namespace PELVAVIO.Shipping.DataProvider
{
    public partial class PELVAVIOShippingProvider : ITNTShippingProvider
    {
        #region Shipping Writeback Methods

        /// <summary>
        /// Gets list of shipments for writing back
        /// </summary>
        /// <returns></returns>
        public async Task<DatabaseMessage<List<ShipmentWriteBackInformation>>> GetShipmentWriteBackInformation(string _DataProviderKey, List<ShipmentSearchCriteria> criteria, List<int> Groups, int? User, bool returnGlobals)
        {
            // UserID copies the nullable User parameter, and the user-scope lambda below captures
            // this local, so its value is read each time the compiled predicate tests a row.
            int? UserID = User;
            DatabaseMessage<List<ShipmentWriteBackInformation>> Results = new DatabaseMessage<List<ShipmentWriteBackInformation>>();
            // ex stays null unless the query stage throws. The check after the try block uses it
            // to choose between the failure and success shapes of Results, so an exception caught
            // there becomes Status false instead of reaching the caller.
            Exception ex = null;
            List<ShipmentWriteBackInformation> tShipments = new List<ShipmentWriteBackInformation>();
            // search starts as an always-true predicate so that each criterion can be ANDed onto
            // it; the scope predicate is ANDed in before any criterion is added.
            Expression<Func<PELVAVIOShipmentItemNoXML, bool>> search = PredicateBuilder.True<PELVAVIOShipmentItemNoXML>();
            // GroupSearch starts as always-false so that the scope parts can be ORed onto it. If
            // UserID is null, Groups is empty and returnGlobals is false, it stays false, the
            // final predicate rejects every row, and the call succeeds with an empty list.
            Expression<Func<PELVAVIOShipmentItemNoXML, bool>> GroupSearch = PredicateBuilder.False<PELVAVIOShipmentItemNoXML>();
            if (UserID.HasValue)
            {
                // Rows owned by the given user are in scope whatever their GroupID is.
                GroupSearch = PredicateBuilder.Or<PELVAVIOShipmentItemNoXML>(GroupSearch, d => d.UserID == UserID.Value);
            }
            // Groups must not be null. This check sits before the try block, so a null list throws
            // straight to the caller instead of coming back as a failed DatabaseMessage.
            if (Groups.Count > 0)
            {
                // The group terms are ORed into their own false-seeded predicate and then ORed in
                // as one unit. For example, Groups 3 and 7 add GroupID == 3 || GroupID == 7 to the
                // scope.
                Expression<Func<PELVAVIOShipmentItemNoXML, bool>> tGroupSearch = PredicateBuilder.False<PELVAVIOShipmentItemNoXML>();
                foreach (int g in Groups)
                {
                    // Each lambda captures its own g, because a foreach iteration variable is a
                    // new variable on every pass. Every group ID therefore keeps its own value
                    // instead of all of them seeing the last one.
                    tGroupSearch = PredicateBuilder.Or<PELVAVIOShipmentItemNoXML>(tGroupSearch, d => d.GroupID == g);
                }
                GroupSearch = PredicateBuilder.Or<PELVAVIOShipmentItemNoXML>(GroupSearch, tGroupSearch);
            }
            if (returnGlobals)
            {
                // Global rows are those whose GroupID and UserID are both null. A row with a null
                // group but a user set is not global, and it is in scope only through the user
                // term.
                Expression<Func<PELVAVIOShipmentItemNoXML, bool>> tGlobals = PredicateBuilder.True<PELVAVIOShipmentItemNoXML>();
                tGlobals = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(tGlobals, d => d.GroupID == null);
                tGlobals = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(tGlobals, d => d.UserID == null);
                GroupSearch = PredicateBuilder.Or<PELVAVIOShipmentItemNoXML>(GroupSearch, tGlobals);
            }
            // Every criterion below is ANDed after this point, so no criterion can widen the
            // result beyond the user, group and global scope.
            search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, GroupSearch);
            try
            {
                // The context is opened on the class's Connection and disposed when this block
                // ends. Rows are read and passed through FormatItemNoXML inside the block, so the
                // formatting runs while the context is still open.
                using (PELVAVIOShippingNoXMLEntities tShippingEntity = new PELVAVIOShippingNoXMLEntities(Connection))
                {
                    // A null criteria list throws here, inside the try, and is reported as a
                    // failed result. A criterion whose searchField or qualifier matches no case
                    // below adds no condition.
                    foreach (ShipmentSearchCriteria c in criteria)
                    {
                        // value is the trimmed, upper-cased text of value1, and most text cases
                        // compare against it. It stays empty when value1 is null or its ToString
                        // throws. Then Equal matches only blank columns, while StartsWith,
                        // EndsWith and Contains match any column that is not null.
                        string value = "";
                        try
                        {
                            if (c.value1 != null)
                                value = c.value1.ToString().Trim().ToUpper();
                        }
                        catch (Exception)
                        {

                        }
                        switch (c.searchField)
                        {
                            // The qualifier is ignored here and the match is always exact. Text
                            // that does not parse leaves id at 0, so a value such as abc filters
                            // on UserID == 0 instead of being skipped. id is declared inside the
                            // loop body, so each lambda captures its own copy.
                            case SearchType.UserID:
                                int id;
                                int.TryParse(value, out id);
                                search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.UserID == id);
                                break;
                            case SearchType.Entity:
                                // Enum.TryParse without the ignore-case flag is case sensitive, so
                                // a lower-case name adds no filter. A numeric string also parses,
                                // and the filter then compares AccountType with that digit text. A
                                // null value1 throws on ToString and ends the whole call as a
                                // failure.
                                PELVAVIOAccountType type = new PELVAVIOAccountType();
                                // Only names that parse as PELVAVIOAccountType add a filter, and
                                // NONE adds none. All the text qualifiers act as exact match. The
                                // comparison uses the raw value1, upper-cased but not trimmed.
                                if (Enum.TryParse<PELVAVIOAccountType>(c.value1.ToString(), out type))
                                {
                                    if (type != PELVAVIOAccountType.NONE)
                                    {
                                        switch (c.searchType)
                                        {
                                            case SearchQualifier.Equal:
                                            case SearchQualifier.StartsWith:
                                            case SearchQualifier.EndsWith:
                                            case SearchQualifier.Contains:
                                                // The lambda captures c, not value, so
                                                // value1.ToString() is evaluated again for each row
                                                // that reaches this test.
                                                search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.AccountType.Trim().ToUpper() == c.value1.ToString().ToUpper());
                                                break;
                                            case SearchQualifier.NotEqual:
                                                search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.AccountType.Trim().ToUpper() != c.value1.ToString().ToUpper());
                                                break;
                                        }
                                    }
                                }
                                break;
                            case SearchType.UserName:
                                // The text fields from here on follow one pattern. The column is
                                // trimmed and upper-cased, then compared with value, which was
                                // trimmed and upper-cased the same way. For example, Equal with "
                                // ab " matches a stored "Ab  ".
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        // The predicate runs in memory, so if a row that reaches
                                        // this test has a null UserName, Trim throws. The whole
                                        // call then returns a failure instead of skipping that
                                        // row, and the same holds for the other text columns
                                        // below.
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.UserName.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.UserName.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        // Contains skips the Trim on the column but gives the same
                                        // result, because value is itself trimmed, so a match can
                                        // never begin or end inside leading or trailing spaces.
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.UserName.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.UserName.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.UserName.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            // AccountNumber uses the same trim and upper-case matching as
                            // UserName, so account numbers are compared case-insensitively as
                            // text, not as numbers.
                            case SearchType.Account:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.AccountNumber.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.AccountNumber.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.AccountNumber.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.AccountNumber.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.AccountNumber.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.Address1:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Address1.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Address1.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Address1.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Address1.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Address1.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.City:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.City.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.City.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.City.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.City.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.City.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.Company:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Company.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Company.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Company.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Company.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Company.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.Contact:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Contact.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Contact.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Contact.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Contact.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Contact.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.Country:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Country.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Country.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Country.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Country.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Country.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.IntegrationID:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.IntegrationID.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.IntegrationID.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.IntegrationID.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.IntegrationID.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.IntegrationID.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.ProcessTime:
                                // ProcessTime ignores the qualifier, and both bounds are
                                // inclusive. With value1 on day 3 and value2 on day 5 of a month,
                                // the window runs from 23:59:59 on day 2 to 23:59:59 on day 5. A
                                // row processed at exactly 23:59:59 on day 2 is included, and one
                                // at 23:59:59.5 on day 5 is not.
                                if (c.value1 != null && c.value2 != null)
                                {
                                    // Convert.ToDateTime reads the raw value1 and value2, not the
                                    // trimmed text. A string that is not a date throws, and that
                                    // ends the whole call as a failure.
                                    DateTime fromDate = Convert.ToDateTime(c.value1);
                                    DateTime toDate = Convert.ToDateTime(c.value2);
                                    //push the from date back by one day then add the time as midnight
                                    fromDate = fromDate.AddDays(-1);
                                    // Only the date part of each bound is kept; any time of day in
                                    // the input is replaced by 23:59:59.
                                    fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 23, 59, 59);
                                    //set the to date to the last minute of the day selected
                                    toDate = new DateTime(toDate.Year, toDate.Month, toDate.Day, 23, 59, 59);
                                    search = search.And(e => e.ProcessTime >= fromDate && e.ProcessTime <= toDate);
                                }
                                else
                                {
                                    // With only one bound, the window covers the single day of
                                    // whichever bound is set. For example, 5 March gives 4 March
                                    // 23:59:59 to 5 March 23:59:59. With neither bound set,
                                    // Convert.ToDateTime returns DateTime.MinValue for null.
                                    // AddDays(-1) on that value throws, and the outer catch
                                    // reports it as a failure.
                                    DateTime fromDate = Convert.ToDateTime(c.value1 ?? c.value2);
                                    fromDate = fromDate.AddDays(-1);
                                    fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 23, 59, 59);
                                    // toDate is exactly one day after the adjusted fromDate, so
                                    // both ends fall at 23:59:59. value2 alone therefore gives the
                                    // same one-day window as value1 alone.
                                    DateTime toDate = fromDate.AddDays(1);
                                    search = search.And(e => e.ProcessTime >= fromDate && e.ProcessTime <= toDate);
                                }
                                break;
                            case SearchType.Reference:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Reference.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Reference.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Reference.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Reference.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.Reference.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.Service:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                    case SearchQualifier.Equal:
                                    case SearchQualifier.Contains:
                                    case SearchQualifier.StartsWith:
                                        // Service compares against the raw value1, upper-cased but
                                        // not trimmed, while the column is trimmed. Input with
                                        // surrounding spaces, such as " X", therefore never
                                        // matches a stored "X". Every text qualifier except
                                        // NotEqual acts as an exact match.
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.ServiceType.Trim().ToUpper() == c.value1.ToString().ToUpper());
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.ServiceType.Trim().ToUpper() != c.value1.ToString().ToUpper());
                                        break;
                                }
                                break;
                            case SearchType.ShipDate:
                                DateTime LocalTime = new DateTime();
                                // A lower bound is added only for the Equal qualifier and only
                                // when value parses; other qualifiers and unparseable text add
                                // nothing. A date-only text parses to midnight, so ShipDate >=
                                // that value keeps the whole of that day and everything after.
                                if (c.searchType == SearchQualifier.Equal && DateTime.TryParse(value, out LocalTime))
                                {
                                    search = search.And(e => e.ShipDate >= LocalTime);
                                }
                                break;
                            case SearchType.ShipDateEnd:
                                DateTime LocalEndTime = new DateTime();
                                // Unlike ShipDate, this case adds its filter even when parsing
                                // fails. TryParse then leaves LocalEndTime at DateTime.MinValue,
                                // so only rows whose ShipDate equals that minimum pass.
                                if (c.searchType == SearchQualifier.Equal)
                                {
                                    DateTime.TryParse(value, out LocalEndTime);
                                    // A date-only end value parses to midnight, so rows shipped
                                    // later on that same day fail this test. Used together with a
                                    // ShipDate criterion, this gives an inclusive range.
                                    search = search.And(e => e.ShipDate <= LocalEndTime);
                                }
                                break;
                            case SearchType.Status:
                                ShipmentStatus status;
                                // The TryParse result is not checked. Text that is not a
                                // ShipmentStatus name leaves status at the enum's zero value, and
                                // the filter is still added for that value. A null value1 throws
                                // here, and the call returns a failure.
                                Enum.TryParse<ShipmentStatus>(c.value1.ToString(), out status);
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                    case SearchQualifier.Equal:
                                    case SearchQualifier.Contains:
                                    case SearchQualifier.StartsWith:
                                        // Rows hold the status as text, so the parsed enum is
                                        // turned back into a string by MemberName for each tested
                                        // row and compared exactly. Every text qualifier except
                                        // NotEqual acts as Equal.
                                        search = search.And(e => e.ShipmentStatus == status.MemberName());
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = search.And(e => e.ShipmentStatus != status.MemberName());
                                        break;
                                }
                                break;
                            case SearchType.ConsignmentNumber:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.ConsignmentNumber.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.ConsignmentNumber.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.ConsignmentNumber.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.ConsignmentNumber.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.ConsignmentNumber.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.PostalCode:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.PostalCode.Trim().ToUpper().EndsWith(value));
                                        break;
                                    case SearchQualifier.Equal:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.PostalCode.Trim().ToUpper() == value);
                                        break;
                                    case SearchQualifier.Contains:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.PostalCode.ToUpper().Contains(value));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.PostalCode.Trim().ToUpper() != value);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        search = PredicateBuilder.And<PELVAVIOShipmentItemNoXML>(search, e => e.PostalCode.Trim().ToUpper().StartsWith(value));
                                        break;
                                }
                                break;
                            case SearchType.ShipmentServiceTypeGrouping:
                                SearchServiceGroupingType searchType = new SearchServiceGroupingType();
                                // Grouping values that do not parse add no filter, and ALL adds
                                // none either. DOMESTIC and INTERNATIONAL exclude RETURN and
                                // RALRINIA rows. The RALRINIA case excludes the same two types but
                                // ignores Domestic.
                                if (Enum.TryParse<SearchServiceGroupingType>(c.value1.ToString(), out searchType))
                                {
                                    switch (searchType)
                                    {
                                        case SearchServiceGroupingType.All:
                                            break;
                                        case SearchServiceGroupingType.Domestic:
                                            // ShipmentType is upper-cased but not trimmed, so a
                                            // padded value such as "RETURN " counts as neither
                                            // RETURN nor RALRINIA here, and such a row stays in
                                            // the Domestic or International result.
                                            search = search.And(e => e.Domestic == true && e.ShipmentType.ToUpper() != "RETURN" && e.ShipmentType.ToUpper() != "RALRINIA");
                                            break;
                                        case SearchServiceGroupingType.International:
                                            search = search.And(e => e.Domestic == false && e.ShipmentType.ToUpper() != "RETURN" && e.ShipmentType.ToUpper() != "RALRINIA");
                                            break;
                                        case SearchServiceGroupingType.OutboundOnly:
                                            search = search.And(e => e.ShipmentType.ToUpper() != "RETURN" && e.ShipmentType.ToUpper() != "RALRINIA");
                                            break;
                                        case SearchServiceGroupingType.RalriNia:
                                            search = search.And(e => e.ShipmentType.ToUpper() == "RALRINIA");
                                            break;
                                        case SearchServiceGroupingType.Returns:
                                            search = search.And(e => e.ShipmentType.ToUpper() == "RETURN");
                                            break;
                                    }
                                }
                                break;
                            case SearchType.SenderID:
                                // SenderID ignores the qualifier and always matches exactly. The
                                // second Trim and ToUpper on value change nothing, because value
                                // was already trimmed and upper-cased, and an empty value matches
                                // only blank sender IDs.
                                search = search.And(e => e.SenderID.Trim().ToUpper() == value.Trim().ToUpper());
                                break;
                        }
                    }
                    string ddd = "";
                    // search.Compile() turns the expression into a delegate, so Where binds to the
                    // LINQ to Objects overload. The set is enumerated and each row is tested in
                    // process. The ANDed conditions short-circuit, so a row that fails an earlier
                    // criterion never reaches the later lambdas.
                    var t = tShippingEntity.PELVAVIOShipmentItemsNoXML.Where(search.Compile()).Select(s => s);
                    // ToList runs the enumeration synchronously before Task.FromResult wraps the
                    // list, so the await completes at once and the read blocks the calling thread.
                    List<PELVAVIOShipmentItemNoXML> tShipItems = await System.Threading.Tasks.Task.FromResult(t.ToList());
                    ddd = t.ToString();
                    System.Diagnostics.Trace.WriteLine(ddd);
                    if (tShipItems != null)
                    {
                        foreach (PELVAVIOShipmentItemNoXML shipItem in tShipItems)
                        {
                            // An exception from FormatItemNoXML is caught like a query failure.
                            // One row that cannot be converted therefore fails the whole call, and
                            // no partial list is returned.
                            tShipments.Add(FormatItemNoXML(shipItem));
                        }
                    }
                    ddd = null;
                    t = null;
                    tShipItems = null;
                }
            }
            catch (Exception ex1)
            {
                ex = ex1;
            }
            if (ex != null)
            {

                Results.Status = false;
                // Message holds only the top-level exception text, and DetailedError holds
                // FormatException's rendering of the exception. Result is not assigned on this
                // path, so callers should check Status before reading it.
                Results.Message = "Error getting shipments: " + Environment.NewLine + ex.Message;
                Results.DetailedError = FormatException(ex);
                LogItem("Shipments Select: " + ex.Message, Priority.Normal, TraceEventType.Error, 2);
            }
            else
            {
                Results.Status = true;
                Results.Message = "Get records complete";
                // The list is sorted ascending on each converted item's ProcessTime. OrderBy is
                // stable, so items with equal times keep the order in which the rows were read.
                Results.Result = tShipments.OrderBy(k => k.ProcessTime).ToList();
            }
            return Results;
        }

        #endregion

    }
}
