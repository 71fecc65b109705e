/*
 * Prism composite event whose payload is any object, identified by this type.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Label.PaperLabelDesigner
{
	public class EditItemEvent : CompositePresentationEvent<object>
	{
		public EditItemEvent()
		{ }
	}
}
