using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PriraVik.Transaction.WebServices.Tracking
{
    /// <summary>
    /// Writes a plain PDF document holding a message, for the SPOD and freight downloads to hand
    /// back in place of a carrier document: one line of text per message line, long lines wrapped,
    /// as many letter-size pages as the text needs, in the PDF standard Helvetica font.
    /// </summary>
    public static class ErrorPDF
    {
        private const int LinesPerPage = 60;
        private const int CharactersPerLine = 95;

        public static byte[] WriteErrorPDF(string message)
        {
            List<string> lines = new List<string>();
            foreach (string raw in (message ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                string line = raw;
                while (line.Length > CharactersPerLine)
                {
                    lines.Add(line.Substring(0, CharactersPerLine));
                    line = line.Substring(CharactersPerLine);
                }
                lines.Add(line);
            }

            List<List<string>> pages = new List<List<string>>();
            for (int i = 0; i < lines.Count; i += LinesPerPage)
                pages.Add(lines.GetRange(i, Math.Min(LinesPerPage, lines.Count - i)));

            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content stream per page.
            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            StringBuilder kids = new StringBuilder();
            for (int p = 0; p < pages.Count; p++)
                kids.Append((4 + p * 2) + " 0 R ");
            objects.Add("<< /Type /Pages /Kids [" + kids.ToString().Trim() + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            foreach (List<string> page in pages)
            {
                int contentNumber = objects.Count + 2;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + contentNumber + " 0 R >>");
                StringBuilder text = new StringBuilder("BT /F1 10 Tf 12 TL 40 750 Td\n");
                foreach (string line in page)
                    text.Append("(" + Escape(line) + ") '\n");
                text.Append("ET");
                objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
            }

            Encoding encoding = Encoding.GetEncoding(1252);
            using (MemoryStream output = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                Write(output, encoding, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(output.Position);
                    Write(output, encoding, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = output.Position;
                StringBuilder table = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                    table.Append(offset.ToString("0000000000") + " 00000 n \n");
                table.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                Write(output, encoding, table.ToString());
                return output.ToArray();
            }
        }

        private static string Escape(string line)
        {
            return line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ");
        }

        private static void Write(Stream output, Encoding encoding, string text)
        {
            byte[] bytes = encoding.GetBytes(text);
            output.Write(bytes, 0, bytes.Length);
        }
    }
}
