/*
 * Reads the scale on demand and exposes an event whose handlers receive scale arguments.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public delegate void ScaleReadEvent(ScaleEventArgs e);

    public interface IScaleService
    {
        ScaleResults ReadScale();
        event ScaleReadEvent ReadScaleEvent;
    }
}
