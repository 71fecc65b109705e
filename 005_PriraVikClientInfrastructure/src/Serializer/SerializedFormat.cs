/*
 * Picks binary or document serialization; Binary is 0 and Document is 1.
 */
namespace PriraVik.Client.Infrastructure.Serializer
{
    public enum SerializedFormat { Binary, Document };
}
