/*
 * Lists the kinds of input control a setting can be edited with.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public enum EDISettingControlType
    {
        TextBox,
        PasswordBox,
        FileBrowser,
        FolderBrowser,
        CheckBox,
        DropDownList
    }
}
