// PriraVik.Imaging barcode types, used by 043 and 072: the symbologies that the project
// creates. Codabar, Code 39, Code 128, Interleaved 2 of 5, MSI and GS1-128 are encoded by
// ZXing.Net; Code 11 and Standard 2 of 5 here, from their standard pattern tables.
using System;
using System.Collections.Generic;
using ZXing;
using ZXing.OneD;

namespace PriraVik.Imaging.Barcodes
{
    public enum Code128Types { CODE128A, CODE128B, CODE128C, A = CODE128A, B = CODE128B, C = CODE128C }
    public enum Code39Types { Standard, Extended }
    public enum MSISymbologyTypes
    {
        MSI, MSI_Mod10, MSI_Mod11, MSI_Mod11Mod10, MSI_TwoMod10,
        Mod10 = MSI_Mod10, Mod11 = MSI_Mod11, Mod11Mod10 = MSI_Mod11Mod10, SecondaryMod10 = MSI_TwoMod10
    }
    public enum SSCC18SymbologyTypes { CheckSumNotProvided, CheckSumProvided, NoCheck = CheckSumNotProvided, Check = CheckSumProvided }
    public enum Standard2of5SymbologyTypes { Standard, Computed, Check = Computed }

    public class Codabar : BarcodeBase
    {
        /// <summary>Start and stop characters A are added when the data has none.</summary>
        public override bool[] Encode() { return new CodaBarWriter().encode(Data); }
    }

    public class Code128 : BarcodeBase
    {
        public Code128Types SymbologyType { get; set; }
        public Code128() { SymbologyType = Code128Types.CODE128B; }

        /// <summary>Encodes in the code set chosen by SymbologyType only.</summary>
        public override bool[] Encode()
        {
            string set = SymbologyType == Code128Types.CODE128A ? "A" : SymbologyType == Code128Types.CODE128C ? "C" : "B";
            return new Code128Writer().encode(Data, new Dictionary<EncodeHintType, object> { { EncodeHintType.FORCE_CODE_SET, set } });
        }
    }

    public class Code39 : BarcodeBase
    {
        const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
        public Code39Types SymbologyType { get; set; }
        public Code39() { SymbologyType = Code39Types.Standard; }

        /// <summary>Standard takes the 43 Code 39 characters; Extended also the rest of ASCII,
        /// each written as a pair of them.</summary>
        public override bool[] Encode()
        {
            if (SymbologyType == Code39Types.Standard)
            {
                foreach (char c in Data)
                {
                    if (Alphabet.IndexOf(c) < 0) throw new ArgumentException("Character '" + c + "' is not in Code 39.");
                }
            }
            return new Code39Writer().encode(Data);
        }
    }

    public class Interleave2of5 : BarcodeBase
    {
        /// <summary>Digits in pairs; an odd count gets a leading zero.</summary>
        public override bool[] Encode()
        {
            RequireDigits(Data);
            return new ITFWriter().encode(Data.Length % 2 == 1 ? "0" + Data : Data);
        }
    }

    public class MSI : BarcodeBase
    {
        public MSISymbologyTypes SymbologyType { get; set; }
        public MSI() { SymbologyType = MSISymbologyTypes.MSI; }

        /// <summary>Digits, followed by the check digits that SymbologyType names.</summary>
        public override bool[] Encode()
        {
            RequireDigits(Data);
            string s = Data;
            switch (SymbologyType)
            {
                case MSISymbologyTypes.MSI_Mod10: s += Mod10(s); break;
                case MSISymbologyTypes.MSI_TwoMod10: s += Mod10(s); s += Mod10(s); break;
                case MSISymbologyTypes.MSI_Mod11: s += Mod11(s); break;
                case MSISymbologyTypes.MSI_Mod11Mod10: s += Mod11(s); s += Mod10(s); break;
            }
            return new MSIWriter().encode(s);
        }

