/*
 * An upload's outcome: a message, an error flag and a status, starting as empty, false and None.
 * The flag and the status are separate fields and are set independently.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Enums;
using System;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    [Serializable]
    public class ReturnsTechUploadReply
    {
        public string Message { get; set; }
        public bool Error { get; set; }
        public UploadStatus Status { get; set; }

        public ReturnsTechUploadReply()
        {
            Message = "";
            Error = false;
            Status = UploadStatus.None;
        }
    }
}
