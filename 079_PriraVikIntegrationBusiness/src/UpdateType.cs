/*
 * Four update modes: None, Update, Insert and InsertSplit.
 */
namespace PriraVik.Integration.Business
{
    public enum UpdateType
    {
        None,
        Update,
        Insert,
        InsertSplit
    }
}
