/*
 * Turns an account and an employee ID into a dashed code and back. CreateKey pads or cuts both
 * values to fixed widths and maps each digit through one of two substitution tables. It wraps the
 * solution letter between two random digits. ReturnValues reverses the tables to recover the
 * padded values. ValidKey regenerates a code and compares everything except the random digits.
 */
using System;
using System.Linq;
using System.Text;

namespace PriraVik.ProductCodes
{
	public class SpeedKey
	{
		public enum Solution
		{
			NASCAR,
			Unknown
		}

		public struct Information
		{
			public string strAccount;
			public string strEmployee;
			public Solution solutionType;
			public string code;
		}

		/// <summary>
		/// Any solution other than NASCAR gives 'Z', which ConvertSolutionType reads back as
		/// Unknown.
		/// </summary>
		public static char ConvertSolutonType(Solution s)
		{
			switch (s)
			{
				case Solution.NASCAR:
					return 'I';
			}
			return 'Z';
		}

		/// <summary>
		/// Case-insensitive; every other character is Unknown.
		/// </summary>
		public static Solution ConvertSolutionType(char s)
		{
			switch (s)
			{
				case 'I':
				case 'i':
					return Solution.NASCAR;
			}
			return Solution.Unknown;
		}

		public static Information CreateKey(Information keyinfo)
		{
			StringBuilder Code = new StringBuilder();
			string account = keyinfo.strAccount;
			string employee = keyinfo.strEmployee;
			// Account is cut to its first 9 characters or left-padded with zeros, e.g. "123"
			// becomes "000000123"; the employee ID gets the same treatment at width 7, so "45"
			// becomes "0000045".
			account = account.Trim();
			if (account.Length > 9)
				account = account.Substring(0, 9);
			else
				while (account.Length < 9)
					account = "0" + account;
			employee = employee.Trim();
			if (employee.Length > 7)
				employee = employee.Substring(0, 7);
			else
				while (employee.Length < 7)
					employee = "0" + employee;

			// The first Next result is discarded; the digits at positions 0 and 2 are random, so
			// two codes for the same input usually differ only there.
			Random r = new Random();
			r.Next(0, 10);

			Code.Append(r.Next(0, 10));
			Code.Append(ConvertSolutonType(keyinfo.solutionType));
			Code.Append(r.Next(0, 10));
			Code.Append("-");
			// Code layout is three characters, then groups of 4, 4 and 4+... giving
			// "rSr-AAAA-AAAA-AEEE-EEEE", 23 characters in all. Account positions 0-3 and 8 and
			// employee positions 3-6 use the first table; the rest use the second. Non-digits
			// become '?'.
			char[] tempStr = account.ToCharArray();
			for (int i = 0; i < 4; i++)
				Code.Append(ConvertIntToLeter(tempStr[i]));
			Code.Append("-");
			for (int i = 4; i < 8; i++)
				Code.Append(ConvertIntToLeter2(tempStr[i]));
			Code.Append("-");
			for (int i = 8; i < 9; i++)
				Code.Append(ConvertIntToLeter(tempStr[i]));

			//Part 2
			tempStr = employee.ToCharArray();
			for (int i = 0; i < 3; i++)
				Code.Append(ConvertIntToLeter2(tempStr[i]));
			Code.Append("-");
			for (int i = 3; i < 7; i++)
				Code.Append(ConvertIntToLeter(tempStr[i]));

			keyinfo.code = Code.ToString();
			return keyinfo;
		}

		public static Information ReturnValues(Information keyinfo)
		{
			StringBuilder tempSB = new StringBuilder();
			StringBuilder tempSB2 = new StringBuilder();
			// With dashes removed the code has 19 characters: index 1 is the solution letter, and
			// after dropping the first three, 9 account characters and then 7 employee characters
			// remain. A shorter code throws.
			string code = keyinfo.code.Replace("-", "");
			char[] tempStr = code.ToCharArray();
			keyinfo.solutionType = ConvertSolutionType(code[1]);
			code = code.Substring(3);
			tempStr = code.ToCharArray();
			for (int i = 0; i < 4; i++)
				tempSB.Append(ConvertLetterToInt(tempStr[i]));
			for (int i = 4; i < 8; i++)
				tempSB.Append(ConvertLetterToInt2(tempStr[i]));
			for (int i = 8; i < 9; i++)
				tempSB.Append(ConvertLetterToInt(tempStr[i]));
			string substr3 = code.Substring(9, 7);
			tempStr = substr3.ToCharArray();
			for (int i = 0; i < 3; i++)
				tempSB2.Append(ConvertLetterToInt2(tempStr[i]));
			for (int i = 3; i < 7; i++)
				tempSB2.Append(ConvertLetterToInt(tempStr[i]));
			// Padding zeros are not stripped, so "000000123" comes back rather than "123"; unknown
			// letters decode as '%'.
			keyinfo.strAccount = tempSB.ToString();
			keyinfo.strEmployee = tempSB2.ToString();
			return keyinfo;
		}

