/*
 * Reuses MainView unchanged under ITemplateEditView, and its empty constructor implicitly runs
 * MainView's constructor, which loads MainView's XAML.
 */
namespace PELVAVIO.Shipping.GUI.Views
{
    public class TemplateEditView : MainView, ITemplateEditView
    {
        public TemplateEditView()
        {
        }
    }
}
