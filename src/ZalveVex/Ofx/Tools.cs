/*
 * Converts bank data from several sources into an OfxProtocole and supplies the string helpers
 * that conversion uses. GetFileType guesses a file's format from marker lines. The readers parse
 * OFX v1 tags, OFC tags (ReadOfcFile and ReadMT940File share one body), QIF lines, delimited text
 * laid out by a column map from the config, or database tables through OleDb. Each file reader
 * collects message sets into Items, applies the ARCHIVE and MONEY switches from the config and
 * calls Normalize; the database reader does neither. Static fields are shared across calls: the rx
 * pattern each reader replaces, and code tables built on first use.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Data.OleDb;
using ZalveVex.OfxConfig;
using System.Text;

namespace ZalveVex.Ofx
{
	/// <summary>
	/// Tools class is toolbox, contains some transversal and non dependant
	/// functions.
	/// </summary>
	public class Tools
	{
		//*********************************************************************
		// CLASS STRUCTURE PROPERITIES
		//*********************************************************************

		[XmlIgnore()]
		public static Traductions Fit2ChkCollection = null;
		[XmlIgnore()]
		public static Traductions Name2MemoCollection = null;

		/// <summary>
		/// Every OFX and OFC reader reassigns this before it scans, and the config-driven QIF
		/// reader reassigns it for each D line, so it holds the pattern of the last reader that
		/// ran. The tag pattern puts the tag name in code, with a leading slash for closing tags,
		/// and the text up to the next '&lt;' in value.
		/// </summary>
		public static Regex rx;

		//*********************************************************************
		// CLASS FUNCTIONS
		//*********************************************************************
		#region Create Default
		#region Date Time
		/// <summary>
		/// Function to create a OFX date format
		/// </summary>
		/// <returns>OFX date format YYYYMMDD</returns>
		public static string DefaultDateAAAAMMJJ()
		{
			// Month and day each get a leading zero when they have one digit, so month 3 and day 7
			// end the string with "0307" after the four-digit year.
			StringBuilder dt = new StringBuilder();
			dt.Append(DateTime.Now.Year.ToString());
			if (DateTime.Now.Month.ToString().Length < 2)
				dt.Append("0");
			dt.Append(DateTime.Now.Month.ToString());
			if (DateTime.Now.Day.ToString().Length < 2)
				dt.Append("0");
			dt.Append(DateTime.Now.Day.ToString());
			return dt.ToString();
		}

		/// <summary>
		/// Function to create a OFX time format
		/// </summary>
		/// <returns>OFX time format HHMMSS</returns>
		public static string DefaultTimeHHMMSS()
		{
			// Hour, minute and second each get a leading zero when they have one digit: 9 h 5 min
			// 30 s gives "090530". The hour comes from DateTime.Hour, so it runs from 00 to 23.
			StringBuilder dt = new StringBuilder();
			if (DateTime.Now.Hour.ToString().Length < 2)
				dt.Append("0");
			dt.Append(DateTime.Now.Hour.ToString());
			if (DateTime.Now.Minute.ToString().Length < 2)
				dt.Append("0");
			dt.Append(DateTime.Now.Minute.ToString());
			if (DateTime.Now.Second.ToString().Length < 2)
				dt.Append("0");
			dt.Append(DateTime.Now.Second.ToString());
			return dt.ToString();
		}
		#endregion
		#region Default OfxProtocole Creation
		// Return an empty OfxProtocole
		public static OfxProtocole DefaultBankMsgSetRsV1Ofx()
		{
			OfxProtocole ofxprot =
				new ZalveVex.Ofx.OfxProtocole();
			return ofxprot;
		}
		// Return a StatementResponse with empty balances and account
		public static StatementResponse DefaultStntRs()
		{
			// Only the currency gets a value, EUR; the balances and the account are new, unfilled
			// objects, so amounts, dates and IDs are left to the caller.
			StatementResponse stntrs =
				new StatementResponse();
			stntrs.AVAILBAL =
				new AvailableBalance();
			stntrs.LEDGERBAL =
				new LedgerBalance();
			stntrs.CURDEF = CurrencyEnum.EUR;
			stntrs.BANKACCTFROM =
				new BankAccount();
			return stntrs;
		}

		// Return an empty OfxProtocole
		public static OfxProtocole DefaultBankMsgSetRsV1Ofx
			(StatementResponse STMTRS)
		{
			OfxProtocole ofxprot =
				DefaultBankMsgSetRsV1Ofx();
			return ofxprot;
		}

		// Return an empty OfxProtocole
		public static OfxProtocole DefaultCreditCardMsgSetRsV1Ofx()
		{
			OfxProtocole ofxprot =
				new ZalveVex.Ofx.OfxProtocole();
			return ofxprot;
		}

		// Return a CreditCardStatementResponse with empty balances and account
		public static CreditCardStatementResponse DefaultCCStmTrs()
		{
			// Credit-card counterpart of DefaultStntRs: the same unfilled balances and EUR
			// currency, with a CreditCardAccount in place of a bank account.
			CreditCardStatementResponse ccstmtrs =
				new CreditCardStatementResponse();
			ccstmtrs.AVAILBAL =
				new AvailableBalance();
			ccstmtrs.LEDGERBAL =
				new LedgerBalance();
			ccstmtrs.CURDEF = CurrencyEnum.EUR;
			ccstmtrs.CCACCTFROM =
				new CreditCardAccount();
			return ccstmtrs;
		}

		// Return an empty OfxProtocole
		public static OfxProtocole DefaultCreditCardMsgSetRsV1Ofx
			(CreditCardStatementResponse CCSTMTRS)
		{
			OfxProtocole ofxprot =
				DefaultCreditCardMsgSetRsV1Ofx();
			return ofxprot;
		}
		#endregion
		#endregion
		#region Conversion
		#region File Utils
		/// <summary>
		/// The name is built from the current hour, minute, second and millisecond without zero
		/// padding, so 9:05:07.042 gives "95742". No file is created; the name is only checked to
		/// be free.
		/// </summary>
		public static string FileTempPath(string ext)
		{
			string path = "";
			// On win 9x TEMP may not be set
			path = System.Environment.GetEnvironmentVariable("TEMP");
			if (path == null)
			{
				// So let use TMP when TEMP is not set
				path = System.Environment.GetEnvironmentVariable("TMP");
			}
			if (path == null)
			{
				// Seems that TMP is not set, so we use C:\Temp
				path = @"C:\Temp";
			}
			// Generate a filename
			path = path + @"\" +
				System.DateTime.Now.Hour.ToString() +
				System.DateTime.Now.Minute.ToString() +
				System.DateTime.Now.Second.ToString() +
				System.DateTime.Now.Millisecond.ToString();
			// Appends '0' to the base name until no file with that extension exists: if
			// "95742.tmp" is taken, the next try is "957420.tmp".
			while (File.Exists(path + "." + ext))
			{
				// If the file exists, we append a 0 to the name
				path = path + "0";
			}
			path = path + "." + ext;
			return path;
		}
		/// <summary>
		/// Opens the registry keys one level at a time and returns an empty string as soon as one
		/// of the nested keys is missing. Otherwise it returns the Setup key's InstallDir value, or
		/// an empty string when that value is absent.
		/// </summary>
		public static string GetBinMoney2005()
		{
			RegistryKey LocalMachine =
				Registry.LocalMachine;
			RegistryKey Software =
				LocalMachine.OpenSubKey("Software");
			RegistryKey Microsoft =
				Software.OpenSubKey("Microsoft");
			if (Microsoft == null)
			{
				return "";
			}
			RegistryKey Money =
				Microsoft.OpenSubKey("Money");
			if (Money == null)
			{
				return "";
			}
			RegistryKey Money2005 =
				Money.OpenSubKey("14.0");
			if (Money2005 == null)
			{
				return "";
			}

			// 14.0 is the code for Money2005
			RegistryKey Setup =
				Money2005.OpenSubKey("Setup");
			if (Setup == null)
			{
				return "";
			}
			string InstallDir = (string)
				Setup.GetValue("InstallDir", "");
			return InstallDir;
		}

		/// <summary>
		/// GetFileType returns the type of the give file
		/// </summary>
		/// <param name="filename">The name of the file</param>
		/// <returns>GetFileType returns the type of the file
		/// in the FileTypeEnum format</returns>
		///
		public static ZalveVex.Ofx.Tools.FileTypeEnum
			GetFileType(string filename)
		{
			// A missing file and a zero-length file both give ERROR before anything is read.
			// Otherwise the first line is tested against four exact markers and the remaining
			// lines against three, and OTHER is returned when none matches.
			FileInfo fi = new FileInfo(filename);
			if (!(fi.Exists))
				return
					ZalveVex.Ofx.Tools.FileTypeEnum.ERROR;
			if ( fi.Length == 0)
				return
					ZalveVex.Ofx.Tools.FileTypeEnum.ERROR;
			TextReader reader =
				new StreamReader(filename);
			string line =
				reader.ReadLine();
			// Comparisons use the trimmed line and are exact and case-sensitive, so "<ofc>", or a
			// line with text after the tag, does not match.
			if ( line.Trim().Equals("<OFC>") )
			{
				reader.Close();
				return
					ZalveVex.Ofx.Tools.FileTypeEnum.OFCVX;
			}
			if (
				line.Trim().Equals("Content-Type: application/x-ofx")
				)
			{
				reader.Close();
				return
					ZalveVex.Ofx.Tools.FileTypeEnum.OFXV1;
			}
			if ( line.Trim().Equals("!Type:Bank") )
			{
				reader.Close();
				return
					ZalveVex.Ofx.Tools.FileTypeEnum.QIF;
			}
			// The prefix is 14 characters and the length must exceed 15, so at least two more
			// characters must follow it.
			if ( line.Trim().Length > 15 &&
				line.Trim().StartsWith("<?xml version=") )
			{
				reader.Close();
				return
					ZalveVex.Ofx.Tools.FileTypeEnum.OFXV2;
			}
			// From the second line on, only <OFC>, <OFX> and !Type:Bank are looked for; an XML
			// declaration or a content-type header found there does not count. The scan stops at
			// the first match.
			while ( reader.Peek() != -1 )
			{
				line = reader.ReadLine().Trim();
				if ( line.Equals("<OFC>") )
				{
					reader.Close();
					return
						ZalveVex.Ofx.Tools.FileTypeEnum.OFCVX;
				}
				if ( line.Equals("<OFX>") )
				{
					reader.Close();
					return
						ZalveVex.Ofx.Tools.FileTypeEnum.OFXV1;
				}
				if ( line.Equals("!Type:Bank") )
				{
					reader.Close();
					return
						ZalveVex.Ofx.Tools.FileTypeEnum.QIF;
				}
			}
			reader.Close();
			return ZalveVex.Ofx.Tools.FileTypeEnum.OTHER;
		}
		#endregion
		#region Conversion utils
		/// <summary>
		/// Compares each enum name with the value, exactly and case-sensitively, so "debit" does
		/// not match DEBIT. A value that matches no name, null included, gives OTHER.
		/// </summary>
		public static TransactionEnum StringToTrnEnum(string value)
		{
			Array values = Enum.GetValues(typeof(TransactionEnum));
			foreach(TransactionEnum  tx in values)
			{
				if (tx.ToString().Equals(value))
					return tx;
			}
			return TransactionEnum.OTHER;
		}
		/// <summary>
		/// Same name lookup as StringToTrnEnum; an unknown code, such as one in lower case, falls
		/// back to EUR.
		/// </summary>
		public static CurrencyEnum StringToCurrEnum(string value)
		{
			Array values = Enum.GetValues(typeof(CurrencyEnum));
			foreach(CurrencyEnum  tx in values)
			{
				if (tx.ToString().Equals(value))
					return tx;
			}
			return CurrencyEnum.EUR;
		}
		/// <summary>
		/// Same name lookup; an unmatched value becomes CHECKING.
		/// </summary>
		public static AccountEnum StringToAccEnum(string value)
		{
			Array values = Enum.GetValues(typeof(AccountEnum));
			foreach(AccountEnum  tx in values)
			{
				if (tx.ToString().Equals(value))
					return tx;
			}
			return AccountEnum.CHECKING;
		}
		/// <summary>
		/// Same name lookup; an unmatched value becomes INFO.
		/// </summary>
		public static SeverityEnum StringToSevEnum(string value)
		{
			Array values = Enum.GetValues(typeof(SeverityEnum));
			foreach(SeverityEnum  tx in values)
			{
				if (tx.ToString().Equals(value))
					return tx;
			}
			return SeverityEnum.INFO;
		}
		/// <summary>
		/// Same name lookup; an unmatched value becomes FRE.
		/// </summary>
		public static LanguageEnum StringToLanEnum(string value)
		{
			Array values = Enum.GetValues(typeof(LanguageEnum));
			foreach(LanguageEnum  tx in values)
			{
				if (tx.ToString().Equals(value))
					return tx;
			}
			return LanguageEnum.FRE;
		}
		/// <summary>
		/// Makes two attempts in the current culture. First every dot is replaced by the culture's
		/// currency decimal separator, so "12.50" reads as 12.5 under a comma culture. If that
		/// throws, commas are turned into dots and the text is parsed again. When both fail, null
		/// input included, the result is 0, which the CSV readers use to drop a row.
		/// </summary>
		public static double StringToDouble(string value)
		{
			CultureInfo dfCulture =
				CultureInfo.CurrentCulture;
			string NumberDecimalSeparator =
				dfCulture.NumberFormat.CurrencyDecimalSeparator;
			try
			{
				return
					Convert.ToDouble(
					value.Replace(".",NumberDecimalSeparator));
			}
			catch ( Exception )
			{
				try
				{
					return
						Convert.ToDouble(
							value.Replace(",","."));
				}
				catch ( Exception )
				{
					return 0;
				}
			}
		}
		/// <summary>
		/// Formats in the current culture, turns a comma into a dot and pads the fraction to at
		/// least two digits: 12 gives "12.00" and 3.5 gives "3.50", while 1.234 stays "1.234"
		/// because longer fractions are not cut.
		/// </summary>
		public static string Double2String(double value)
		{
			string valuec = value.ToString();
			// test the presence of . if not present put one , and pad at 2 decimaux
			valuec = valuec.Replace(",",".");
			if (valuec.IndexOf(".") < 0)
				valuec = valuec + ".";
			// Length minus the dot's index counts the dot plus the digits after it, so the loop
			// stops once two digits follow the dot: "12." grows to "12.0" and then to "12.00".
			while (valuec.Length - valuec.IndexOf(".") < 3)
				valuec = valuec + "0";
			return valuec;
		}
		/// <summary>
		/// Parses only the compact OFX forms, chosen by length: 8 characters as yyyyMMdd and 14 as
		/// yyyyMMddHHmmss. Any other length, such as a date with a fractional or time-zone suffix,
		/// returns the current time instead of failing. Non-digit text or an impossible date
		/// throws, and null throws at Length.
		/// </summary>
		public static DateTime StringToDateTime(string value)
		{
			if ( value.Length == 8 )
				return
					new DateTime(
					Convert.ToInt16(value.Substring(0,4)),// Year
					Convert.ToInt16(value.Substring(4,2)),// Month
					Convert.ToInt16(value.Substring(6,2)) // Day
					);
			if ( value.Length == 14 )
				return
					new DateTime(
					Convert.ToInt16(value.Substring(0,4)),// Year
					Convert.ToInt16(value.Substring(4,2)),// Month
					Convert.ToInt16(value.Substring(6,2)),// Day
					Convert.ToInt16(value.Substring(8,2)),// Hour
					Convert.ToInt16(value.Substring(10,2)),// Minute
					Convert.ToInt16(value.Substring(12,2)) // Second
					);
			return DateTime.Now;
		}
		/// <summary>
		/// Length 10 is read as day, month and year at positions 0, 3 and 6, so the characters at
		/// positions 2 and 5 can be any separator. Length 14 is the compact form, as in
		/// StringToDateTime, and any other length gives the current time.
		/// </summary>
		public static DateTime StringToDateTime1(string value)
		{
			if ( value.Length == 10 )
				return
					new DateTime(
					System.Convert.ToInt16(value.Substring(6,4)),// Year
					System.Convert.ToInt16(value.Substring(3,2)),// Month
					System.Convert.ToInt16(value.Substring(0,2)) // Day
					);
			if ( value.Length == 14 )
				return
					new DateTime(
					System.Convert.ToInt16(value.Substring(0,4)),// Year
					System.Convert.ToInt16(value.Substring(4,2)),// Month
					System.Convert.ToInt16(value.Substring(6,2)),// Day
					System.Convert.ToInt16(value.Substring(8,2)),// Hour
					System.Convert.ToInt16(value.Substring(10,2)),// Minute
					System.Convert.ToInt16(value.Substring(12,2)) // Second
					);
			return DateTime.Now;
		}
		/// <summary>
		/// An all-digit value passes through unchanged whatever its length, on the assumption that
		/// it is already in OFX form. Other text is parsed in the current culture. A result at
		/// midnight is cut to yyyyMMdd and any other time keeps yyyyMMddHHmmss, so a value parsed
		/// to 14:30 ends in "143000". Unparseable text gives an empty string, which ReadCsvFile
		/// treats as leave the field unset.
		/// </summary>
		public static string StringDateTimeToOfxDateTime(string value)
		{
			if (Regex.IsMatch(value,@"^\d+$"))
				return value;
			DateTime dtv = DateTime.MinValue;
			CultureInfo dfCulture =
				CultureInfo.CurrentCulture;
			try
			{
				dtv = Convert.ToDateTime(value);
			}
			catch ( Exception )
			{
				dtv = DateTime.MinValue;
			}
			// A parse result equal to DateTime.MinValue is treated like a failure and gives an
			// empty string.
			if (dtv != DateTime.MinValue)
			{
				string ValueFormated =
					dtv.ToString("yyyyMMddHHmmss");
				// Midnight covers both a date given without a time and an explicit 00:00:00;
				// either way the short form is returned.
				if (ValueFormated.EndsWith("000000"))
					return ValueFormated.Substring(0,8);
				return ValueFormated;
			}
			return String.Empty;
		}
		/// <summary>
		/// Text already shaped like an OFX amount (optional minus, digits, a dot and at most two
		/// decimals) passes unchanged, so "12." and "-3.5" come back as written. Anything else is
		/// parsed in the current culture and rewritten with the culture's number of currency
		/// decimals and a dot. Under a comma culture with two decimals, "1234,5" gives "1234.50"
		/// and "12" gives "12.00". Unparseable or empty text gives an empty string.
		/// </summary>
		public static string StringAmountToOfxAmount(string value)
		{
			if (Regex.IsMatch(value,@"^[-]?\d+\.\d{0,2}$"))
				return value;
			double dvalue = 0;
			CultureInfo dfCulture =
				CultureInfo.CurrentCulture;
			try
			{
				dvalue = Convert.ToDouble(value);
				string FormatString =
					"0.";
				// Adds one zero per currency decimal digit of the culture, giving "0.00" for two
				// digits.
				for (int i=0;i<dfCulture.NumberFormat.CurrencyDecimalDigits;i++)
				{
					FormatString += "0";
				}
				string ValueFormated =
					dvalue.ToString(FormatString);
				return ValueFormated.Replace(dfCulture.NumberFormat.CurrencyDecimalSeparator,".");
			}
			catch ( Exception )
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Writes yyyyMMdd with no time part. Month and day below 10 get a leading zero, so month 3
		/// and day 7 end the string with "0307"; the year is written as it is, without padding.
		/// </summary>
		public static string DateTimeToString(DateTime value)
		{
			string dt = value.Year.ToString();
			if (value.Month < 10)
				dt = dt+ "0" + value.Month;
			else
				dt = dt + value.Month.ToString();
			if (value.Day < 10)
				dt = dt+ "0" + value.Day;
			else
				dt = dt + value.Day.ToString();
			return dt;
		}
		#endregion
		#region Checksum utils
		/// <summary>
		/// C# Implementation of Adler32
		/// </summary>
		/// <param name="value">The string to be checksummed</param>
		/// <returns>A string containing the hex value of checksum</returns>
		public static string String2Cs(string value)
		{
			// The text is encoded as ASCII, so every non-ASCII character becomes the same '?' byte
			// and such characters are not told apart. The result is upper-case hex without leading
			// zeros, for example "5D004F" for "A".
			ASCIIEncoding en = new ASCIIEncoding();
			//First Adler32 start-value
			ulong hash = 0xFFFFFFFF;
			hash = DoChecksum(hash, en.GetBytes(value));
			return hash.ToString("X");
		}
		/// <summary>
		/// Splits the running value into a low 16-bit sum s1 and a high sum s2; with String2Cs's
		/// start value both begin at 65535. Each byte is added to s1 and each new s1 to s2, both
		/// reduced modulo 65521, the Adler-32 modulus, and the result packs s2 above s1. For "A"
		/// (65): s1 = 65600 mod 65521 = 79 and s2 = 65614 mod 65521 = 93, giving 93*65536+79, hex
		/// 5D004F.
		/// </summary>
		private static ulong DoChecksum(ulong Adler32, byte[] data)
		{
			ulong s1 = Adler32 & 65535; // Magic number
			ulong s2 = Adler32 / 65536;  // Magic number
			for (int i=0; i < data.Length; i++)
			{
				s1 = (s1 + data[i]) % 65521;    // Magic number
				s2 = (s1 + s2) % 65521;   // Magic number
			}
			return s2 * 65536 + s1;  // Magic number
		}
		#endregion
		#endregion
		#region Read file
		#region Read OFXFile
		/// <summary>
		/// Without a config, the returned object keeps whatever Config the OfxProtocole constructor
		/// sets.
		/// </summary>
		public static OfxProtocole ReadOfxV1File(string filename)
		{
			return ReadOfxV1File(filename,null);
		}
		public static OfxProtocole ReadOfxV1File(string filename,CONFIG config)
		{
			// Matches one tag per line, "<NAME>value" or "<NAME>value</NAME>", with the name
			// (slash included for closing tags) in code and the text before the next '<' in value.
			rx = new Regex(@"<(?<code>[/]?\w+)>(?<value>[^<]*)(<[/]\w+>)?");

			TextReader reader =
				new StreamReader(filename);
			OfxProtocole ovp = new OfxProtocole();
			if (config != null)
				ovp.Config = config;
			AbstractResponseMessageSetCollection
				responses
				= new AbstractResponseMessageSetCollection();
			string line = "";
			#region Read OFX in filename
			// Search for the OFX tag
			if (ovp.Config != null)
			{
				// Looks up the account entry whose three keys are all "%DEFAULT%". An ARCHIVE
				// value of "0" turns WriteDb off and a MONEY value of "0" turns WriteMny off. Any
				// other value, a null one, or no entry at all (index below 0) leaves both flags as
				// the constructor set them.
				int i = ovp.Config.GetIndex("%DEFAULT%","%DEFAULT%","%DEFAULT%");
				if ( i >= 0 )
				{
					if (ovp.Config.ACCOUNTS[i].ARCHIVE != null
						&& ovp.Config.ACCOUNTS[i].ARCHIVE.Equals("0"))
					{
						ovp.WriteDb = false;
					}
					if (ovp.Config.ACCOUNTS[i].MONEY != null
						&& ovp.Config.ACCOUNTS[i].MONEY.Equals("0"))
					{
						ovp.WriteMny = false;
					}
				}
			}
			// Discards every line up to and including the first whose tag is OFX. Without such a
			// line the reader ends here, the loop below does not run and Items comes out empty.
			while ( reader.Peek() != -1 )
			{
				line = reader.ReadLine().Trim();
				Match match = rx.Match(line);
				if ( match.Success && match.Groups["code"].Value.Equals("OFX") )
					break;
			}
			// Starts by matching the line that held <OFX>, then reads one more line after each
			// dispatch. The message-set readers receive this same reader, so lines they read are
			// not seen here and matching resumes after them. Tags not listed are passed over one
			// line at a time.
			while ( reader.Peek() != -1 )
			{
				Match match = rx.Match(line);
				if ( match.Success )
					switch ( match.Groups["code"].Value )
				{
					// Sets are appended in file order, so Items keeps the order of the file's
					// sections; a file with one sign-on and one bank section gives two items.
					case "SIGNONMSGSRSV1":
						SignonResponseMessageSetV1
							signonmsgrs =
							new SignonResponseMessageSetV1();
						signonmsgrs.SONRS =
							new SignonResponse();
						signonmsgrs.SONRS.ReadOfx(reader);
						responses.Add(signonmsgrs);
						break;
					case "BANKMSGSRSV1" :
						BankResponseMessageSetV1
							banktrn =
							new BankResponseMessageSetV1();
						banktrn.ReadOfx(reader);
						responses.Add(banktrn);
						break;
					case "CREDITCARDMSGSRSV1" :
						CreditcardResponseMessageSetV1
							creditcardtrn =
							new CreditcardResponseMessageSetV1();
						creditcardtrn.ReadOfx(reader);
						responses.Add(creditcardtrn);
						break;
				}
				if (reader.Peek() != -1)
				{
					line = reader.ReadLine().Trim();
				}
			}
			reader.Close();
			#endregion
			// Items is a plain array, so the collection is copied into it, and Normalize runs only
			// after Items is complete.
			ovp.Items = new AbstractResponseMessageSet[responses.Count];
			for ( int i = 0 ; i < responses.Count ; i++ )
				ovp.Items[i] = responses[i];
			ovp.Normalize();
			return ovp;
		}
		#endregion
		#region Read OFCFile
		public static OfxProtocole ReadOfcFile(string filename)
		{
			return ReadOfcFile(filename,null);
		}
		/// <summary>
		/// Reads the OFC tag layout. Each ACCTSTMT yields a sign-on set with an empty status and a
		/// bank set holding one statement response with TRNUID "101". ACCTFROM and STMTRS then fill
		/// the statement created by the latest ACCTSTMT.
		/// </summary>
		public static OfxProtocole ReadOfcFile(string filename,CONFIG config)
		{
			rx = new Regex(@"<(?<code>[/]?\w+)>(?<value>[^<]*)(<[/]\w+>)?");

			TextReader reader =
				new StreamReader(filename);
			OfxProtocole ovp = new OfxProtocole();
			if (config != null)
				ovp.Config = config;
			AbstractResponseMessageSetCollection
				responses
				= new AbstractResponseMessageSetCollection();
			BankResponseMessageSetV1
				bankresp = null;
			StatementTransactionResponse
				stmttransresp = null;
			string line = "";
			#region Read OFX in filename
			// Search for the OFX tag
			if (ovp.Config != null)
			{
				int i = ovp.Config.GetIndex("%DEFAULT%","%DEFAULT%","%DEFAULT%");
				if ( i >= 0 )
				{
					if (ovp.Config.ACCOUNTS[i].ARCHIVE != null
						&& ovp.Config.ACCOUNTS[i].ARCHIVE.Equals("0"))
					{
						ovp.WriteDb = false;
					}
					if (ovp.Config.ACCOUNTS[i].MONEY != null
						&& ovp.Config.ACCOUNTS[i].MONEY.Equals("0"))
					{
						ovp.WriteMny = false;
					}
				}
			}
			// Lines before the first OFC tag are dropped; without one, nothing more is read and
			// Items is empty.
			while ( reader.Peek() != -1 )
			{
				line = reader.ReadLine().Trim();
				Match match = rx.Match(line);
				if ( match.Success && match.Groups["code"].Value.Equals("OFC") )
					break;
			}
			// Reads until </OFC> or the end of the file. Two ACCTSTMT blocks give four items:
			// sign-on, bank, sign-on, bank. ACCTFROM and STMTRS must follow an ACCTSTMT, because
			// they write into the response it created.
			while ( reader.Peek() != -1 )
			{
				line = reader.ReadLine().Trim();
				Match match = rx.Match(line);
				if ( match.Success && match.Groups["code"].Value.Equals("/OFC") )
						break;
				if ( match.Success )
					switch ( match.Groups["code"].Value )
				{
					case "ACCTSTMT":
						SignonResponseMessageSetV1 ssmv1 = new SignonResponseMessageSetV1();
						ssmv1.SONRS = new SignonResponse();
						ssmv1.SONRS.STATUS = new Status();
						responses.Add(ssmv1);
						bankresp = new BankResponseMessageSetV1();
						bankresp.Items = new AbstractResponse[1];
						stmttransresp = new StatementTransactionResponse();
						stmttransresp.STATUS =
							new Status();
						stmttransresp.TRNUID =
							"101";
						stmttransresp.STMTRS =
							new StatementResponse();
						bankresp.Items[0] =
							stmttransresp;
						responses.Add(bankresp);
						break;
					case "ACCTFROM":
						stmttransresp.STMTRS.BANKACCTFROM =
							new BankAccount();
						// BankAccount.ReadOfc and StatementResponse.ReadOfc receive the same
						// reader, so lines they read are not seen by this loop.
						stmttransresp.STMTRS.BANKACCTFROM.ReadOfc(reader);
						break;
					case "STMTRS" :
						stmttransresp.STMTRS.ReadOfc(reader);
						break;
				}
			}
			reader.Close();
			#endregion
			ovp.Items = new AbstractResponseMessageSet[responses.Count];
			for ( int i = 0 ; i < responses.Count ; i++ )
				ovp.Items[i] = responses[i];
			ovp.Normalize();
			return ovp;
		}
		#endregion
		#region Read MT940File
		/// <summary>
		/// Same steps as ReadOfcFile, line for line: it waits for an OFC tag and builds statements
		/// from ACCTSTMT, ACCTFROM and STMTRS. Unlike the other readers, it has no overload without
		/// a config.
		/// </summary>
		public static OfxProtocole ReadMT940File(string filename, CONFIG config)
		{
			rx = new Regex(@"<(?<code>[/]?\w+)>(?<value>[^<]*)(<[/]\w+>)?");

			TextReader reader =
				new StreamReader(filename);
			OfxProtocole ovp = new OfxProtocole();
			if (config != null)
				ovp.Config = config;
			AbstractResponseMessageSetCollection
				responses
				= new AbstractResponseMessageSetCollection();
			BankResponseMessageSetV1
				bankresp = null;
			StatementTransactionResponse
				stmttransresp = null;
			string line = "";
			#region Read OFX in filename
			// Search for the OFX tag
			if (ovp.Config != null)
			{
				// Same ARCHIVE and MONEY switches as in ReadOfxV1File.
				int i = ovp.Config.GetIndex("%DEFAULT%","%DEFAULT%","%DEFAULT%");
				if ( i >= 0 )
				{
					if (ovp.Config.ACCOUNTS[i].ARCHIVE != null
						&& ovp.Config.ACCOUNTS[i].ARCHIVE.Equals("0"))
					{
						ovp.WriteDb = false;
					}
					if (ovp.Config.ACCOUNTS[i].MONEY != null
						&& ovp.Config.ACCOUNTS[i].MONEY.Equals("0"))
					{
						ovp.WriteMny = false;
					}
				}
			}
			while ( reader.Peek() != -1 )
			{
				line = reader.ReadLine().Trim();
				Match match = rx.Match(line);
				if ( match.Success && match.Groups["code"].Value.Equals("OFC") )
					break;
			}
			// Each ACCTSTMT adds a sign-on set and a bank set, so the item count is twice the
			// number of statements.
			while ( reader.Peek() != -1 )
			{
				line = reader.ReadLine().Trim();
				Match match = rx.Match(line);
				if ( match.Success && match.Groups["code"].Value.Equals("/OFC") )
						break;
				if ( match.Success )
					switch ( match.Groups["code"].Value )
				{
					case "ACCTSTMT":
						SignonResponseMessageSetV1 ssmv1 = new SignonResponseMessageSetV1();
						ssmv1.SONRS = new SignonResponse();
						ssmv1.SONRS.STATUS = new Status();
						responses.Add(ssmv1);
						bankresp = new BankResponseMessageSetV1();
						bankresp.Items = new AbstractResponse[1];
						stmttransresp = new StatementTransactionResponse();
						stmttransresp.STATUS =
							new Status();
						stmttransresp.TRNUID =
							"101";
						stmttransresp.STMTRS =
							new StatementResponse();
						bankresp.Items[0] =
							stmttransresp;
						responses.Add(bankresp);
						break;
					case "ACCTFROM":
						stmttransresp.STMTRS.BANKACCTFROM =
							new BankAccount();
						stmttransresp.STMTRS.BANKACCTFROM.ReadOfc(reader);
						break;
					case "STMTRS" :
						stmttransresp.STMTRS.ReadOfc(reader);
						break;
				}
			}
			reader.Close();
			#endregion
			ovp.Items = new AbstractResponseMessageSet[responses.Count];
			for ( int i = 0 ; i < responses.Count ; i++ )
				ovp.Items[i] = responses[i];
			ovp.Normalize();
			return ovp;
		}
		#endregion
		#region Read QIFFile
		/*
		//generic qfx from QIF :
		QIF
		!Type:Bank
		-         |   0|1
		-^        |   1|C|payee        |memo|-n°
		-D        | date|EDR
		-/        | 5/13'04
		-/        | 5/13/2004
		-T        | amount +=CREDIT, -=DEBIT
		-N        | PRLVMT -> PAYMENT
		-         | prlvmt;payment;carte;debit;virt;txfer;xfer;vmtrec;credit;dpt;dep;atm;check;int
		-P        | NAME
		-M        | MEMO
		-^        |
		-/        |

		//OFX from OFC :
		<TRNTYPE> : CREDIT DEBIT INT DIV FEE SRVCHG DEP ATM POS XFER CHECK PAYMENT CASH DIRECTDEP DIRECTDEBIT REPEATPMT HOLD OTHER (CREDIT+=)
		<DTPOSTED> : (20040513)
		<TRNAMT> : virgule comme decimal (
		<NAME> : bob
		<SIC> 			Standard Industry Code for Merchant Category (BER:PIC SIC merchant category codes)
		#<CHECKNUM> 	Check number for CHECK; may also be used for another type of idenitifying number like the number for an ATM (M)
		#<MEMO> 		A description and/or memo for the other party (O)
		#<PAYEEID> 		Unique identifier for payees (O)
		#<REFNUM> 		Unique identifier for transaction (O)
		#<FITID> 		Transaction ID, used for identification in the Web Connect flat file (O)
		*/
		#region Hashtables required
		private static Hashtable QifHashTable = null;
		#endregion
		public static OfxProtocole ReadQifFile(string filename)
		{
			return ReadQifFile(filename,null);
		}
		/// <summary>
		/// Builds one statement from the whole QIF file. Transactions are assembled line by line
		/// and typed from their N code or their amount's sign, and their dates set the statement's
		/// start and end. Account, balances and currency get fixed placeholder values.
		/// </summary>
		public static OfxProtocole ReadQifFile(string filename,CONFIG config)
		{
			// Built once on the first call and kept in a static field. Keys are upper case and are
			// looked up with the upper-cased N value. Codes that share a transaction type share a
			// case below; for example, 0 and 1 both give PAYMENT.
			if (QifHashTable == null)
			{
				QifHashTable = new Hashtable(28,0.5f);
				QifHashTable.Add("PRLVMT",0);
				QifHashTable.Add("PAYMENT",1);
				QifHashTable.Add("CARTE",2);
				QifHashTable.Add("DEBIT",3);
				QifHashTable.Add("VIRT",4);
				QifHashTable.Add("TXFR",5);
				QifHashTable.Add("XFER",6);
				QifHashTable.Add("VMTREC",7);
				QifHashTable.Add("CREDIT",8);
				QifHashTable.Add("DPT",9);
				QifHashTable.Add("DEP",10);
				QifHashTable.Add("ATM",11);
				QifHashTable.Add("INT",12);
			}

			TextReader reader =
				new StreamReader(filename);
			OfxProtocole ovp = new OfxProtocole();
			if (config != null)
				ovp.Config = config;
			AbstractResponseMessageSetCollection
				responses
				= new AbstractResponseMessageSetCollection();
			BankResponseMessageSetV1
				bankresp = null;
			StatementTransactionResponse
				stmttransresp = null;

			// The result always holds exactly two sets: a sign-on set with an empty status, then a
			// bank set with one statement response, TRNUID "101", which receives every
			// transaction.
			SignonResponseMessageSetV1
				ssmv1 = new SignonResponseMessageSetV1();
			ssmv1.SONRS = new SignonResponse();
			ssmv1.SONRS.STATUS = new Status();
			responses.Add(ssmv1);
			bankresp = new BankResponseMessageSetV1();
			bankresp.Items = new AbstractResponse[1];
			stmttransresp = new StatementTransactionResponse();
			stmttransresp.STATUS = new Status();
			stmttransresp.TRNUID = "101";
			stmttransresp.STMTRS = new
				StatementResponse();
			bankresp.Items[0] = stmttransresp;
			responses.Add(bankresp);
			StatementTransaction
				stmttran = null;
			StatementTransactionCollection
				stmttrancoll =
				new StatementTransactionCollection();
			string StartStmt= "99999999";
			string EndStmt= "00000000";

			string line =
				"";
			#region Read OFX in filename
			// Search for the OFX tag
			if (ovp.Config != null)
			{
				// Same ARCHIVE and MONEY switches as in ReadOfxV1File.
				int i = ovp.Config.GetIndex("%DEFAULT%","%DEFAULT%","%DEFAULT%");
				if ( i >= 0 )
				{
					if (ovp.Config.ACCOUNTS[i].ARCHIVE != null
						&& ovp.Config.ACCOUNTS[i].ARCHIVE.Equals("0"))
					{
						ovp.WriteDb = false;
					}
					if (ovp.Config.ACCOUNTS[i].MONEY != null
						&& ovp.Config.ACCOUNTS[i].MONEY.Equals("0"))
					{
						ovp.WriteMny = false;
					}
				}
			}
			// Lines are dispatched on their first character; blank lines and lines starting with
			// anything else, such as the !Type header, are ignored. A D line opens a transaction,
			// T, N, M and P lines fill it, and ^ types it and adds it to the list, so a trailing
			// transaction with no ^ is not kept.
			while ( reader.Peek() != -1 )
			{
				line = reader.ReadLine().Trim();
				if (line.Length > 0)
					switch (line.Substring(0,1))
					{
						case "D" :
							stmttran =
								new StatementTransaction();
							// Matches month/day'year with a one- or two-digit month and day and a
							// four-digit year. The format string pads them into yyyyMMdd, so month
							// 5 and day 3 become "0503" after the year.
							rx = new Regex(@"D(?<month>\d{1,2})\/(?<day>\d{1,2})'(?<year>\d{4})");
							Match matchd = rx.Match(line);
							if (matchd.Success)
							{
								stmttran.DTPOSTED =
									String.Format("{0:0000}{1:00}{2:00}",
									Convert.ToInt32(matchd.Groups["year"].Value),
									Convert.ToInt32(matchd.Groups["month"].Value),
									Convert.ToInt32(matchd.Groups["day"].Value));
							}
							else
							{
								// Fallbacks chosen by total length, D included. A 9-character line
								// is read as D, a two-digit day, a separator, the month, a
								// separator and a two-digit year, with "20" put in front of the
								// year.
								if (line.Length == 9)
									stmttran.DTPOSTED =
										"20"+
										line.Substring(7,2)+
										line.Substring(4,2)+
										line.Substring(1,2);
								// An 11-character line has day, month and four-digit year at
								// positions 1, 4 and 7. Spaces become zeros, so a day written " 5"
								// turns into "05".
								if (line.Length == 11)
								{
									stmttran.DTPOSTED =
										line.Substring(7,4)+
										line.Substring(4,2)+
										line.Substring(1,2);
									stmttran.DTPOSTED =
										stmttran.DTPOSTED.Replace(" ","0");
								}
								// A 12-character line has one extra character after the D, which
								// shifts day, month and year to positions 2, 5 and 8.
								if (line.Length == 12)
									stmttran.DTPOSTED =
										line.Substring(8,4)+
										line.Substring(5,2)+
										line.Substring(2,2);
							}
							// StartStmt begins above and EndStmt below any 8-digit date, so the
							// first transaction sets both. With no transactions they keep the
							// values "99999999" and "00000000". A date in no form above is left
							// out of both.
							if (stmttran.DTPOSTED != null && Convert.ToInt32(stmttran.DTPOSTED) <
								Convert.ToInt32(StartStmt))
							{
								StartStmt= stmttran.DTPOSTED;
							}
							if (Convert.ToInt32(stmttran.DTPOSTED) >
								Convert.ToInt32(EndStmt))
							{
								EndStmt = stmttran.DTPOSTED;
							}
							break;
						// T, N, M and P lines write into the transaction opened by the last D
						// line, so they must follow one. The text after the letter is kept as
						// written, so "T-12.50" stores "-12.50".
						case "T" :
							stmttran.TRNAMT =
								line.Substring(1,line.Length-1);
							break;
						case "N" :
							stmttran.CHECKNUM =
								line.Substring(1,line.Length-1);
							// An N value of exactly "ATM" is typed here. The ^ step types it again
							// from the table, where ATM also maps to ATM, so the result is the
							// same.
							if (stmttran.CHECKNUM == "ATM")
								stmttran.TRNTYPE =
									TransactionEnum.ATM;
							break;
						case "M" :
							stmttran.MEMO =
								line.Substring(1,line.Length-1);
							break;
						case "P" :
							stmttran.NAME_PAYEE =
								line.Substring(1,line.Length-1);
							break;
						case "^" :
							// A transaction with a memo but no payee uses the memo as its payee
							// name, and the memo is cleared.
							if (stmttran.NAME_PAYEE == null
								&& stmttran.MEMO != null)
							{
								stmttran.NAME_PAYEE = stmttran.MEMO;
								stmttran.MEMO = null;
							}
							// With an N line, the upper-cased code picks the type: "Carte" becomes
							// CARTE and gives DEBIT, and any code not in the table, such as a
							// check number, gives CHECK. Without an N line the amount decides: a
							// leading '-' gives DEBIT and anything else gives CREDIT.
							string checknum = "";
							if (stmttran.CHECKNUM != null)
							{
								checknum = stmttran.CHECKNUM.ToUpper();
								object qifType = QifHashTable[checknum];
								switch (qifType == null ? -1 : (int)qifType)
								{
									case 0 :
									case 1 :
										stmttran.TRNTYPE =
											TransactionEnum.PAYMENT;
										break;
									case 2 :
									case 3 :
										stmttran.TRNTYPE =
											TransactionEnum.DEBIT;
										break;
									case 4 :
									case 5 :
									case 6 :
										stmttran.TRNTYPE =
											TransactionEnum.XFER;
										break;
									case 7 :
									case 8 :
										stmttran.TRNTYPE =
											TransactionEnum.CREDIT;
										break;
									case 9 :
									case 10 :
										stmttran.TRNTYPE =
											TransactionEnum.DEP;
										break;
									case 11 :
										stmttran.TRNTYPE =
											TransactionEnum.ATM;
										break;
									case 12 :
										stmttran.TRNTYPE =
											TransactionEnum.INT;
										break;
									default :
										stmttran.TRNTYPE =
											TransactionEnum.CHECK;
										break;
								}
							}
							else
							{
								if (stmttran.TRNAMT.StartsWith("-"))
								{
									stmttran.TRNTYPE =
										TransactionEnum.DEBIT;
								}
								else
								{
									stmttran.TRNTYPE =
										TransactionEnum.CREDIT;
								}
							}
							stmttran.AfNorm();
							stmttrancoll.Add(stmttran);
							break;
					}
			}
			reader.Close();

			// Balances are "0" and dated at the last posting date. The account IDs, CHECKING and
			// EUR are placeholders, since nothing read from the lines supplies them.
			stmttransresp.STMTRS.AVAILBAL =
				new AvailableBalance();
			stmttransresp.STMTRS.AVAILBAL.BALAMT =
				"0";
			stmttransresp.STMTRS.AVAILBAL.DTASOF =
				EndStmt;

			stmttransresp.STMTRS.BANKACCTFROM =
				new BankAccount();
			stmttransresp.STMTRS.BANKACCTFROM.ACCTID =
				"000000A";
			stmttransresp.STMTRS.BANKACCTFROM.ACCTTYPE =
				AccountEnum.CHECKING;
			stmttransresp.STMTRS.BANKACCTFROM.BANKID =
				"00000";
			stmttransresp.STMTRS.BANKACCTFROM.BRANCHID =
				"00000";

			// The list is built from the finished transactions, in file order.
			stmttransresp.STMTRS.BANKTRANLIST =
				new BankTransactionList(stmttrancoll);
			stmttransresp.STMTRS.BANKTRANLIST.DTEND =
				EndStmt;
			stmttransresp.STMTRS.BANKTRANLIST.DTSTART =
				StartStmt;

			stmttransresp.STMTRS.CURDEF =
				CurrencyEnum.EUR;
			stmttransresp.STMTRS.LEDGERBAL =
				new LedgerBalance();
			stmttransresp.STMTRS.LEDGERBAL.BALAMT =
				"0";
			stmttransresp.STMTRS.LEDGERBAL.DTASOF =
				EndStmt;

			#endregion

			ovp.Items = new AbstractResponseMessageSet[responses.Count];
			for ( int i = 0 ; i < responses.Count ; i++ )
				ovp.Items[i] = responses[i];

			ovp.Normalize();
			return ovp;
		}
		/// <summary>
		/// When fdefault exists, it is read as an OFX v1 template and the QIF transactions replace
		/// the transaction list of its bank statement, while account data and balance amounts stay
		/// as the template has them. When it doesn't exist, the plain QIF reader runs and config is
		/// not passed on.
		/// </summary>
		public static OfxProtocole ReadQifFile(string filename, CONFIG config,string fdefault)
		{
			OfxProtocole ovp = null;
			if (File.Exists(fdefault))
			{
				ovp = ReadOfxV1File(fdefault,config);
				BankTransactionList bkl = ovp.GetBankTransactionList(1,0);
				StatementTransaction stt = null;
				StatementTransactionCollection sttcoll =
					new StatementTransactionCollection();
				string StartStmt="99999999";
				string EndStmt="00000000";
				if (ovp.Config != null)
				{
					int i = ovp.Config.GetIndex("%DEFAULT%","%DEFAULT%","%DEFAULT%");
					if ( i >= 0 )
					{
						if (ovp.Config.ACCOUNTS[i].ARCHIVE != null
							&& ovp.Config.ACCOUNTS[i].ARCHIVE.Equals("0"))
						{
							ovp.WriteDb = false;
						}
						if (ovp.Config.ACCOUNTS[i].MONEY != null
							&& ovp.Config.ACCOUNTS[i].MONEY.Equals("0"))
						{
							ovp.WriteMny = false;
						}
					}
				}

				// This loop understands fewer date forms than the plain QIF reader and types
				// transactions differently.
				TextReader reader = new StreamReader(filename);
			  while ( reader.Peek() != -1 )
			  {
					string line = reader.ReadLine().Trim();
					if (line.Length > 0)
						switch (line.Substring(0,1))
						{
							case "D" :
								stt = new StatementTransaction();
								// Only the 9-character form is converted here: D plus dd?mm?yy,
								// with "20" put before the year.
								if (line.Length == 9)
								{
									stt.DTPOSTED = "20"+line.Substring(7,2)+line.Substring(4,2)+line.Substring(1,2);
								}
								if (Convert.ToInt32(stt.DTPOSTED) < Convert.ToInt32(StartStmt))
								{
									StartStmt=stt.DTPOSTED;
								}
								if (Convert.ToInt32(stt.DTPOSTED) > Convert.ToInt32(EndStmt))
								{
									EndStmt = stt.DTPOSTED;
								}
								break;
							case "T" :
								stt.TRNAMT = line.Substring(1,line.Length-1);
								break;
							case "N" :
								stt.CHECKNUM = line.Substring(1,line.Length-1);
								break;
							case "M" :
								stt.MEMO = line.Substring(1,line.Length-1);
								break;
							case "P" :
								stt.NAME_PAYEE = line.Substring(1,line.Length-1);
								break;
							case "^" :
								if (stt.NAME_PAYEE == null
									&& stt.MEMO != null)
								{
									stt.NAME_PAYEE = stt.MEMO;
									stt.MEMO = null;
								}
								// Exact, case-sensitive N values pick the type. A missing N or any
								// other value gives CHECK, and the amount's sign plays no part,
								// unlike in the plain QIF reader.
								switch (stt.CHECKNUM)
								{
									case "Prlvmt" :
										stt.TRNTYPE = TransactionEnum.PAYMENT;
										break;
									case "Carte" :
										stt.TRNTYPE = TransactionEnum.DEBIT;
										break;
									case "VIRT" :
										stt.TRNTYPE = TransactionEnum.XFER;
										break;
									case "VMTREC" :
										stt.TRNTYPE = TransactionEnum.CREDIT;
										break;
									case "Dpt" :
										stt.TRNTYPE = TransactionEnum.DEP;
										break;
									default:
										stt.TRNTYPE = TransactionEnum.CHECK;
										break;
								}
								sttcoll.Add(stt);
								break;
						}
				}
				reader.Close();
				// The template must hold a bank set as its second item, a statement response first
				// in that set, and both balances, since they are cast and written without checks.
				BankResponseMessageSetV1 brmsv1 = (BankResponseMessageSetV1)ovp.Items[1];
				StatementTransactionResponse strs = (StatementTransactionResponse)brmsv1.Items[0];

				strs.STMTRS.AVAILBAL.DTASOF = EndStmt;
				strs.STMTRS.LEDGERBAL.DTASOF = EndStmt;

				bkl.DTEND = EndStmt;
				bkl.DTSTART = StartStmt;
				bkl.STMTTRN = new ZalveVex.Ofx.StatementTransaction[sttcoll.Count];
				// The template's sign-on set is replaced by a fresh one with an empty status.
				ZalveVex.Ofx.SignonResponseMessageSetV1
					ssmv1 = new ZalveVex.Ofx.SignonResponseMessageSetV1();
				ssmv1.SONRS = new ZalveVex.Ofx.SignonResponse();
				ssmv1.SONRS.STATUS = new ZalveVex.Ofx.Status();
				ovp.Items[0] = ssmv1;
				for ( int i = 0 ; i < sttcoll.Count ; i++ )
					bkl.STMTTRN[i] = sttcoll[i];
			}
			else
			{
				ovp = ReadQifFile(filename);
			}
			ovp.Normalize();
			return ovp;
		}
		#endregion
		#region Read CSVFile
		/*
		//generic qfx from QIF :
		QIF
		!Type:Bank
		-         |   0|1
		-^        |   1|C|payee        |memo|-n°
		-D        | date|EDR
		-/        | 5/13'04
		-/        | 5/13/2004
		-T        | amount +=CREDIT, -=DEBIT
		-N        | PRLVMT -> PAYMENT
		-         | prlvmt;payment;carte;debit;virt;txfer;xfer;vmtrec;credit;dpt;dep;atm;check;int
		-P        | NAME
		-M        | MEMO
		-^        |
		-/        |

		//OFX from OFC :
		<TRNTYPE> : CREDIT DEBIT INT DIV FEE SRVCHG DEP ATM POS XFER CHECK PAYMENT CASH DIRECTDEP DIRECTDEBIT REPEATPMT HOLD OTHER (CREDIT+=)
		<DTPOSTED> : (20040513)
		<TRNAMT> : virgule comme decimal (
		<NAME> : bob
		<SIC> 			Standard Industry Code for Merchant Category (BER:PIC SIC merchant category codes)
		#<CHECKNUM> 	Check number for CHECK; may also be used for another type of idenitifying number like the number for an ATM (M)
		#<MEMO> 		A description and/or memo for the other party (O)
		#<PAYEEID> 		Unique identifier for payees (O)
		#<REFNUM> 		Unique identifier for transaction (O)
		#<FITID> 		Transaction ID, used for identification in the Web Connect flat file (O)

		CIC
		0 	A -> %DTPOSTED% -> Ancienne date Eur
		1 	B -> %DTUSER% -> Date Opé Eur
		2 	C -> %DTAVAIL% -> Valeur Eur
		3 	D -> %TRNAMT% -> Debit Euros
		4 	E -> %CREDIT% -> Credit Euros
		5 	F -> %DEBIT% -> -(=)
		6 	G -> %NAME% -> NAME PAYEE
		7 	H -> %SIC% -> Code
		8 	I -> %CHECKNUM% -> Chèque n°Contrat
		9 	J -> %MEMO% -> Libellé détaillé
		10 	K -> %PAYEEID% -> Réf. client
		11 K -> %REFNUM%
		12 L -> %FITID%
		13 M -> %TRNTYPE%
		*/
		#region Hashtables required
		private static Hashtable CsvHashTable = null;
		private static Hashtable OldCsvHashTable = null;
		#endregion
		/// <summary>
		/// Reads delimited text into one bank statement. The config entry chosen by GetCsv supplies
		/// the separator, the column layout and the account IDs. Each row becomes a transaction
		/// when it has a non-zero amount and a posting date, and the posting dates seen set the
		/// statement's range.
		/// </summary>
		public static OfxProtocole ReadCsvFile(string filename,CONFIG config)
		{
			// Column names from the config are looked up here. Keys are case-sensitive, and a name
			// not listed selects no case, so its column is ignored.
			if (CsvHashTable==null)
			{
				CsvHashTable = new Hashtable(28,0.5f);
				CsvHashTable.Add("%DTPOSTED%",0);
				CsvHashTable.Add("%DTUSER%",1);
				CsvHashTable.Add("%DTAVAIL%",2);
				CsvHashTable.Add("%TRNAMT%",3);
				CsvHashTable.Add("%CREDIT%",4);
				CsvHashTable.Add("%DEBIT%",5);
				CsvHashTable.Add("%NAME%",6);
				CsvHashTable.Add("%SIC%",7);
				CsvHashTable.Add("%CHECKNUM%",8);
				CsvHashTable.Add("%MEMO%",9);
				CsvHashTable.Add("%PAYEEID%",10);
				CsvHashTable.Add("%REFNUM%",11);
				CsvHashTable.Add("%FITID%",12);
				CsvHashTable.Add("%TRNTYPE%",13);
			}

            TextReader reader = new StreamReader(filename);

            OfxProtocole ovp =
                new OfxProtocole();
            // Unlike the other readers, this one sets Config even when the argument is null.
            ovp.Config = config;
            AbstractResponseMessageSetCollection
                responses
                = new AbstractResponseMessageSetCollection();
            BankResponseMessageSetV1
                bankresp = null;
            StatementTransactionResponse
                stmttransresp = null;

            SignonResponseMessageSetV1
                ssmv1 =
                new SignonResponseMessageSetV1();
            ssmv1.SONRS =
                new SignonResponse();
            ssmv1.SONRS.STATUS =
                new Status();
            responses.Add(ssmv1);
            bankresp =
                new BankResponseMessageSetV1();
            bankresp.Items =
                new AbstractResponse[1];
            stmttransresp =
                new StatementTransactionResponse();
            stmttransresp.STATUS =
                new Status();
            stmttransresp.TRNUID =
                "101";
            stmttransresp.STMTRS =
                new StatementResponse();
            bankresp.Items[0] =
                stmttransresp;
            responses.Add(bankresp);
            StatementTransaction
                stmttran =
                null;
            StatementTransactionCollection
                stmttrancoll =
                new StatementTransactionCollection();
            // The account is created before reading so the config can fill its IDs; after reading,
            // placeholders are applied only to IDs that are still null.
            stmttransresp.STMTRS.BANKACCTFROM =
                new BankAccount();
            string StartStmt="99999999";
            string EndStmt="00000000";
            string line = "";

            // Maps column numbers to names. The config's COLNUM is 1-based: field i of a line
            // looks up slot i+1, so COLNUM 1 is the first field. Numbers above 255 cannot be
            // stored.
            string[] ColumnName = new string[256];

            #region Read configuration from config object
            int idx=-1;
            if (ovp.Config != null)
            {
                // The entry at the returned index provides the account IDs, the two switches, the
                // separator and the column map. With no config, or an index below 0, none of these
                // are set.
                idx = ovp.Config.GetCsv();
                if ( idx >= 0 )
                {
					stmttransresp.STMTRS.BANKACCTFROM.BANKID =
						ovp.Config.ACCOUNTS[idx].BANKID;
					stmttransresp.STMTRS.BANKACCTFROM.BRANCHID =
						ovp.Config.ACCOUNTS[idx].BRANCHID;
					stmttransresp.STMTRS.BANKACCTFROM.ACCTID =
						ovp.Config.ACCOUNTS[idx].ACCTID;
                    if (ovp.Config.ACCOUNTS[idx].ARCHIVE != null
                        && ovp.Config.ACCOUNTS[idx].ARCHIVE.Equals("0"))
                    {
                        ovp.WriteDb = false;
                    }
                    if (ovp.Config.ACCOUNTS[idx].MONEY != null
                        && ovp.Config.ACCOUNTS[idx].MONEY.Equals("0"))
                    {
                        ovp.WriteMny = false;
                    }
                    // Every character of SEP acts as a separator, and %TAB% stands for a tab, so
                    // ";%TAB%" splits on both semicolons and tabs.
                    line =
                        ovp.Config.ACCOUNTS[idx].COLS.SEP;
                    line =
                        line.Replace("%TAB%","\t");
                    for ( int i = 0 ; i < ovp.Config.ACCOUNTS[idx].COLS.COL.Length ; i++ )
                    {
                        ColumnName[Convert.ToInt16(ovp.Config.ACCOUNTS[idx].COLS.COL[i].COLNUM)] =
                            ovp.Config.ACCOUNTS[idx].COLS.COL[i].COLNAME;
                    }
                }
            }
            // With no separator configured, the array is empty and String.Split then splits on
            // white space.
            char[] seps =
                line.ToCharArray();
            #endregion
            // Lines with fewer than three fields are skipped. A row whose date text does not
            // convert, or whose amount reads as 0, is dropped further on; this also drops a header
            // row that holds text titles in those fields.
            while ( reader.Peek() != -1 )
            {
                line = reader.ReadLine().Trim();
                string[] datas =
                    line.Split(seps);
                string val;
                if ( datas.Length > 2 )
                {
                    stmttran = new StatementTransaction();
                    for ( int i = 0 ; i < datas.Length ; i++ )
                    {
                        if ( ColumnName[i+1] != null )
                        {
                            object colType = CsvHashTable[ColumnName[i+1]];
                            switch ( colType == null ? -1 : (int)colType )
                        {
                            case 0:
                                val =
                                    StringDateTimeToOfxDateTime(datas[i]);
                                // A date that does not convert leaves the field unset and the
                                // range untouched.
                                if (val.Equals(""))
                                    break;
                                stmttran.DTPOSTED = val;
                                // Converted dates are 8 (yyyyMMdd) or 14 digits (yyyyMMddHHmmss), so
                                // they are compared as text: a date sorts before its own times.
                                if ( String.CompareOrdinal(stmttran.DTPOSTED,
                                    StartStmt) < 0 )
                                    StartStmt = stmttran.DTPOSTED;
                                if ( String.CompareOrdinal(stmttran.DTPOSTED,
                                    EndStmt) > 0 )
                                    EndStmt = stmttran.DTPOSTED;
                                break;
                            case 1:
                                val =
                                    StringDateTimeToOfxDateTime(datas[i]);
                                if (val.Equals(""))
                                    break;
                                stmttran.DTUSER = val;
                                break;
                            case 2:
                                val =
                                    StringDateTimeToOfxDateTime(datas[i]);
                                if (val.Equals(""))
                                    break;
                                stmttran.DTAVAIL= val;
                                break;
                            // A signed amount column: the sign gives DEBIT or CREDIT. Unlike cases
                            // 4 and 5, a value that does not convert is still stored, as an empty
                            // string, which counts as CREDIT and then reads as 0 in the keep
                            // check.
                            case 3:
                                stmttran.TRNAMT = StringAmountToOfxAmount(datas[i]);
                                if (stmttran.TRNAMT.StartsWith("-"))
                                    stmttran.TRNTYPE = TransactionEnum.DEBIT;
                                else
                                    stmttran.TRNTYPE = TransactionEnum.CREDIT;
                                break;
                            // A credit column keeps its own sign. An empty cell is skipped, so
                            // when a row has both a credit and a debit column the non-empty one
                            // wins; if both hold values, the later column overwrites the earlier.
                            case 4:
                                val =
                                    StringAmountToOfxAmount(datas [i]);
                                if (val.Equals(""))
                                    break;
                                stmttran.TRNAMT = val;
								if (stmttran.TRNAMT.StartsWith("-"))
                                    stmttran.TRNTYPE = TransactionEnum.DEBIT;
                                else
                                    stmttran.TRNTYPE = TransactionEnum.CREDIT;
                                break;
                            // A debit column holds money going out, so the sign is flipped:
                            // "12.50" becomes "-12.50" as DEBIT, and "-12.50" becomes "12.50" as
                            // CREDIT.
                            case 5:
                                val =
                                    StringAmountToOfxAmount(datas[i]);
                                if (val.Equals(""))
                                    break;
                                stmttran.TRNAMT =
                                    StringAmountToOfxAmount(datas[i]);
                                if (stmttran.TRNAMT.StartsWith("-"))
                                {
                                    stmttran.TRNAMT = stmttran.TRNAMT.Replace("-","");
                                    stmttran.TRNTYPE = TransactionEnum.CREDIT;
                                }
                                else
                                {
                                    stmttran.TRNAMT = "-" + stmttran.TRNAMT;
                                    stmttran.TRNTYPE = TransactionEnum.DEBIT;
                                }
                                break;
                            case 6:
                                stmttran.NAME_PAYEE = datas[i];
                                break;
                            case 7:
                                stmttran.SIC = datas[i];
                                break;
                            case 8:
                                stmttran.CHECKNUM = datas[i];
                                break;
                            case 9:
                                stmttran.MEMO =
                                    datas[i];
                                break;
                            case 10:
                                stmttran.PAYEEID =
                                    datas[i];
                                break;
                            case 11:
                                stmttran.REFNUM =
                                    datas[i];
                                break;
                            case 12:
                                stmttran.FITID =
                                    datas[i];
                                break;
                            // The text must equal an enum name exactly or it becomes OTHER. It
                            // overrides a type set by an amount column only when it comes later in
                            // the row.
                            case 13:
                                stmttran.TRNTYPE =
                                    StringToTrnEnum(datas[i]);
                                break;
                        }
                        }
                    }
                    // StringToDouble gives 0 for empty or unparseable amounts, so such rows are
                    // dropped along with true zero amounts.
                    if (Tools.StringToDouble(stmttran.TRNAMT) != 0
                        && stmttran.DTPOSTED != null)
                        stmttrancoll.Add(stmttran);
                }
            }
            reader.Close();

            stmttransresp.STMTRS.AVAILBAL =
                new AvailableBalance();
            stmttransresp.STMTRS.AVAILBAL.BALAMT =
                "0";
            stmttransresp.STMTRS.AVAILBAL.DTASOF =
                EndStmt;

            // Placeholders fill only the IDs the config left null; the account type is always
            // CHECKING and the currency EUR.
            if (stmttransresp.STMTRS.BANKACCTFROM.ACCTID == null)
                stmttransresp.STMTRS.BANKACCTFROM.ACCTID =
                    "000000A";
            stmttransresp.STMTRS.BANKACCTFROM.ACCTTYPE =
                AccountEnum.CHECKING;
            if (stmttransresp.STMTRS.BANKACCTFROM.BANKID == null)
                stmttransresp.STMTRS.BANKACCTFROM.BANKID =
                    "00000";
            if (stmttransresp.STMTRS.BANKACCTFROM.BRANCHID == null)
                stmttransresp.STMTRS.BANKACCTFROM.BRANCHID =
                    "00000";

            stmttransresp.STMTRS.BANKTRANLIST =
                new BankTransactionList(stmttrancoll);
            stmttransresp.STMTRS.BANKTRANLIST.DTEND =
                EndStmt;
            stmttransresp.STMTRS.BANKTRANLIST.DTSTART =
                StartStmt;

            stmttransresp.STMTRS.CURDEF =
                CurrencyEnum.EUR;
            stmttransresp.STMTRS.LEDGERBAL =
                new LedgerBalance();
            stmttransresp.STMTRS.LEDGERBAL.BALAMT =
                "0";
            stmttransresp.STMTRS.LEDGERBAL.DTASOF =
                EndStmt;

            ovp.Items = new AbstractResponseMessageSet[responses.Count];
            for ( int i = 0 ; i < responses.Count ; i++ )
                ovp.Items[i] = responses[i];

            ovp.Normalize();
            return ovp;
        }
        /// <summary>
        /// Older layout. fdefault is read as an OFX v1 template with no config, so the switches and
        /// column map come from the Config held by the returned object, and the parsed rows replace
        /// the template's bank transaction list. Without fdefault, the file is read by the plain
        /// QIF reader, not as CSV.
        /// </summary>
        public static OfxProtocole ReadCsvFile(string filename,string fdefault)
		{
			// Fewer codes than CsvHashTable: one signed amount column and only the posting date.
			if (OldCsvHashTable==null)
			{
				OldCsvHashTable = new Hashtable(20,0.5f);
				OldCsvHashTable.Add("%DTPOSTED%",0);
				OldCsvHashTable.Add("%TRNAMT%",1);
				OldCsvHashTable.Add("%NAME%",2);
				OldCsvHashTable.Add("%SIC%",3);
				OldCsvHashTable.Add("%CHECKNUM%",4);
				OldCsvHashTable.Add("%MEMO%",5);
				OldCsvHashTable.Add("%PAYEEID%",6);
				OldCsvHashTable.Add("%REFNUM%",7);
				OldCsvHashTable.Add("%FITID%",8);
				OldCsvHashTable.Add("%TRNTYPE%",9);
			}

			OfxProtocole ovp = null;
			if (File.Exists(fdefault))
			{
				ovp = ReadOfxV1File(fdefault);
				BankTransactionList bkl = ovp.GetBankTransactionList(1,0);
				StatementTransaction stt = null;
				StatementTransactionCollection sttcoll =
					new StatementTransactionCollection();
				string StartStmt="99999999";
				string EndStmt="00000000";
				string line = "";

				string[] ColumnName = new string[256];
				if (ovp.Config != null)
				{
					// Same ARCHIVE and MONEY switches as in ReadOfxV1File. The same entry also
					// gives the separator and the columns, so with no entry the separator is empty
					// and lines split on white space.
					int i = ovp.Config.GetIndex("%DEFAULT%","%DEFAULT%","%DEFAULT%");
					if ( i >= 0 )
					{
						if (ovp.Config.ACCOUNTS[i].ARCHIVE != null
							&& ovp.Config.ACCOUNTS[i].ARCHIVE.Equals("0"))
						{
							ovp.WriteDb = false;
						}
						if (ovp.Config.ACCOUNTS[i].MONEY != null
							&& ovp.Config.ACCOUNTS[i].MONEY.Equals("0"))
						{
							ovp.WriteMny = false;
						}
						line = ovp.Config.ACCOUNTS[i].COLS.SEP;
						line = line.Replace("%TAB%","\t");
						for ( int j = 0 ; j < ovp.Config.ACCOUNTS[i].COLS.COL.Length ; j++ )
						{
							ColumnName[Convert.ToInt16(ovp.Config.ACCOUNTS[i].COLS.COL[j].COLNUM)] =
								ovp.Config.ACCOUNTS[i].COLS.COL[j].COLNAME;
						}
					}
				}
				char[] seps = line.ToCharArray();

				TextReader reader = new StreamReader(filename);
			  while ( reader.Peek() != -1 )
			  {
					line = reader.ReadLine().Trim();
					string[] datas = line.Split(seps);

					if (datas.Length > 2)
					{
						// datas rempli
						stt = new StatementTransaction();
						for ( int i = 0 ; i < datas.Length ; i++ )
						{
							if (ColumnName[i+1] != null)
							{
							object colType = OldCsvHashTable[ColumnName[i+1]];
							switch (colType == null ? -1 : (int)colType)
							{
								case 0:
									// Only 10-character dates laid out as dd?MM?yyyy are
									// converted, to yyyyMMdd.
									if (datas[i].Length == 10)
									{
										stt.DTPOSTED =
											datas[i].Substring(6,4)+
											datas[i].Substring(3,2)+
											datas[i].Substring(0,2);
									}
									if (Convert.ToInt32(stt.DTPOSTED) < Convert.ToInt32(StartStmt))
									{
										StartStmt=stt.DTPOSTED;
									}
									if (Convert.ToInt32(stt.DTPOSTED) > Convert.ToInt32(EndStmt))
									{
										EndStmt = stt.DTPOSTED;
									}
									break;
								case 1:
									// The decimal comma becomes a dot and the value is padded to
									// two decimals: "12,5" becomes "12.50". A value with no
									// separator, such as "12" or "5", is left as is.
									stt.TRNAMT = datas[i].Replace(",",".");
									while (stt.TRNAMT.IndexOf('.') >= 0 && stt.TRNAMT.Length - stt.TRNAMT.IndexOf('.') < 3)
										stt.TRNAMT = stt.TRNAMT + "0";
									if (stt.TRNAMT.StartsWith("-"))
										stt.TRNTYPE = TransactionEnum.DEBIT;
									else
										stt.TRNTYPE = TransactionEnum.CREDIT;
									break;
								case 2:
									stt.NAME_PAYEE = datas[i];
									break;
								case 3:
									stt.SIC = datas[i];
									break;
								case 4:
									stt.CHECKNUM = datas[i];
									break;
								case 5:
									stt.MEMO = datas[i];
									break;
								case 6:
									stt.PAYEEID = datas[i];
									break;
								case 7:
									stt.REFNUM = datas[i];
									break;
								case 8:
									stt.FITID = datas[i];
									break;
								case 9:
									stt.TRNTYPE = StringToTrnEnum(datas[i]);
									break;
							}
							}
						}
						// Same keep rule as in the config-driven reader: a non-zero amount and a
						// posting date.
						if (Tools.StringToDouble(stt.TRNAMT) != 0
							&& stt.DTPOSTED != null)
							sttcoll.Add(stt);
					}
				}
				reader.Close();
				// Same template requirements as in ReadQifFile with a template: a bank set second,
				// a statement response first in it, and both balances present.
				BankResponseMessageSetV1 brmsv1 = (BankResponseMessageSetV1)ovp.Items[1];
				StatementTransactionResponse strs = (StatementTransactionResponse)brmsv1.Items[0];

				strs.STMTRS.AVAILBAL.DTASOF = EndStmt;
				strs.STMTRS.LEDGERBAL.DTASOF = EndStmt;

				bkl.DTEND = EndStmt;
				bkl.DTSTART = StartStmt;
				bkl.STMTTRN = new ZalveVex.Ofx.StatementTransaction[sttcoll.Count];
				ZalveVex.Ofx.SignonResponseMessageSetV1 ssmv1 = new ZalveVex.Ofx.SignonResponseMessageSetV1();
				ssmv1.SONRS = new ZalveVex.Ofx.SignonResponse();
				ssmv1.SONRS.STATUS = new ZalveVex.Ofx.Status();
				ovp.Items[0] = ssmv1;
				for ( int i = 0 ; i < sttcoll.Count ; i++ )
					bkl.STMTTRN[i] = sttcoll[i];
			}
			else
			{
				ovp = ReadQifFile(filename);
			}
			ovp.Normalize();
			return ovp;
		}
		#endregion
		#region Read MDBFile
		/// <summary>
		/// Reads accounts and transactions from a database through OleDb. Accounts whose ACCTTYPE
		/// is not 255 become bank statements, and those with 255 become credit-card statements. For
		/// each account, a second query loads its STMTTRN rows ordered by DTPOSTED and sets the
		/// statement's date range. Errors inside either pass are written to the sign-on status, not
		/// thrown.
		/// </summary>
		public static OfxProtocole ReadMdbFile(string filename)
		{
			OfxProtocole ovp;
			ovp = new OfxProtocole();
			AbstractResponseMessageSetCollection
				responses
				= new AbstractResponseMessageSetCollection();
			ZalveVex.Ofx.SignonResponseMessageSetV1
				ssmv1 =
				new ZalveVex.Ofx.SignonResponseMessageSetV1();
			ssmv1.SONRS =
				new ZalveVex.Ofx.SignonResponse();
			ssmv1.SONRS.STATUS =
				new ZalveVex.Ofx.Status();
			responses.Add(ssmv1);
			// Both balances of every account are dated today, in yyyyMMdd form, not from the
			// stored data.
			string DateNow = DateTimeToString(DateTime.Now);
			int iBankId = 0;
			// The connection stays open through both passes and is closed after the credit-card
			// pass.
			ovp.DbConnection(filename);
			ovp.OfxDbConnection.Open();
			BankResponseMessageSetV1
				bankresp = null;
			StatementTransactionResponse
				stmttransresp = null;
			OleDbCommand
				BAcctCmd =
				new OleDbCommand
					("SELECT BANKACCTFROM, CURDEF, BANKID, ACCTID, BRANCHID, ACCTTYPE, LEDGERBAL, AVAILBAL FROM BANKACCTFROM WHERE ((BANKACCTFROM.ACCTTYPE)<>255) ORDER BY ACCTTYPE;",
					ovp.OfxDbConnection);
			try
			{
				StatementTransactionResponseCollection
					StmtTrans =
					new StatementTransactionResponseCollection();
				OleDbDataReader
					BAcct = BAcctCmd.ExecuteReader();
				while (BAcct.Read())
				{
					iBankId = (int)BAcct["BANKACCTFROM"];

					// The bank set is created on the first row only, so a database without such
					// accounts yields no bank set at all.
					if (bankresp == null)
					{
						bankresp = new BankResponseMessageSetV1();
						responses.Add(bankresp);
					}
					stmttransresp = new StatementTransactionResponse();
					stmttransresp.STATUS =
						new Status();
					// TRNUID holds the account key so the second pass can query that account's
					// transactions.
					stmttransresp.TRNUID =
						BAcct["BANKACCTFROM"].ToString();
					StmtTrans.Add(stmttransresp);
					stmttransresp.STMTRS =
						new StatementResponse();
					// CURDEF and ACCTTYPE are stored as numbers and cast straight to the enums,
					// with no check that the value is defined.
					stmttransresp.STMTRS.CURDEF =
						(CurrencyEnum)System.Convert.ToInt16(BAcct["CURDEF"].ToString());
					stmttransresp.STMTRS.BANKACCTFROM =
						new BankAccount();
					stmttransresp.STMTRS.BANKACCTFROM.ACCTID =
						BAcct["ACCTID"].ToString();
					stmttransresp.STMTRS.BANKACCTFROM.BANKID =
						BAcct["BANKID"].ToString();
					stmttransresp.STMTRS.BANKACCTFROM.BRANCHID =
						BAcct["BRANCHID"].ToString();
					stmttransresp.STMTRS.BANKACCTFROM.ACCTTYPE =
						(AccountEnum)System.Convert.ToInt16(BAcct["ACCTTYPE"].ToString());
					stmttransresp.STMTRS.LEDGERBAL =
						new LedgerBalance();
					stmttransresp.STMTRS.LEDGERBAL.BALAMT =
						BAcct["LEDGERBAL"].ToString();
					stmttransresp.STMTRS.LEDGERBAL.DTASOF =
						DateNow;
					stmttransresp.STMTRS.AVAILBAL =
						new AvailableBalance();
					stmttransresp.STMTRS.AVAILBAL.BALAMT =
						BAcct["AVAILBAL"].ToString();
					stmttransresp.STMTRS.AVAILBAL.DTASOF =
						DateNow;
				}
				// Items is filled after the loop from the collection, in the query's ACCTTYPE
				// order.
				if (bankresp != null)
				{
					bankresp.Items = new AbstractResponse[StmtTrans.Count];
					for ( int i = 0 ; i < StmtTrans.Count ; i++ )
						bankresp.Items[i] = StmtTrans[i];
				}
				BAcct.Close();
				// The key is read back through Convert.ToInt16, so a key outside -32768 to 32767
				// throws and ends the pass in the catch below.
				for (int j = 0 ; j < StmtTrans.Count ; j++)
				{
					iBankId = System.Convert.ToInt16(StmtTrans[j].TRNUID);
					BAcctCmd =
						new OleDbCommand ("SELECT FITID, TRNTYPE, DTPOSTED, DTUSER, DTAVAIL, TRNAMT, CHECKNUM, SIC, NAME, MEMO FROM STMTTRN WHERE ((BANKACCTFROM)="+iBankId+") ORDER BY DTPOSTED;",
						ovp.OfxDbConnection);
					BAcct = BAcctCmd.ExecuteReader();
					StatementTransactionCollection
						StmtColl =
						new StatementTransactionCollection();
					string StartStmt="99999999";
					string EndStmt="00000000";
					while (BAcct.Read())
					{
						StatementTransaction
							StmtTran =
							new StatementTransaction();
						StmtTran.FITID =
							BAcct["FITID"].ToString();
						StmtTran.TRNTYPE =
							(TransactionEnum)System.Convert.ToInt16(BAcct["TRNTYPE"].ToString());
						// Columns 2, 3 and 4 are DTPOSTED, DTUSER and DTAVAIL, by the SELECT
						// order. A NULL field prints as an empty string, so the optional dates are
						// fetched with GetDateTime only when present.
						StmtTran.DTPOSTED =
							DateTimeToString (BAcct.GetDateTime(2));
						if ( !BAcct["DTUSER"].ToString().Equals("") )
							StmtTran.DTUSER =
								DateTimeToString (BAcct.GetDateTime(3));
						if ( !BAcct["DTAVAIL"].ToString().Equals("") )
							StmtTran.DTAVAIL =
								DateTimeToString (BAcct.GetDateTime(4));
						// The amount's text form follows the current culture, so a decimal comma
						// is turned into a dot.
						StmtTran.TRNAMT =
							BAcct["TRNAMT"].ToString().Replace(",",".");
						if ( !BAcct["CHECKNUM"].ToString().Equals("") )
							StmtTran.CHECKNUM =
								BAcct["CHECKNUM"].ToString();
						if ( !BAcct["SIC"].ToString().Equals("") )
							StmtTran.SIC =
								BAcct["SIC"].ToString();
						if ( !BAcct["NAME"].ToString().Equals("") )
							StmtTran.NAME_PAYEE =
								BAcct["NAME"].ToString();
						if ( !BAcct["MEMO"].ToString().Equals("") )
							StmtTran.MEMO =
								BAcct["MEMO"].ToString();
						StmtColl.Add (StmtTran) ;
						// Dates here are in yyyyMMdd form, so comparing them as integers orders
						// them chronologically.
						if (Convert.ToInt32(StmtTran.DTPOSTED) <
							Convert.ToInt32(StartStmt))
						{
							StartStmt=StmtTran.DTPOSTED;
						}
						if (Convert.ToInt32(StmtTran.DTPOSTED) >
							Convert.ToInt32(EndStmt))
						{
							EndStmt = StmtTran.DTPOSTED;
						}
					}
					BAcct.Close();
					StmtTrans[j].STMTRS.BANKTRANLIST =
						new BankTransactionList(StmtColl);
					StmtTrans[j].STMTRS.BANKTRANLIST.DTSTART =
						StartStmt;
					StmtTrans[j].STMTRS.BANKTRANLIST.DTEND =
						EndStmt;
				}
			}
			catch (Exception e)
			{
				// A failure in this pass is recorded on the sign-on status as ERROR with code
				// 8000, and reading continues with the credit-card pass. Messages of 256
				// characters or more are cut to their first 225.
				ssmv1.SONRS.STATUS.SEVERITY =
					SeverityEnum.ERROR;
				ssmv1.SONRS.STATUS.CODE =
					8000;
				if (e.ToString().Length < 256)
						ssmv1.SONRS.STATUS.MESSAGE =
						e.ToString();
				else
						ssmv1.SONRS.STATUS.MESSAGE =
						e.ToString().Substring(0,225);
			}
			// The credit-card pass has the same shape as the bank pass; the card account receives
			// only ACCTID.
			CreditcardResponseMessageSetV1
				ccresp = null;
			CreditCardStatementTransactionResponse
				ccstmttransresp = null;
			BAcctCmd =
				new OleDbCommand
					("SELECT BANKACCTFROM, CURDEF, BANKID, ACCTID, BRANCHID, ACCTTYPE, LEDGERBAL, AVAILBAL FROM BANKACCTFROM WHERE ((BANKACCTFROM.ACCTTYPE)=255) ORDER BY ACCTTYPE;",
					ovp.OfxDbConnection);
			try
			{
				CreditCardStatementTransactionResponseCollection
					StmtTrans =
					new CreditCardStatementTransactionResponseCollection();
				OleDbDataReader
					BAcct = BAcctCmd.ExecuteReader();
				while (BAcct.Read())
				{
					iBankId = (int)BAcct["BANKACCTFROM"];

					if (ccresp == null)
					{
						ccresp = new CreditcardResponseMessageSetV1();
						responses.Add(ccresp);
					}
					ccstmttransresp = new CreditCardStatementTransactionResponse();
					ccstmttransresp.STATUS =
						new Status();
					ccstmttransresp.TRNUID =
						BAcct["BANKACCTFROM"].ToString();
					StmtTrans.Add(ccstmttransresp);
					ccstmttransresp.CCSTMTRS =
						new CreditCardStatementResponse();
					ccstmttransresp.CCSTMTRS.CURDEF =
						(CurrencyEnum)System.Convert.ToInt16(BAcct["CURDEF"].ToString());
					ccstmttransresp.CCSTMTRS.CCACCTFROM =
						new CreditCardAccount();
					ccstmttransresp.CCSTMTRS.CCACCTFROM.ACCTID =
						BAcct["ACCTID"].ToString();
					ccstmttransresp.CCSTMTRS.LEDGERBAL =
						new LedgerBalance();
					ccstmttransresp.CCSTMTRS.LEDGERBAL.BALAMT =
						BAcct["LEDGERBAL"].ToString();
					ccstmttransresp.CCSTMTRS.LEDGERBAL.DTASOF =
						DateNow;
					ccstmttransresp.CCSTMTRS.AVAILBAL =
						new AvailableBalance();
					ccstmttransresp.CCSTMTRS.AVAILBAL.BALAMT =
						BAcct["AVAILBAL"].ToString();
					ccstmttransresp.CCSTMTRS.AVAILBAL.DTASOF =
						DateNow;
				}
				if (ccresp != null)
				{
					ccresp.Items = new AbstractTransactionResponse[StmtTrans.Count];
					for ( int i = 0 ; i < StmtTrans.Count ; i++ )
						ccresp.Items[i] = StmtTrans[i];
				}
				BAcct.Close();
				for (int j = 0 ; j < StmtTrans.Count ; j++)
				{
					iBankId = System.Convert.ToInt16(StmtTrans[j].TRNUID);
					BAcctCmd =
						new OleDbCommand ("SELECT FITID, TRNTYPE, DTPOSTED, DTUSER, DTAVAIL, TRNAMT, CHECKNUM, SIC, NAME, MEMO FROM STMTTRN WHERE ((BANKACCTFROM)="+iBankId+") ORDER BY DTPOSTED;",
						ovp.OfxDbConnection);
					BAcct = BAcctCmd.ExecuteReader();
					StatementTransactionCollection
						StmtColl =
						new StatementTransactionCollection();
					string StartStmt="99999999";
					string EndStmt="00000000";
					while (BAcct.Read())
					{
						StatementTransaction
							StmtTran =
							new StatementTransaction();
						StmtTran.FITID =
							BAcct["FITID"].ToString();
						StmtTran.TRNTYPE =
							(TransactionEnum)System.Convert.ToInt16(BAcct["TRNTYPE"].ToString());
						StmtTran.DTPOSTED =
							DateTimeToString (BAcct.GetDateTime(2));
						if ( !BAcct["DTUSER"].ToString().Equals("") )
							StmtTran.DTUSER =
								DateTimeToString (BAcct.GetDateTime(3));
						if ( !BAcct["DTAVAIL"].ToString().Equals("") )
							StmtTran.DTAVAIL =
								DateTimeToString (BAcct.GetDateTime(4));
						StmtTran.TRNAMT =
							BAcct["TRNAMT"].ToString().Replace(",",".");
						if ( !BAcct["CHECKNUM"].ToString().Equals("") )
							StmtTran.CHECKNUM =
								BAcct["CHECKNUM"].ToString();
						if ( !BAcct["SIC"].ToString().Equals("") )
							StmtTran.SIC =
								BAcct["SIC"].ToString();
						if ( !BAcct["NAME"].ToString().Equals("") )
							StmtTran.NAME_PAYEE =
								BAcct["NAME"].ToString();
						if ( !BAcct["MEMO"].ToString().Equals("") )
							StmtTran.MEMO =
								BAcct["MEMO"].ToString();
						StmtColl.Add (StmtTran) ;
						if (Convert.ToInt32(StmtTran.DTPOSTED) <
							Convert.ToInt32(StartStmt))
						{
							StartStmt=StmtTran.DTPOSTED;
						}
						if (Convert.ToInt32(StmtTran.DTPOSTED) >
							Convert.ToInt32(EndStmt))
						{
							EndStmt = StmtTran.DTPOSTED;
						}
					}
					BAcct.Close();
					StmtTrans[j].CCSTMTRS.BANKTRANLIST =
						new BankTransactionList(StmtColl);
					StmtTrans[j].CCSTMTRS.BANKTRANLIST.DTSTART =
						StartStmt;
					StmtTrans[j].CCSTMTRS.BANKTRANLIST.DTEND =
						EndStmt;
				}
			}
			catch (Exception e)
			{
				// Same error recording as in the bank pass; a failure here overwrites any message
				// written there.
				ssmv1.SONRS.STATUS.SEVERITY =
					SeverityEnum.ERROR;
				ssmv1.SONRS.STATUS.CODE =
					8000;
				if (e.ToString().Length < 256)
						ssmv1.SONRS.STATUS.MESSAGE =
						e.ToString();
				else
						ssmv1.SONRS.STATUS.MESSAGE =
						e.ToString().Substring(0,225);
			}
			// There is no Normalize call here, unlike in the file readers. Items holds the sign-on
			// set, then the bank set and the credit-card set when each had rows.
			ovp.OfxDbConnection.Close();

			ovp.Items = new AbstractResponseMessageSet[responses.Count];
			for ( int i = 0 ; i < responses.Count ; i++ )
				ovp.Items[i] = responses[i];

			return ovp;
		}
		#endregion
		#endregion
		#region Nested types
		/// <summary>
		/// A pair of strings set through the constructor and changeable through Code and Valuec.
		/// </summary>
		public class Traduction
		{
			private string code;
			private string valuec;
			public string Code
			{
				get
				{
					return code;
				}
				set
				{
					code = value;
				}
			}
			public string Valuec
			{
				get
				{
					return valuec;
				}
				set
				{
					valuec = value;
				}
			}
			public Traduction(string code, string valuec)
			{
				this.code = code;
				this.valuec = valuec;
			}
		}
		/// <summary>
		/// A list of Traduction objects built on CollectionBase; the indexer casts each stored item
		/// back to Traduction.
		/// </summary>
		public class Traductions : CollectionBase
		{
			public virtual void Add(Traduction NewTraduction)
			{
				List.Add(NewTraduction);
			}
			public virtual Traduction this[int Index]
			{
				get
				{
					return (Traduction)List[Index];
				}
			}
		}
		/// <summary>
		/// Results of GetFileType, numbered 0 to 5: ERROR for a missing or empty file, OTHER when
		/// no marker line is found.
		/// </summary>
		public enum FileTypeEnum
		{
			OFXV1 = 0,
			OFXV2 = 1,
			OFCVX = 2,
			QIF = 3,
			OTHER = 4,
			ERROR = 5,
		}
		#endregion
	}
}
