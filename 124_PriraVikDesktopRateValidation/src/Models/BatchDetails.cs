/*
 * Carries a user profile and an upload-to-FACTOR flag for a batch.
 */
using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class BatchDetails
    {
        public Profile profile { get; set; }


        public bool UploadToFactor { get; set; }
    }
}
