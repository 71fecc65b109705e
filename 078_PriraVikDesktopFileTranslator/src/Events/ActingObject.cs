/*
 * Empty type that both file-translation events report as their acting object.
 */
namespace PriraVik.Desktop.File.Translator.Events
{
    public class ActingObject
    {
    }
}
