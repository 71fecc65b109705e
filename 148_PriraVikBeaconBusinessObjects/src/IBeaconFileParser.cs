/*
 * Contract for parsers that read a named file into a ParsedFile.
 */
namespace PriraVik.Beacon.BusinessObjects
{
    public interface IBeaconFileParser
    {
        ParsedFile ParseFile(string fileName);
        string ParserName { get; }
    }
}