		/// <summary>
		/// Maps a digit character to its value, and any other character to -1.
		/// </summary>
		private static int ReturnInt(char s)
		{
			switch (s)
			{
				case '0':
					return 0;
				case '1':
					return 1;
				case '2':
					return 2;
				case '3':
					return 3;
				case '4':
					return 4;
				case '5':
					return 5;
				case '6':
					return 6;
				case '7':
					return 7;
				case '8':
					return 8;
				case '9':
					return 9;
			}
			return -1;
		}

		private static char ConvertIntToLeter(char i)
		{
			try
			{
				switch (i)
				{
					case '0':
						return 'J';
					case '1':
						return '4';
					case '2':
						return 'U';
					case '3':
						return 'Y';
					case '4':
						return 'F';
					case '5':
						return '8';
					case '6':
						return 'L';
					case '7':
						return '2';
					case '8':
						return 'X';
					case '9':
						return 'I';
				}
			}
			catch (Exception) { }
			return '?';
		}

		private static char ConvertLetterToInt(char letter)
		{
			try
			{
				switch (letter)
				{
					case 'J':
						return '0';
					case '4':
						return '1';
					case 'U':
						return '2';
					case 'Y':
						return '3';
					case 'F':
						return '4';
					case '8':
						return '5';
					case 'L':
						return '6';
					case '2':
						return '7';
					case 'X':
						return '8';
					case 'I':
						return '9';
				}
			}
			catch (Exception) { }
			return '%';
		}

		private static char ConvertIntToLeter2(char i)
		{
			try
			{
				switch (i)
				{
					case '0':
						return 'D';
					case '1':
						return '0';
					case '2':
						return 'A';
					case '3':
						return 'G';
					case '4':
						return 'B';
					case '5':
						return 'E';
					case '6':
						return 'C';
					case '7':
						return 'H';
					case '8':
						return 'K';
					case '9':
						return 'Q';
				}
			}
			catch (Exception) { }
			return '?';
		}

		private static char ConvertLetterToInt2(char letter)
		{
			try
			{
				switch (letter)
				{
					case 'D':
						return '0';
					case '0':
						return '1';
					case 'A':
						return '2';
					case 'G':
						return '3';
					case 'B':
						return '4';
					case 'E':
						return '5';
					case 'C':
						return '6';
					case 'H':
						return '7';
					case 'K':
						return '8';
					case 'Q':
						return '9';
				}
			}
			catch (Exception) { }
			return '%';
		}

		/// <summary>
		/// Any exception, such as a null or too short strCode, yields false.
		/// </summary>
		public static bool ValidKey(string strCode, string strEmployeeID, string strAccount, Solution solutionType)
		{
			try
			{
				SpeedKey.Information Info = new Information();
				Info.solutionType = solutionType;
				Info.strAccount = strAccount;
				Info.strEmployee = strEmployeeID;
				Info = PriraVik.ProductCodes.SpeedKey.CreateKey(Info);
				// IndexOf("-") on a generated code is always 3, so both strings are compared from
				// index 3 to the end, and the random digits at 0 and 2 are ignored.
				string compCode = Info.code.Substring(Info.code.IndexOf("-"));
				string currCode = strCode.Substring(Info.code.IndexOf("-"));
				if (compCode == currCode)
				{
					// The solution letter at index 1 is compared after upper-casing, so a
					// lower-case letter in the entered code still matches.
					string solcompCode = Info.code.Substring(1, 1).ToUpper();
					string solcurrCode = strCode.Substring(1, 1).ToUpper();
					if (solcompCode == solcurrCode)
						return true;
					else
						return false;
				}
				else
				{
					return false;
				}
			}
			catch (Exception) { }
			return false;
		}
	}
}
