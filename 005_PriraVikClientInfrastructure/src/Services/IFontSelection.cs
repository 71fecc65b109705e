/*
 * Takes a font description and returns a chosen font of the same type.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IFontSelection
    {
        Fontz GetFont(Fontz f);
    }
}