        /// <summary>Luhn: every second digit from the right, starting with the last, is doubled.</summary>
        internal static string Mod10(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 0) { d *= 2; if (d > 9) d -= 9; }
                sum += d;
            }
            return ((10 - sum % 10) % 10).ToString();
        }

        /// <summary>Weights 2 to 7 from the right; a check value of 10 is written as "10".</summary>
        internal static string Mod11(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                sum += (digits[digits.Length - 1 - i] - '0') * (2 + i % 6);
            }
            return ((11 - sum % 11) % 11).ToString();
        }
    }

    public class SSCC18 : BarcodeBase
    {
        public SSCC18SymbologyTypes SymbologyType { get; set; }
        public SSCC18() { SymbologyType = SSCC18SymbologyTypes.CheckSumNotProvided; }

        /// <summary>GS1-128 with application identifier 00: 17 digits and a computed check digit,
        /// or 18 digits whose last is the check digit. Brackets, spaces and a leading "00" AI are
        /// ignored.</summary>
        public override bool[] Encode()
        {
            string digits = "";
            foreach (char c in Data) { if (c >= '0' && c <= '9') digits += c; }
            int want = SymbologyType == SSCC18SymbologyTypes.CheckSumProvided ? 18 : 17;
            if (digits.Length == want + 2 && digits.StartsWith("00")) digits = digits.Substring(2);
            if (digits.Length != want) throw new ArgumentException("An SSCC-18 needs " + want + " digits: " + Data);
            if (SymbologyType == SSCC18SymbologyTypes.CheckSumNotProvided)
            {
                digits += Mod10Weighted(digits);
            }
            else if (Mod10Weighted(digits.Substring(0, 17)) != digits[17] - '0')
            {
                throw new ArgumentException("The SSCC-18 check digit is wrong: " + Data);
            }
            return new Code128Writer().encode("00" + digits, new Dictionary<EncodeHintType, object> { { EncodeHintType.GS1_FORMAT, true } });
        }
    }

    public class Code11 : BarcodeBase
    {
        // Bar, space, bar, space, bar; 1 narrow, 2 wide.
        static readonly string[] Patterns = { "11112", "21112", "12112", "22111", "11212", "21211", "12211", "11122", "21121", "21111", "11211" };
        const string StartStop = "11221";

        /// <summary>Digits and '-', with check digit C and, from ten characters on, K.</summary>
        public override bool[] Encode()
        {
            List<int> values = new List<int>();
            foreach (char c in Data)
            {
                if (c == '-') values.Add(10);
                else if (c >= '0' && c <= '9') values.Add(c - '0');
                else throw new ArgumentException("Character '" + c + "' is not in Code 11.");
            }
            values.Add(Check(values, 10));
            if (Data.Length >= 10) values.Add(Check(values, 9));

            List<bool> modules = new List<bool>();
            AddElements(modules, StartStop);
            modules.Add(false);
            foreach (int v in values)
            {
                AddElements(modules, Patterns[v]);
                modules.Add(false);
            }
            AddElements(modules, StartStop);
            return modules.ToArray();
        }

        static int Check(List<int> values, int maxWeight)
        {
            int sum = 0;
            for (int i = 0; i < values.Count; i++)
            {
                sum += values[values.Count - 1 - i] * (1 + i % maxWeight);
            }
            return sum % 11;
        }
    }

    public class Standard2of5 : BarcodeBase
    {
        // The five bars of each digit; 1 narrow, 3 wide. Spaces are narrow.
        static readonly string[] Bars = { "11331", "31113", "13113", "33111", "11313", "31311", "13311", "11133", "31131", "13131" };
        public Standard2of5SymbologyTypes SymbologyType { get; set; }
        public Standard2of5() { SymbologyType = Standard2of5SymbologyTypes.Standard; }

        /// <summary>Digits; Computed adds a mod 10 check digit (weights 3 and 1).</summary>
        public override bool[] Encode()
        {
            RequireDigits(Data);
            string s = SymbologyType == Standard2of5SymbologyTypes.Computed ? Data + Mod10Weighted(Data) : Data;
            List<bool> modules = new List<bool>();
            AddBars(modules, "331");
            foreach (char c in s) AddBars(modules, Bars[c - '0']);
            AddBars(modules, "313");
            modules.RemoveAt(modules.Count - 1);
            return modules.ToArray();
        }

        static void AddBars(List<bool> modules, string bars)
        {
            foreach (char b in bars)
            {
                for (int i = 0; i < b - '0'; i++) modules.Add(true);
                modules.Add(false);
            }
        }
    }
}
