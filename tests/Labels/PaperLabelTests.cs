using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using PriraVik.Label.PaperLabel;
using Xunit;
using LabelPoint = PriraVik.Label.PaperLabel.Point;

namespace PriraVik.Tests.Labels
{
    /// <summary>
    /// Label parts saved on a machine whose culture writes a decimal comma must load back with the
    /// same values, and a cloned page keeps the size it was loaded with. Only parts that need no
    /// WPF types are used, since the tests run on Mono.
    /// </summary>
    public class PaperLabelTests
    {
        private static string Write(Action<XmlWriter> write)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
            {
                write(w);
            }
            return sb.ToString();
        }

        private static XmlReader Reader(string xml)
        {
            XmlReader r = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
            r.MoveToContent();
            return r;
        }

        private static void InGermanCulture(Action run)
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                run();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void PositionKeepsFractionsUnderDecimalComma()
        {
            InGermanCulture(() =>
            {
                string xml = Write(w => new Position() { Top = 1.5, Left = 2.25 }.WriteXml(w));
                Position read = new Position();
                read.ReadXml(Reader(xml));
                Assert.Equal(1.5, read.Top);
                Assert.Equal(2.25, read.Left);
            });
        }

        [Fact]
        public void PointKeepsFractionsUnderDecimalComma()
        {
            InGermanCulture(() =>
            {
                string xml = Write(w => new LabelPoint() { X = 3.5, Y = 4.75 }.WriteXml(w));
                LabelPoint read = new LabelPoint();
                read.ReadXml(Reader(xml));
                Assert.Equal(3.5, read.X);
                Assert.Equal(4.75, read.Y);
            });
        }

        [Fact]
        public void RotationKeepsFractionsUnderDecimalComma()
        {
            InGermanCulture(() =>
            {
                Rotations r = new Rotations() { RotationAngle = 12.5 };
                r.RotationCenterPoint.X = 0.5;
                r.RotationCenterPoint.Y = 1.5;
                string xml = Write(w => r.WriteXml(w));
                Rotations read = new Rotations();
                read.ReadXml(Reader(xml));
                Assert.Equal(12.5, read.RotationAngle);
                Assert.Equal(0.5, read.RotationCenterPoint.X);
                Assert.Equal(1.5, read.RotationCenterPoint.Y);
            });
        }

        [Fact]
        public void BorderThicknessKeepsFractionsUnderDecimalComma()
        {
            InGermanCulture(() =>
            {
                Thicknezz read = new Thicknezz();
                read.ParseString(new Thicknezz(0.5, 1.5, 2.5, 3.5).FormatString());
                Assert.Equal(0.5, read.Left);
                Assert.Equal(1.5, read.Right);
                Assert.Equal(2.5, read.Bottom);
                Assert.Equal(3.5, read.Top);
            });
        }

        [Fact]
        public void ClonedPageKeepsLoadedSize()
        {
            PageSize page = new PageSize();
            page.ReadXml(Reader("<PageSize Width=\"4\" Height=\"6\" PageOrientation=\"Portrait\" DPI=\"203\" PaperSize=\"Letter\">" +
                "<Margin Left=\"0\" Right=\"0\" Top=\"0\" Bottom=\"0\" /></PageSize>"));
            PageSize copy = (PageSize)page.Clone();
            Assert.Equal(4, copy.Width);
            Assert.Equal(6, copy.Height);
            Assert.Equal(203, copy.DPI);
        }
    }
}
