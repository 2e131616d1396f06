/*
 * Checks the archive round trip: statements saved from the main window are read back once each,
 * and the batch path archives only when both the config flag and the archive file allow it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Setup.Tools;
using Xunit;
using ZalveVex.Ofx;

namespace MnyBank.Tests
{
	public class ArchiveTests
	{
		/// <summary>
		/// Counts STMTTRN entries over every item and every statement in it, which is the number
		/// each archive assertion compares.
		/// </summary>
		static int Transactions(OfxProtocole ofx)
		{
			int count = 0;
			for (int i = 0; i < ofx.Items.Length; i++)
				for (int j = 0; j < ofx.GetStmtrsLength(i); j++)
					count += ofx.GetBankTransactionList(i, j).STMTTRN.Length;
			return count;
		}

		[Fact]
		public void SaveToDbThenOpenDbListsTheSameAccountsWithoutDuplicates()
		{
			Gui.NewUser();
			// On a fresh user this run leaves an archive file at the path the settings name, as
			// the next assertion checks.
			MainForm.Main(new[] { "/SVC" });
			Settings settings = new Settings();
			Assert.True(File.Exists(settings.Archive));

			MainForm form = new MainForm(new CmdArgs(new[] { Gui.Arg("bank.ofx") }), settings);
			form.Show();
			Assert.True(Gui.Get<MenuItem>(form, "menuSaveDb").Enabled);
			// Saving the same file twice must not double its rows, which the count of 3 below
			// checks.
			Gui.Click(form, "MenuSaveDbClick");
			Gui.Click(form, "MenuSaveDbClick");
			form.Close();

			form = new MainForm(new CmdArgs(new string[0]), new Settings());
			form.Show();
			Assert.True(Gui.Get<MenuItem>(form, "menuOpenDb").Enabled);
			Gui.Click(form, "MenuOpenDbClick");
			Assert.Equal(new object[] { "30004 01234 0001234567A", "  4970123412341234" }, form.comboBoxAcct.Items.Cast<object>());
			Assert.True(form.Ofx.Items.OfType<CreditcardResponseMessageSetV1>().Any());
			Assert.Equal(3, Transactions(form.Ofx));
			BankTransactionList bank = form.Ofx.GetBankTransactionList(1, 0);
			Assert.Equal("20240105", bank.STMTTRN[0].DTPOSTED);
			Assert.Equal("-42.5", bank.STMTTRN[0].TRNAMT);
			Assert.Equal("SUPERMARCHE", bank.STMTTRN[0].NAME_PAYEE);
			// Items[1] is the bank message set, the same one that GetBankTransactionList(1, 0)
			// reads above.
			Assert.Equal("1457.5", ((StatementTransactionResponse)((BankResponseMessageSetV1)form.Ofx.Items[1]).Items[0]).STMTRS.LEDGERBAL.BALAMT);
			form.Close();
		}

		[Fact]
		public void BatchArchivesWhenTheConfigSaysSoAndTheArchiveExists()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			Settings settings = new Settings();
			string output = Gui.TempFile(".xml");

			// The first run archives the two transactions of bank.ofc.
			Batch.TrtBatch(settings, Gui.Arg("bank.ofc"), output, true, "OFXV2");
			Assert.Equal(2, Transactions(ZalveVex.Ofx.Tools.ReadMdbFile(settings.Archive)));

			// ARCHIVE 0 on the %DEFAULT% account leaves the archive step out.
			File.WriteAllText(settings.Config, File.ReadAllText(settings.Config).Replace("<ARCHIVE>1<", "<ARCHIVE>0<"));
			Batch.TrtBatch(settings, Gui.Arg("bank.qif"), output, true, "OFXV2");
			Assert.Equal(2, Transactions(ZalveVex.Ofx.Tools.ReadMdbFile(settings.Archive)));

			// So does an archive path that does not exist.
			File.WriteAllText(settings.Config, File.ReadAllText(settings.Config).Replace("<ARCHIVE>0<", "<ARCHIVE>1<"));
			string archive = settings.Archive;
			settings.Archive = archive + ".missing";
			Batch.TrtBatch(settings, Gui.Arg("bank.qif"), output, true, "OFXV2");
			Assert.False(File.Exists(settings.Archive));
			// The original archive still holds 2, and no file appears at the missing path.
			Assert.Equal(2, Transactions(ZalveVex.Ofx.Tools.ReadMdbFile(archive)));

			// An account read without a branch id keeps its transactions.
			settings.Archive = archive;
			string noBranch = StatementFileTests.Edited("bank.ofc", "<BRANCHID>00550\n", "");
			Batch.TrtBatch(settings, noBranch, output, true, "OFXV2");
			// Without its branch id, the same statement adds its 2 transactions again, taking the
			// total from 2 to 4.
			Assert.Equal(4, Transactions(ZalveVex.Ofx.Tools.ReadMdbFile(archive)));
		}
	}
}
