using System;

// The list manager contract and its data, which 104's large batch resolves from the transaction
// store and this module implements. No folder holds the PriraVik.LargeBatch.BusinessObjects
// namespace; the members are those that 104 and 120 use.
namespace PriraVik.LargeBatch.BusinessObjects.SALM
{
    /// <summary>
    /// One reference definition of a large batch's list manager table, and the reference types it
    /// is valid for. Status "U" uploads it; any other status deletes it.
    /// </summary>
    [Serializable]
    public class Reference
    {
        public string ReferenceID { get; set; }
        public string ReferenceDescription { get; set; }
        public bool YourReference { get; set; }
        public bool DeptNumber { get; set; }
        public bool InvoiceNumber { get; set; }
        public bool PONumber { get; set; }
        public string Status { get; set; }

        public Reference()
        {
            ReferenceID = "";
            ReferenceDescription = "";
            Status = "";
        }
    }

    /// <summary>
    /// The outcome of one list manager upload or delete: the reference it was for and the error,
    /// if any.
    /// </summary>
    [Serializable]
    public class ListManagerData
    {
        public Reference Reference { get; set; }
        public bool ErrorFlag { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorCode { get; set; }

        public ListManagerData()
        {
            Reference = new Reference();
            ErrorMessage = "";
            ErrorCode = "";
        }

        /// <summary>
        /// Wraps one imported reference with no error yet.
        /// </summary>
        public ListManagerData(Reference reference)
            : this()
        {
            Reference = reference;
        }
    }
}

namespace PriraVik.LargeBatch.BusinessObjects.Services
{
    using PriraVik.LargeBatch.BusinessObjects.SALM;

    /// <summary>
    /// Uploads or deletes one list manager reference for the current sender.
    /// </summary>
    public interface IListManagerService
    {
        ListManagerData UploadReference(Reference reference);
        ListManagerData DeleteReference(string referenceID);
    }
}
