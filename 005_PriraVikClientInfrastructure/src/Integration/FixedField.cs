/*
 * Describes one fixed-width field by name and character length, and pads or cuts text to exactly
 * that length.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Integration {
    public class FixedField {
        public String Name { get; set; }
        public int Length { get; set; }
        public FixedField() {
            Name = "";
            Length = 0;
        }
        public FixedField(String name, int length) {
            Name = name;
            Length = length;
        }
        /// <summary>
        /// The text is trimmed, cut to Length characters and right-padded with spaces: with Length
        /// 4, " ab " gives "ab  " and "abcdef" gives "abcd".
        /// </summary>
        public String FormatText(String text) {
            text = text.Trim();
            List<char> newArr = new List<char>();
            foreach (char c in text.ToCharArray()) {
                if (newArr.Count >= Length) {
                    continue;
                }
                newArr.Add(c);
            }
            while (newArr.Count < this.Length) {
                newArr.Add(' ');
            }
            return new String(newArr.ToArray());
        }
    }
}
