/*
 * Kinds of data an import targets, one value per category.
 */
namespace PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels
{
    public enum ImportType
    {
        AddressBook,
        Boxes,
        Templates,
        Articles
    }

}
