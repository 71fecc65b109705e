// Stand-in for the dimensioning systems' file parsers (DMS and SPK), which no folder holds, and for the
// layout of the files they read, which no folder shows. Both parsers read this one plain layout:
//
//   one package a line, fields separated by commas:
//   barcode,length,width,height,weight,local date-time
//   e.g.  794612345678,12.5,8,4.25,3.1,2016-09-12 14:05:30
//
// Numbers use a point as the decimal mark; the date-time is any form the invariant culture reads
// (yyyy-MM-dd HH:mm:ss above). Blank lines are skipped; any other line that does not hold the six fields
// stops the parse with its line number.
using System;
using System.Globalization;
using PriraVik.Beacon.BusinessObjects;

namespace PriraVik.Beacon.Parsers.File
{
    /// <summary>Reads a dimensioning system's file, one package a line, into a ParsedFile.</summary>
    public abstract class DimensionFileParser : IBeaconFileParser
    {
        public abstract string ParserName { get; }

        public ParsedFile ParseFile(string fileName)
        {
            ParsedFile file = new ParsedFile { FileName = fileName };
            int number = 0;
            foreach (string line in System.IO.File.ReadAllLines(fileName))
            {
                number++;
                if (line.Trim().Length == 0) continue;
                file.Add(ParseLine(line, number));
            }
            return file;
        }

        private static ParsedDataElement ParseLine(string line, int number)
        {
            string[] fields = line.Split(',');
            if (fields.Length != 6)
                throw new FormatException("Line " + number + ": expected 6 comma-separated fields, found " + fields.Length + ".");
            try
            {
                ParsedDataElement element = new ParsedDataElement();
                element.SerialRecordNumber = number.ToString(CultureInfo.InvariantCulture);
                element.Barcodes.Add(new BarcodeData { BarcodeText = fields[0].Trim() });
                element.RecordBarcodeCount = 1;
                element.Length = double.Parse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture);
                element.Width = double.Parse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture);
                element.Height = double.Parse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture);
                element.Weight = double.Parse(fields[4], NumberStyles.Float, CultureInfo.InvariantCulture);
                element.UnitLocalTime = DateTime.Parse(fields[5].Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
                element.UnitLocalDate = element.UnitLocalTime.Date;
                return element;
            }
            catch (FormatException e)
            {
                throw new FormatException("Line " + number + ": " + e.Message, e);
            }
        }
    }

    /// <summary>The DMS dimensioning system's file parser.</summary>
    public class DMSParser : DimensionFileParser
    {
        public override string ParserName { get { return "DMS"; } }
    }

    /// <summary>The SPK dimensioning system's file parser.</summary>
    public class SPKParser : DimensionFileParser
    {
        public override string ParserName { get { return "SPK"; } }
    }
}
