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
		public void CsvFileParmsFindsTheSeparatorAndRewinds()
		{
			using (StreamReader reader = new StreamReader(StatementFileTests.Data("bank.csv")))
			{
				CsvFileParms parms = new CsvFileParms(reader);
				Assert.Equal(';', parms.Separator);
				Assert.StartsWith("Date;", reader.ReadLine());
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
			Assert.Equal("SUPERMARCHE", proposed);
			table.SuspendValidation = true;
			row.NAME = "OTHER";
			Assert.Equal("SUPERMARCHE", proposed);
		}

		[Fact]
		public void SetupRegistryResourceValidatorAndCommandLineHelpers()
		{
			// Mono keeps key names in lower case, and GetRegKey matches them case-sensitively.
			Setup.Tools.Setup.SetRegKey("mnybanktest").SetValue("K", "V");
			Assert.Equal("V", Setup.Tools.Setup.GetRegKey("mnybanktest").GetValue("K"));
			Assert.Null(Setup.Tools.Setup.GetRegKey("NoSuchProduct"));

			string mini = Gui.TempFile(".xml");
			Setup.Tools.Setup.Res2File("Custom", "MiniConf", mini);
			Assert.True(Setup.Tools.Setup.IsValidXml(mini, "Custom", "ConfigXsd"));
			File.WriteAllText(mini, "<CONFIG><ACCOUNTS><ACCOUNT><COLS><COL><COLNUM>0</COLNUM></COL></COLS></ACCOUNT></ACCOUNTS></CONFIG>");
			XmlValidator invalid = new XmlValidator(new System.Xml.XmlTextReader(mini), Setup.Tools.Setup.Res2XmlTextReader("Custom", "ConfigXsd"));
			Assert.False(invalid.IsValid);
			Assert.NotEqual("", invalid.Message);

			CmdArgs args = new CmdArgs(new[] { "in.ofx", "/t:ofxv1", "-svc", "out.ofx" });
			Assert.Equal(new[] { "in.ofx", "out.ofx" }, args.Files);
			Assert.Equal("ofxv1", args.Parms["T"].PValue);
			Assert.Equal("null", args.Parms["SVC"].PValue);
			Assert.Null(args.Parms["Q"]);
		}
	}
}
