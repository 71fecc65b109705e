/*
 * Template actions: None is 0 and Add takes 1 implicitly, while Remove is set to 3, so no member
 * has value 2.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum ActionType
    {
        None,
        Add,
        Remove = 3
    }
}
