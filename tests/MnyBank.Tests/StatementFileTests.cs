/*
 * Reads the sample files from the Data folder beside the test binaries through the file-type
 * dispatch in Open, then checks the resulting OfxProtocole trees: signon, bank and credit card
 * statements, balances and transactions. The OFX version 1, OFX version 2, OFC, Excel XML and
 * config writers write into temporary files. Those files are read back, and the transactions are
 * compared with SameTransactions. Most reads pass the sample config so that its account rules
 * apply.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZalveVex.Ofx;
using ZalveVex.OfxConfig;
using OfxTools = ZalveVex.Ofx.Tools;

namespace MnyBank.Tests
{
	public class StatementFileTests
	{
		public static string Data(string name)
		{
			// Builds the path of a sample under Data in the test binaries' base directory.
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
		}

		public static CONFIG Config()
		{
			return ZalveVex.OfxConfig.Tools.LoadConfig(Data("Config.xml"));
		}

		// The same dispatch as MainForm.trtOpenFile and Batch.TrtBatch.
		public static OfxProtocole Open(string filename, CONFIG config)
		{
			// OFXV1 and OFXV2 share the version 1 reader. A type with no case here, such as ERROR,
			// gives null.
			switch (OfxTools.GetFileType(filename))
			{
				case OfxTools.FileTypeEnum.QIF: return OfxTools.ReadQifFile(filename, config);
				case OfxTools.FileTypeEnum.OFXV1:
				case OfxTools.FileTypeEnum.OFXV2: return OfxTools.ReadOfxV1File(filename, config);
				case OfxTools.FileTypeEnum.OFCVX: return OfxTools.ReadOfcFile(filename, config);
				case OfxTools.FileTypeEnum.OTHER: return OfxTools.ReadCsvFile(filename, config);
			}
			return null;
		}

		static StatementResponse Bank(OfxProtocole ofx, int index)
		{
			// Items[index] must be a bank message set whose first item is a statement response;
			// the cast throws for any other kind, such as the credit card set at index 2.
			return ((StatementTransactionResponse)((BankResponseMessageSetV1)ofx.Items[index]).Items[0]).STMTRS;
		}

		/// <summary>A sample file with one text replaced, in the temporary folder.</summary>
		public static string Edited(string name, string text, string replacement)
		{
			// The GUID name keeps tests from sharing a file and keeps the sample's extension.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(name));
			File.WriteAllText(path, File.ReadAllText(Data(name)).Replace(text, replacement));
			return path;
		}

		static string Written(Action<TextWriter> write, string ext)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
			StreamWriter writer = new StreamWriter(path);
			write(writer);
			// Disposing flushes the writer, so the file is complete before it is read back.
			writer.Dispose();
			return path;
		}

		static void SameTransactions(OfxProtocole expected, OfxProtocole actual)
		{
			StatementTransaction[] a = expected.GetBankTransactionList(1, 0).STMTTRN;
			StatementTransaction[] b = actual.GetBankTransactionList(1, 0).STMTTRN;
			// Transactions are compared in order as FITID|date|amount|payee strings; memo and type
			// are not compared.
			Assert.Equal(a.Select(t => t.FITID + "|" + t.DTPOSTED + "|" + t.TRNAMT + "|" + t.NAME_PAYEE),
				b.Select(t => t.FITID + "|" + t.DTPOSTED + "|" + t.TRNAMT + "|" + t.NAME_PAYEE));
		}

		[Fact]
		public void OfxV1FileGivesSignonBankAndCreditCardStatements()
		{
			string file = Data("bank.ofx");
			Assert.Equal(OfxTools.FileTypeEnum.OFXV1, OfxTools.GetFileType(file));
			OfxProtocole ofx = Open(file, Config());

			SignonResponse sonrs = ((SignonResponseMessageSetV1)ofx.Items[0]).SONRS;
			Assert.Equal("20240131", sonrs.DTSERVER);
			Assert.Equal(LanguageEnum.ENG, sonrs.LANGUAGE);
			Assert.Equal("20240102", sonrs.DTACCTUP);

			StatementResponse bank = Bank(ofx, 1);
			Assert.Equal("30004", bank.BANKACCTFROM.BANKID);
			Assert.Equal("01234", bank.BANKACCTFROM.BRANCHID);
			Assert.Equal("0001234567A", bank.BANKACCTFROM.ACCTID);
			Assert.Equal(AccountEnum.SAVINGS, bank.BANKACCTFROM.ACCTTYPE);
			Assert.Equal(1457.50, bank.LEDGERBAL.GetBalAmt());
			Assert.Equal(1400.00, bank.AVAILBAL.GetBalAmt());
			StatementTransaction[] trns = bank.BANKTRANLIST.STMTTRN;
			Assert.Equal(2, trns.Length);
			Assert.Equal("-42.50", trns[0].TRNAMT);
			// The config's Name2Memo row renames the payee and keeps the old name as memo.
			Assert.Equal("EMPLOYEUR", trns[1].NAME_PAYEE);
			Assert.Equal("SALAIRE", trns[1].MEMO);
			Assert.Equal(TransactionEnum.DIRECTDEP, trns[1].TRNTYPE);

			// The credit card set is read through GetAcctId because Bank only handles bank sets.
			Assert.Equal("4970123412341234", ofx.GetAcctId(2, 0));
			Assert.Equal("-19.90", ofx.GetBankTransactionList(2, 0).STMTTRN[0].TRNAMT);
		}

		[Fact]
		public void OfxV2FileWrittenBySerialize2M2005ReadsBack()
		{
			OfxProtocole ofx = Open(Data("bank.ofx"), Config());
			string file = Written(w => ofx.Serialize2M2005(w), ".xml");
			Assert.Equal(OfxTools.FileTypeEnum.OFXV2, OfxTools.GetFileType(file));

			OfxProtocole back = Open(file, Config());
			Assert.Equal("20240131", ((SignonResponseMessageSetV1)back.Items[0]).SONRS.DTSERVER);
			Assert.Equal(AccountEnum.SAVINGS, Bank(back, 1).BANKACCTFROM.ACCTTYPE);
			// After the round trip, BALAMT keeps its text form 1457.50, with two decimals.
			Assert.Equal("1457.50", Bank(back, 1).LEDGERBAL.BALAMT);
			Assert.Equal("4970123412341234", back.GetAcctId(2, 0));
			SameTransactions(ofx, back);
		}

		[Fact]
		public void OfcFileGivesAccountLedgerAndTransactions()
		{
			string file = Data("bank.ofc");
			Assert.Equal(OfxTools.FileTypeEnum.OFCVX, OfxTools.GetFileType(file));
			OfxProtocole ofx = Open(file, Config());

			StatementResponse bank = Bank(ofx, 1);
			Assert.Equal("30002", bank.BANKACCTFROM.BANKID);
			Assert.Equal("00550", bank.BANKACCTFROM.BRANCHID);
			Assert.Equal("0000123456", bank.BANKACCTFROM.ACCTID);
			Assert.Equal(AccountEnum.SAVINGS, bank.BANKACCTFROM.ACCTTYPE);
			Assert.Equal(250.0, bank.LEDGERBAL.GetBalAmt());
			StatementTransaction[] trns = bank.BANKTRANLIST.STMTTRN;
			Assert.Equal(new[] { "-12.50", "-80.00" }, trns.Select(t => t.TRNAMT));
			Assert.Equal(TransactionEnum.CHECK, trns[1].TRNTYPE);
			Assert.Equal("1234567", trns[1].CHECKNUM);
			Assert.Equal(CurrencyEnum.EUR, bank.CURDEF);

			// An amount without decimals stays as it is, and the file's currency is kept.
			string dollars = Edited("bank.ofc", "<TRNAMT>-12.5\n", "<TRNAMT>5\n");
			// CURDEF is inserted right after the opening STMTRS tag, ahead of the account block.
			File.WriteAllText(dollars, File.ReadAllText(dollars).Replace("<STMTRS>\n", "<STMTRS>\n<CURDEF>USD\n"));
			bank = Bank(Open(dollars, Config()), 1);
			// The amount 5 is not padded to 5.00.
			Assert.Equal("5", bank.BANKTRANLIST.STMTTRN[0].TRNAMT);
			Assert.Equal(CurrencyEnum.USD, bank.CURDEF);
		}

		[Fact]
		public void QifFileGivesOneDefaultAccount()
		{
			string file = Data("bank.qif");
			Assert.Equal(OfxTools.FileTypeEnum.QIF, OfxTools.GetFileType(file));
			OfxProtocole ofx = Open(file, Config());

			StatementResponse bank = Bank(ofx, 1);
			Assert.Equal("000000A", bank.BANKACCTFROM.ACCTID);
			StatementTransaction[] trns = bank.BANKTRANLIST.STMTTRN;
			Assert.Equal(new[] { "20240305", "20240307" }, trns.Select(t => t.DTPOSTED));
			Assert.Equal(TransactionEnum.DEBIT, trns[0].TRNTYPE);
			Assert.Equal("Ordonnance", trns[0].MEMO);
			Assert.Equal(TransactionEnum.CREDIT, trns[1].TRNTYPE);
			Assert.Equal("VIREMENT RECU", trns[1].NAME_PAYEE);
			Assert.Equal("20240305", bank.BANKTRANLIST.DTSTART);

			// A date line in none of the handled forms leaves the statement dates as they were.
			string odd = Edited("bank.qif", "D07/03/2024", "D3/13/2024");
			// DTSTART keeps the value read from the unedited file.
			Assert.Equal("20240305", Bank(Open(odd, Config()), 1).BANKTRANLIST.DTSTART);
		}

		[Fact]
		public void FileWithoutMarkersIsReadAsCsvThroughTheConfigColumns()
		{
			string file = Data("bank.csv");
			Assert.Equal(OfxTools.FileTypeEnum.OTHER, OfxTools.GetFileType(file));
			OfxProtocole ofx = Open(file, Config());

			StatementResponse bank = Bank(ofx, 1);
			Assert.Equal("11111", bank.BANKACCTFROM.BANKID);
			Assert.Equal("CSV0001", bank.BANKACCTFROM.ACCTID);
			StatementTransaction[] trns = bank.BANKTRANLIST.STMTTRN;
			// The header line has no date or amount, so it is left out.
			Assert.Equal(2, trns.Length);
			Assert.Equal("20240402", trns[0].DTPOSTED);
			Assert.Equal("-60.00", trns[0].TRNAMT);
			Assert.Equal(TransactionEnum.DEBIT, trns[0].TRNTYPE);
			Assert.Equal("Mutuelle", trns[1].MEMO);
			Assert.Equal("20240409", bank.BANKTRANLIST.DTEND);
		}

		[Fact]
		public void EmptyOrMissingFileIsError()
		{
			// GetTempFileName creates an empty file. Both that file and a path that does not exist
			// give ERROR.
			string empty = Path.GetTempFileName();
			Assert.Equal(OfxTools.FileTypeEnum.ERROR, OfxTools.GetFileType(empty));
			Assert.Equal(OfxTools.FileTypeEnum.ERROR, OfxTools.GetFileType(empty + ".missing"));
		}

		[Fact]
		public void OfxV1WriterOutputReadsBackToTheSameStatements()
		{
			OfxProtocole ofx = Open(Data("bank.ofx"), Config());
			OfxSerializer serializer = new OfxSerializer();
			serializer.Ofx = ofx;
			string file = Written(w => serializer.WriteOfxV1(w), ".ofx");

			Assert.Equal(OfxTools.FileTypeEnum.OFXV1, OfxTools.GetFileType(file));
			// A blank line ends the header.
			Assert.Contains("NEWFILEUID:NONE\r\n\r\n<OFX>", File.ReadAllText(file));
			OfxProtocole back = Open(file, Config());
			Assert.Equal("0001234567A", back.GetAcctId(1, 0));
			Assert.Equal(AccountEnum.SAVINGS, Bank(back, 1).BANKACCTFROM.ACCTTYPE);
			Assert.Equal("4970123412341234", back.GetAcctId(2, 0));
			SameTransactions(ofx, back);
		}

		[Fact]
		public void OfcWriterOutputReadsBackToTheSameAccountAndTransactions()
		{
			OfxProtocole ofx = Open(Data("bank.ofx"), Config());
			// Changing the account type checks that the OFC writer carries the type through.
			Bank(ofx, 1).BANKACCTFROM.ACCTTYPE = AccountEnum.MONEYMRKT;
			// A message set without statements writes none.
			((CreditcardResponseMessageSetV1)ofx.Items[2]).Items = null;
			OfcSerializer serializer = new OfcSerializer();
			serializer.Ofx = ofx;
			string file = Written(w => serializer.WriteOfc(w), ".ofc");

			OfxProtocole back = Open(file, Config());
			StatementResponse bank = Bank(back, 1);
			Assert.Equal("30004", bank.BANKACCTFROM.BANKID);
			Assert.Equal("01234", bank.BANKACCTFROM.BRANCHID);
			Assert.Equal(AccountEnum.MONEYMRKT, bank.BANKACCTFROM.ACCTTYPE);
			Assert.Equal(1457.50, bank.LEDGERBAL.GetBalAmt());
			SameTransactions(ofx, back);
		}

		[Fact]
		public void ExcelWriterListsEveryAccountAndTransaction()
		{
			OfxProtocole ofx = Open(Data("bank.ofx"), Config());
			// The load below throws on malformed XML, so the memo's ampersand and angle brackets
			// must come out escaped.
			ofx.GetBankTransactionList(1, 0).STMTTRN[0].MEMO = "Courses & <frais>";
			string file = Written(w => new ExcelSerializer(ofx).WriteExcel(w), ".xml");

			new System.Xml.XmlDocument().Load(file);
			string text = File.ReadAllText(file);
			// The worksheet name is the bank, branch and account ids run together with nothing
			// between them.
			Assert.Contains("ss:Name=\"30004012340001234567A\"", text);
			Assert.Contains("LIBRAIRIE", text);
			Assert.Contains("EMPLOYEUR", text);
			Assert.Contains("-42.5", text);
		}

		[Fact]
		public void WriteConfigWritesTheWholeConfig()
		{
			CONFIG config = Config();
			string file = Path.GetTempFileName();
			// The temporary file is overwritten with the whole config.
			ZalveVex.OfxConfig.Tools.WriteConfig(config, file);

			CONFIG back = ZalveVex.OfxConfig.Tools.LoadConfig(file);
			Assert.Equal(3, back.ACCOUNTS.Length);
			// The sample config has three accounts, and the second one's fourth column is named
			// %MEMO%.
			Assert.Equal("%MEMO%", back.ACCOUNTS[1].COLS.COL[3].COLNAME);
		}
	}
}
