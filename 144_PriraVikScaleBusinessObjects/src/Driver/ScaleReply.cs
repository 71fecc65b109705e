using System.Text;

namespace PriraVik.Scale.BusinessObjects.Driver
{
    /// <summary>
    /// Gathers one scale reply from the characters a driver reads: STX starts the reply afresh, and
    /// CR, LF or ETX after some text ends it.
    /// </summary>
    internal class ScaleReply
    {
        private readonly StringBuilder _text = new StringBuilder();

        public string Text { get { return _text.ToString(); } }

        public bool IsEmpty { get { return _text.Length == 0; } }

        /// <summary>
        /// Takes the next character and returns true once the reply is complete.
        /// </summary>
        public bool Add(char c)
        {
            switch (c)
            {
                case '\u0002':
                    _text.Clear();
                    return false;
                case '\r':
                case '\n':
                case '\u0003':
                    return _text.Length > 0;
                default:
                    _text.Append(c);
                    return false;
            }
        }
    }
}
