using System;
using System.Linq;
using System.Linq.Expressions;
using PELVAVIO.Shipping.BusinessObjects;
using static PriraVik.BusinessObjects.EnumNames;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;

namespace PELVAVIO.Shipping.DataProvider
{
    public partial class PELVAVIOShippingProvider
    {
        /// <summary>
        /// Narrows a shipment query by every criterion of a search: GetAsync returns the rows that meet them all.
        /// </summary>
        private IQueryable<PELVAVIOShipmentItem> addSearchFilters(IQueryable<PELVAVIOShipmentItem> query, System.Collections.Generic.List<ShipmentSearchCriteria> criteria)
        {
            foreach (ShipmentSearchCriteria criterion in criteria)
                query = addSearchFilters(query, criterion);
            return query;
        }

        /// <summary>
        /// Narrows a shipment query by one search criterion, as the search above applies each criterion in
        /// turn: text fields compare upper-cased (and trimmed, except for Contains) with the
        /// criterion's qualifier; ShipDate and ShipDateEnd give the first and last ship date;
        /// Status compares the stored status name; UserID and GroupID the owner. Fields the shipment
        /// table does not hold leave the query as it is.
        /// </summary>
        private IQueryable<PELVAVIOShipmentItem> addSearchFilters(IQueryable<PELVAVIOShipmentItem> query, ShipmentSearchCriteria criterion)
        {
            if (criterion == null) return query;
            string value = criterion.value1 == null ? "" : criterion.value1.ToString().Trim().ToUpper();
            switch (criterion.searchField)
            {
                case SearchType.ConsignmentNumber: return Text(query, e => e.ConsignmentNumber, criterion.searchType, value);
                case SearchType.IntegrationID: return Text(query, e => e.IntegrationID, criterion.searchType, value);
                case SearchType.Reference: return Text(query, e => e.Reference, criterion.searchType, value);
                case SearchType.Company: return Text(query, e => e.Company, criterion.searchType, value);
                case SearchType.Contact: return Text(query, e => e.Contact, criterion.searchType, value);
                case SearchType.Address1: return Text(query, e => e.Address1, criterion.searchType, value);
                case SearchType.City: return Text(query, e => e.City, criterion.searchType, value);
                case SearchType.PostalCode: return Text(query, e => e.PostalCode, criterion.searchType, value);
                case SearchType.Country: return Text(query, e => e.Country, criterion.searchType, value);
                case SearchType.Account: return Text(query, e => e.AccountNumber, criterion.searchType, value);
                case SearchType.Entity: return Text(query, e => e.AccountType, criterion.searchType, value);
                case SearchType.Service: return Text(query, e => e.ServiceType, criterion.searchType, value);
                case SearchType.UserName: return Text(query, e => e.UserName, criterion.searchType, value);
                case SearchType.SenderID: return Text(query, e => e.SenderID, criterion.searchType, value);
                case SearchType.ShipDate:
                    DateTime start;
                    return DateTime.TryParse(value, out start) ? query.Where(e => e.ShipDate >= start) : query;
                case SearchType.ShipDateEnd:
                    DateTime end;
                    return DateTime.TryParse(value, out end) ? query.Where(e => e.ShipDate <= end) : query;
                case SearchType.Status:
                    ShipmentStatus status;
                    if (!Enum.TryParse(value, true, out status)) return query;
                    string name = status.MemberName();
                    return criterion.searchType == SearchQualifier.NotEqual ? query.Where(e => e.ShipmentStatus != name) : query.Where(e => e.ShipmentStatus == name);
                case SearchType.UserID:
                    int user;
                    return int.TryParse(value, out user) ? query.Where(e => e.UserID == user) : query;
                case SearchType.ShipmentServiceTypeGrouping:
                    // As the history search of the shipments without XML: All adds no filter.
                    SearchServiceGroupingType grouping;
                    if (!Enum.TryParse(value, true, out grouping)) return query;
                    switch (grouping)
                    {
                        case SearchServiceGroupingType.Domestic: return query.Where(e => e.Domestic == true && e.ShipmentType.ToUpper() != "RETURN" && e.ShipmentType.ToUpper() != "RALRINIA");
                        case SearchServiceGroupingType.International: return query.Where(e => e.Domestic == false && e.ShipmentType.ToUpper() != "RETURN" && e.ShipmentType.ToUpper() != "RALRINIA");
                        case SearchServiceGroupingType.OutboundOnly: return query.Where(e => e.ShipmentType.ToUpper() != "RETURN" && e.ShipmentType.ToUpper() != "RALRINIA");
                        case SearchServiceGroupingType.RalriNia: return query.Where(e => e.ShipmentType.ToUpper() == "RALRINIA");
                        case SearchServiceGroupingType.Returns: return query.Where(e => e.ShipmentType.ToUpper() == "RETURN");
                        default: return query;
                    }
                case SearchType.GroupID:
                    int group;
                    return int.TryParse(value, out group) ? query.Where(e => e.GroupID == group) : query;
                default:
                    return query;
            }
        }

        private static IQueryable<PELVAVIOShipmentItem> Text(IQueryable<PELVAVIOShipmentItem> query, Expression<Func<PELVAVIOShipmentItem, string>> field, SearchQualifier qualifier, string value)
        {
            Expression<Func<string, bool>> test;
            switch (qualifier)
            {
                case SearchQualifier.NotEqual: test = s => s.Trim().ToUpper() != value; break;
                case SearchQualifier.StartsWith: test = s => s.Trim().ToUpper().StartsWith(value); break;
                case SearchQualifier.EndsWith: test = s => s.Trim().ToUpper().EndsWith(value); break;
                case SearchQualifier.Contains: test = s => s.ToUpper().Contains(value); break;
                default: test = s => s.Trim().ToUpper() == value; break;
            }
            // Applies the test to the chosen column: e => test(field(e)).
            var e0 = field.Parameters[0];
            var body = new ParameterReplacer(test.Parameters[0], field.Body).Visit(test.Body);
            return query.Where(Expression.Lambda<Func<PELVAVIOShipmentItem, bool>>(body, e0));
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly Expression _to;

            public ParameterReplacer(ParameterExpression from, Expression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == _from ? _to : base.VisitParameter(node);
            }
        }
    }
}
