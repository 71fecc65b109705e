/*
 * Represents one row of a batch results grid, pairing the mapped request with the upload reply,
 * the row index and the imported raw values. Status and Message are worked out from the reply when
 * read, and ImportValuesToExportOrPrint flattens the imported values into a dictionary for print
 * and export.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Enums;
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    public class ReturnsBatchReply
    {
        public ReturnsBatchReply()
        {
            // Each instance gets a fresh GUID string, so rows stay distinct even when all their
            // other values match.
            UniqueID = Guid.NewGuid().ToString();
            RowIndex = 0;
            // Defaults are non-null objects, so the Status and Message getters see a reply unless
            // a caller assigns null.
            InputObject = new ReturnBatchRequest();
            Reply = new ReturnsTechUploadReply();
            ImportedData = new List<BatchImportedValue>();

        }

        private string _UniqueID;
        public string UniqueID
        {
            get
            {
                return _UniqueID;
            }
            set
            {
                _UniqueID = value;
            }
        }

        private int _RowIndex;

        [Description("Row Index")]
        public int RowIndex
        {
            get
            {
                return _RowIndex;
            }
            set
            {
                _RowIndex = value;
            }
        }

        private ReturnBatchRequest _InputObject;
        [Description("Batch Mapped Values")]
        public ReturnBatchRequest InputObject
        {
            get
            {
                return _InputObject;
            }
            set
            {
                _InputObject = value;
            }
        }

        private ReturnsTechUploadReply _Reply;

        [Description("Output Object")]
        public ReturnsTechUploadReply Reply
        {
            get
            {
                return _Reply;
            }
            set
            {
                _Reply = value;
            }
        }

        public List<BatchImportedValue> ImportedData { get; set; }

        UploadStatus _Status = UploadStatus.Success;

        [Description("Upload Status")]
        public UploadStatus Status
        {
            get
            {
                // A reply flagged as an error overrides any stored status; for example, a stored
                // Success with Reply.Error true reads as Error.
                if (Reply != null && Reply.Error)
                    return UploadStatus.Error;
                else
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }

        string _Message = "";

        [Description("Message")]
        public string Message
        {
            get
            {
                // Reading returns the reply's message, or fixed text when Reply is null; the
                // setter writes only to _Message.
                if (_Reply == null)
                    return "Reply not returned";
                else
                return _Reply.Message;
            }
            set
            {
                _Message = value;
            }
        }



        /// <summary>
        /// used by print & export imported data
        /// </summary>
        public Dictionary<string, object> ImportValuesToExportOrPrint
        {
            get
            {
                Dictionary<string, object> outgoingvalues = new Dictionary<string, object>();

                if (ImportedData != null)
                {
                    foreach (BatchImportedValue v in ImportedData)
                    {
                        // Keys are descriptions, so with duplicates the first value wins and later
                        // ones are dropped; a null ImportedData yields an empty dictionary.
                        if (!outgoingvalues.ContainsKey(v.Description))
                        {
                            outgoingvalues.Add(v.Description, v.Value);
                        }
                    }
                }


                return outgoingvalues;
            }
        }



    }
}
