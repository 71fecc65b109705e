/*
 * Describes one validation error with code, texts, category and a flag named PreventLabelAlways;
 * the constructor sets ErrorCode to "-1", every text to empty, Category to None and the flag to
 * false.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    [System.Serializable]
    public class ValidationErrorItem
    {
        public string ErrorCode { get; set; }
        public string Description { get; set; }
        public string DefaultMessage { get; set; }
        public string Resolution { get; set; }
        public ValidationErrorCategory Category { get; set; }
        public bool PreventLabelAlways { get; set; }
        public ValidationErrorItem()
        {
            ErrorCode = "-1";
            Description = "";
            Category = ValidationErrorCategory.None;
            PreventLabelAlways = false;
            DefaultMessage = "";
            Resolution = "";
        }
    }
}
