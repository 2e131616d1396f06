/*
 * Calls library entry points directly, outside the forms: the MT940 reader, the message
 * collection, CSV layout detection, template CSV reading, typed-table change events, and the
 * setup, validation and command-line helpers.
 */
using System;
using System.Data;
using System.IO;
using Microsoft.Win32;
using Setup.Tools;
using Xunit;
using ZalveVex.Ofx;
using ZalveVex.Tools;

namespace MnyBank.Tests
{
	/// <summary>The library calls that other callers use (job 20).</summary>
	public class LibraryTests
	{
		[Fact]
		public void Mt940ReaderReadsTheOfcLayout()
		{
			// Reads the OFC sample through the MT940 reader with the test config.
			OfxProtocole ofx = ZalveVex.Ofx.Tools.ReadMT940File(StatementFileTests.Data("bank.ofc"), StatementFileTests.Config());
			Assert.Equal("0000123456", ofx.GetAcctId(1, 0));
			Assert.Equal(2, ofx.GetBankTransactionList(1, 0).STMTTRN.Length);
		}

		[Fact]
		public void MsgCollectionKeepsTheHighestSeverityAndSignalsEachMessage()
		{
			MsgCollection messages = new MsgCollection();
			int signalled = 0;
			messages.NewMessage += delegate { signalled++; };
			// Severity keeps the highest level seen, so the later WARN does not lower ERROR, and
			// each Add raises NewMessage once.
			messages.Add(new MsgListItem(MsgSeverityEnum.ERROR, 8000, "read"));
			messages.Add(new MsgListItem(MsgSeverityEnum.WARN, 1, "late"));
			Assert.Equal(MsgSeverityEnum.ERROR, messages.Severity);
			Assert.Equal(2, signalled);

			string file = Gui.TempFile(".xml");
			using (StreamWriter writer = new StreamWriter(file))
				messages.Serialize(writer);
			Assert.Contains("8000", File.ReadAllText(file));
		}

		[Fact]
		public void CsvFileParmsFindsTheSeparatorAndFirstLineAndRewinds()
		{
			string file = Gui.TempFile(".csv");
			// Prepends a header line so that detection has to skip it.
			File.WriteAllText(file, "Compte 123\n" + File.ReadAllText(StatementFileTests.Data("bank.csv")));
			using (StreamReader reader = new StreamReader(file))
			{
				CsvFileParms parms = new CsvFileParms(reader);
				Assert.Equal(';', parms.Separator);
				Assert.Equal(1, parms.FirstLine);
				// After detection the reader is back at the start of the file, so the header is
				// read again.
				Assert.Equal("Compte 123", reader.ReadLine());
			}
		}

		[Fact]
		public void TemplateCsvKeepsAnAmountWithoutDecimals()
		{
			// The template reader takes its columns from the Config.xml beside the library.
			string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml");
			// One %DEFAULT% account with three ';' columns: date, amount and name.
			File.WriteAllText(config, "<CONFIG><ACCOUNTS><ACCOUNT><BANKID>%DEFAULT%</BANKID><BRANCHID>%DEFAULT%</BRANCHID><ACCTID>%DEFAULT%</ACCTID>"
				+ "<COLS><SEP>;</SEP><COL><COLNUM>1</COLNUM><COLNAME>%DTPOSTED%</COLNAME></COL><COL><COLNUM>2</COLNUM><COLNAME>%TRNAMT%</COLNAME></COL>"
				+ "<COL><COLNUM>3</COLNUM><COLNAME>%NAME%</COLNAME></COL></COLS></ACCOUNT></ACCOUNTS></CONFIG>");
			try
			{
				string csv = Gui.TempFile(".csv");
				File.WriteAllText(csv, "13/05/2024;5;KIOSQUE\n14/05/2024;-12,5;CAFE\n");
				StatementTransaction[] trns = ZalveVex.Ofx.Tools.ReadCsvFile(csv, StatementFileTests.Data("bank.ofx")).GetBankTransactionList(1, 0).STMTTRN;
				// The whole amount 5 stays "5", while "-12,5" becomes "-12.50", with the comma
				// turned into a point and two decimals.
				Assert.Equal(new[] { "5", "-12.50" }, new[] { trns[0].TRNAMT, trns[1].TRNAMT });
			}
			finally
			{
				// Removes the Config.xml so that later tests do not read this layout.
				File.Delete(config);
			}
		}

		[Fact]
		public void TypedTablesSignalColumnChangesUnlessValidationIsSuspended()
		{
			STMTTRNDataTable table = new STMTTRNDataTable();
			string proposed = null;
			table.NAMEChanging += (sender, e) => proposed = e.ProposedValue;
			STMTTRNRow row = table.NewSTMTTRNRow();
			row.NAME = "SUPERMARCHE";
			// Setting the column raises NAMEChanging with the new value.
			Assert.Equal("SUPERMARCHE", proposed);
			table.SuspendValidation = true;
			row.NAME = "OTHER";
			// With validation suspended no event fires, so the earlier value stays.
			Assert.Equal("SUPERMARCHE", proposed);

			// The typed columns propose values of their own types.
			table.SuspendValidation = false;
			object[] typed = new object[5];
			table.TRNTYPEChanging += (sender, e) => typed[0] = e.ProposedValue;
			table.DTPOSTEDChanging += (sender, e) => typed[1] = e.ProposedValue;
			// DTUSER is watched through its Changed event rather than Changing.
			table.DTUSERChanged += (sender, e) => typed[2] = e.ProposedValue;
			table.DTAVAILChanging += (sender, e) => typed[3] = e.ProposedValue;
			table.TRNAMTChanging += (sender, e) => typed[4] = e.ProposedValue;
			DateTime day = new DateTime(2024, 1, 5);
			row.TRNTYPE = TransactionEnum.POS;
			// The chained assignment sets DTAVAIL, then DTUSER, then DTPOSTED, all to the same
			// day.
			row.DTPOSTED = row.DTUSER = row.DTAVAIL = day;
			row.TRNAMT = -42.5;
			// Each event proposes a value of the column's own type: the enum, DateTime values and
			// a double.
			Assert.Equal(new object[] { TransactionEnum.POS, day, day, day, -42.5 }, typed);
		}

		[Fact]
		public void SetupRegistryResourceValidatorAndCommandLineHelpers()
		{
			// Mono keeps key names in lower case, and GetRegKey matches them case-sensitively.
			Setup.Tools.Setup.SetRegKey("mnybanktest").SetValue("K", "V");
			Assert.Equal("V", Setup.Tools.Setup.GetRegKey("mnybanktest").GetValue("K"));
			// An absent product key gives null rather than throwing.
			Assert.Null(Setup.Tools.Setup.GetRegKey("NoSuchProduct"));
			// The opened file's path is one argument, spaces and all.
			Setup.Tools.Setup.AssignExt("mnybanktest");
			Assert.EndsWith("\" \"%1\"", (string)Registry.ClassesRoot.OpenSubKey(@"mnybanktest.Document\Shell\Open\Command").GetValue(""));

			string mini = Gui.TempFile(".xml");
			// Writes the MiniConf resource to a file and checks it against the ConfigXsd schema.
			Setup.Tools.Setup.Res2File("Custom", "MiniConf", mini);
			Assert.True(Setup.Tools.Setup.IsValidXml(mini, "Custom", "ConfigXsd"));
			// A column number of 0 must fail the schema and leave a message.
			File.WriteAllText(mini, "<CONFIG><ACCOUNTS><ACCOUNT><COLS><COL><COLNUM>0</COLNUM></COL></COLS></ACCOUNT></ACCOUNTS></CONFIG>");
			XmlValidator invalid = new XmlValidator(new System.Xml.XmlTextReader(mini), Setup.Tools.Setup.Res2XmlTextReader("Custom", "ConfigXsd"));
			Assert.False(invalid.IsValid);
			Assert.NotEqual("", invalid.Message);

			CmdArgs args = new CmdArgs(new[] { "in.ofx", "/t:ofxv1", "-svc", "out.ofx" });
			// Arguments without a '/' or '-' prefix are the files, in their given order.
			Assert.Equal(new[] { "in.ofx", "out.ofx" }, args.Files);
			// Looked up as T though given as /t, the option keeps its value's lower case.
			Assert.Equal("ofxv1", args.Parms["T"].PValue);
			// An option with no value reports the string "null", and an absent option gives null.
			Assert.Equal("null", args.Parms["SVC"].PValue);
			Assert.Null(args.Parms["Q"]);
		}
	}
}
