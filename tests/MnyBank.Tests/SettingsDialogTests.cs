/*
 * Exercises the options dialog and the dialogs it opens, then checks the effect through new
 * Settings objects and the user config reloaded with LoadConfig. Each dialog is answered by a
 * handler queued with Gui.WhenDialogShows before the click that opens it. A handler that opens a
 * further dialog first queues that dialog's handler, so the account, profile, name, FITID and CSV
 * dialogs nest inside one another. OK or Save writes the config and Cancel leaves it as it was.
 * Files opened afterwards show the account's rules applied.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Setup.Tools;
using Xunit;
using ZalveVex.Ofx;
using ZalveVex.OfxConfig;

namespace MnyBank.Tests
{
	public class SettingsDialogTests
	{
		/// <summary>
		/// The answer is queued before the click because the options dialog is shown from inside
		/// the click.
		/// </summary>
		static void InOptions(MainForm main, Action<Form> answer)
		{
			Gui.WhenDialogShows(answer);
			Gui.Click(main, "MenuSettingsClick");
		}

		static CONFIG UserConfig()
		{
			// Reloads from the path that Settings holds now, so each call sees the latest write.
			return ZalveVex.OfxConfig.Tools.LoadConfig(new Settings().Config);
		}

		[Fact]
		public void OptionsOkSavesTheFieldsAndCancelDoesNot()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			// The archive path is read before any edit so it can be compared after OK.
			string archive = new Settings().Archive;
			MainForm main = Gui.OpenWindow();

			InOptions(main, options =>
			{
				Gui.Get<CheckBox>(options, "checkBoxRunMny").Checked = true;
				// The picker starts on the file in the field and takes the one chosen.
				Gui.Get<TextBox>(options, "textBoxArchive").Text = archive;
				Gui.WhenDialogShows(Gui.AcceptDialog);
				Gui.Click(options, "ButtonArchiveClick");
				Gui.Click(options, "ButtonOkClick");
			});
			Settings settings = new Settings();
			Assert.True(settings.RunMny);
			// The stored path uses forward slashes, so backslashes are swapped before comparing.
			Assert.Equal(archive.Replace('\\', '/'), settings.Archive);

			InOptions(main, options =>
			{
				Gui.Get<CheckBox>(options, "checkBoxRunIE").Checked = true;
				// Cancel discards the checkbox change, so RunIE stays off.
				Gui.Get<Button>(options, "buttonCancel").PerformClick();
			});
			Assert.False(new Settings().RunIE);
			main.Close();
		}

		[Fact]
		public void AddedAccountWithItsRulesNormalisesTheNextFileOpened()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			MainForm main = Gui.OpenWindow();

			InOptions(main, options =>
			{
				Gui.WhenDialogShows(newAcct =>
				{
					// These four fields match the savings account in bank.ofx, so the rules set
					// below apply when that file is opened.
					Gui.Get<TextBox>(newAcct, "textBoxAcctLib").Text = "Livret";
					Gui.Get<TextBox>(newAcct, "textBoxBankId").Text = "30004";
					Gui.Get<TextBox>(newAcct, "textBoxBranchId").Text = "01234";
					Gui.Get<TextBox>(newAcct, "textBoxAcctId").Text = "0001234567A";
					Gui.WhenDialogShows(profile =>
					{
						Gui.Get<CheckBox>(profile, "checkBoxMemo").Checked = true;
						Gui.WhenDialogShows(names =>
						{
							// The first row maps payee SUPERMARCHE to MAGASIN with type POS, which
							// the first transaction of bank.ofx shows afterwards.
							DataRow row = Gui.Get<DataTable>(names, "TableName").Rows[0];
							row["NAME"] = "SUPERMARCHE";
							row["NAMENEW"] = "MAGASIN";
							row["TRNTYPE"] = "POS";
							// Toolbar button 0 keeps the table, as it keeps edits in the
							// transaction editor, where button 1 drops them.
							Gui.ClickToolBar(names, 0);
						});
						Gui.Click(profile, "ButtonNameClick");

						Gui.Get<CheckBox>(profile, "checkBoxFitId").Checked = true;
						Gui.WhenDialogShows(fits =>
						{
							DataRow row = Gui.Get<DataTable>(fits, "TableFit").Rows[0];
							// FITID AB2 gets check number 777 and type DEP, which is what the
							// second transaction of bank.ofx shows later.
							row["FITID"] = "AB2";
							row["CHECKNUM"] = "777";
							row["TRNTYPE"] = "DEP";
							Gui.ClickToolBar(fits, 0);
						});
						Gui.Click(profile, "ButtonFitIdClick");

						Gui.Get<CheckBox>(profile, "checkBoxCsv").Checked = true;
						Gui.WhenDialogShows(csv =>
						{
							Gui.Get<TextBox>(csv, "textBoxSep").Text = ";";
							ComboBox memo = Gui.Get<ComboBox>(csv, "comboBoxMemo");
							// MEMO comes from CSV column 4, with ';' as the separator. That is
							// where bank.csv's second row gets its memo Mutuelle.
							memo.SelectedItem = "4";
							Gui.Click(csv, "ButtonSaveClick");
						});
						Gui.Click(profile, "ButtonCsvClick");
						Gui.Click(profile, "ButtonSaveClick");
					});
					Gui.Click(newAcct, "ButtonOkClick");
				});
				Gui.Click(options, "ButtonAddClick");
				Gui.Click(options, "ButtonOkClick");
			});
			main.Close();

			Settings settings = new Settings();
			Assert.True(Setup.Tools.Setup.IsValidXml(settings.Config, "Custom", "ConfigXsd"));
			// The written config keeps the stylesheet instruction on the line right after the XML
			// declaration.
			Assert.Equal("<?xml-stylesheet type=\"text/xsl\" href=\"Config.xsl\"?>", File.ReadAllLines(settings.Config)[1]);
			CONFIG config = UserConfig();
			// The added account is listed before the default one.
			Assert.Equal(new[] { "Livret", "%DEFAULT%" }, config.ACCOUNTS.Select(a => a.ACCTLIB));
			Assert.Equal("1", config.ACCOUNTS[0].ARCHIVE);

			main = Gui.OpenWindow(Gui.Arg("bank.ofx"));
			Assert.Equal("Livret", main.comboBoxAcct.Items[0]);
			StatementTransaction[] trns = main.Ofx.GetBankTransactionList(1, 0).STMTTRN;
			Assert.Equal("MAGASIN", trns[0].NAME_PAYEE);
			Assert.Equal(TransactionEnum.POS, trns[0].TRNTYPE);
			Assert.Equal("777", trns[1].CHECKNUM);
			Assert.Equal(TransactionEnum.DEP, trns[1].TRNTYPE);
			main.Close();

			// The same account applies to the CSV file through the column settings saved above.
			main = Gui.OpenWindow(Gui.Arg("bank.csv"));
			trns = main.Ofx.GetBankTransactionList(1, 0).STMTTRN;
			Assert.Equal("Livret", main.comboBoxAcct.Items[0]);
			Assert.Equal(new[] { "-60.00", "75.25" }, trns.Select(t => t.TRNAMT));
			Assert.Equal("Mutuelle", trns[1].MEMO);
			main.Close();
		}

		[Fact]
		public void EditAndDeleteRewriteTheConfigAndCancelKeepsIt()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			File.Copy(StatementFileTests.Data("Config.xml"), new Settings().Config, true);
			MainForm main = Gui.OpenWindow();

			InOptions(main, options =>
			{
				ComboBox accounts = Gui.Get<ComboBox>(options, "comboBoxAccounts");
				// Index 1 is the second account of the sample config.
				accounts.SelectedIndex = 1;
				Gui.WhenDialogShows(profile =>
				{
					Gui.Get<TextBox>(profile, "textBoxAcctLib").Text = "Compte courant";
					Gui.Get<CheckBox>(profile, "checkBoxMny").Checked = false;
					Gui.Click(profile, "ButtonSaveClick");
				});
				Gui.Click(options, "ButtonEditClick");

				accounts.SelectedIndex = 0;
				// Cancelling the confirmation keeps the account, so the next delete targets the
				// same first entry, Livret.
				Gui.WhenDialogShows(confirm => Gui.Get<Button>(confirm, "buttonCancel").PerformClick());
				Gui.Click(options, "ButtonDeleteClick");
				accounts.SelectedIndex = 0;
				Gui.WhenDialogShows(confirm =>
				{
					Assert.Contains("Livret", Gui.Get<Label>(confirm, "label1").Text);
					Gui.Click(confirm, "ButtonOkClick");
				});
				Gui.Click(options, "ButtonDeleteClick");
				// The last entry is the default account, and its Delete button stays disabled.
				accounts.SelectedIndex = accounts.Items.Count - 1;
				Assert.False(Gui.Get<Button>(options, "buttonDelete").Enabled);
				Gui.Click(options, "ButtonOkClick");
			});
			main.Close();

			CONFIG config = UserConfig();
			// Of the sample's three accounts, Livret is deleted and the edited one is renamed,
			// leaving two.
			Assert.Equal(new[] { "Compte courant", "Default" }, config.ACCOUNTS.Select(a => a.ACCTLIB));
			Assert.Equal("0", config.ACCOUNTS[0].MONEY);
			Assert.True(Setup.Tools.Setup.IsValidXml(new Settings().Config, "Custom", "ConfigXsd"));
		}

		[Fact]
		public void TransactionEditorSavesEditsAndDroppedRowsAndCancelDropsThem()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			MainForm main = Gui.OpenWindow(Gui.Arg("bank.ofx"));

			Gui.WhenDialogShows(editor =>
			{
				DataTable rows = Gui.Get<DataTable>(editor, "TableTrn");
				rows.Rows[0]["NAME"] = "EPICERIE";
				// CRLF text with a blank line, and an unset MEMO as the grid copies it.
				IDataObject dropped = new DataObject(DataFormats.Text, "DEBIT\t15/01/2024\t\t\t-5.00\t\t\t\t\t\tKIOSQUE\tJournal\r\n\r\n"
					+ "CREDIT\t16/01/2024\t\t\t2.00\t\t\t\t\t\tVENTE\t(null)\r\n");
				// The drop handler is called directly, with the same Copy effects that a drag onto
				// the grid would carry.
				Gui.Call(editor, "DataGrid1DragDrop", null, new DragEventArgs(dropped, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				Gui.ClickToolBar(editor, 0);
			});
			Gui.Click(main, "ButtonEditClick");

			DataTable shown = Gui.Get<DataView>(main, "dataView1").Table;
			// The 2 original rows plus the 2 dropped ones make 4; the blank line adds no row.
			Assert.Equal(4, shown.Rows.Count);
			Assert.Equal("EPICERIE", shown.Rows[0]["NAME"]);
			Assert.Equal("KIOSQUE", shown.Rows[2]["NAME"]);
			StatementTransaction added = main.Ofx.GetBankTransactionList(1, 0).STMTTRN[2];
			// The dropped day/month/year date is stored as year, month and day digits.
			Assert.Equal("20240115", added.DTPOSTED);
			Assert.Equal("-5.00", added.TRNAMT);
			Assert.Equal("Journal", added.MEMO);
			// The text (null) becomes a null MEMO.
			Assert.Null(main.Ofx.GetBankTransactionList(1, 0).STMTTRN[3].MEMO);

			Gui.WhenDialogShows(editor =>
			{
				Gui.Get<DataTable>(editor, "TableTrn").Rows[0]["NAME"] = "OTHER";
				// Toolbar button 1 cancels, so the rename to OTHER is dropped and EPICERIE stays.
				Gui.ClickToolBar(editor, 1);
			});
			Gui.Click(main, "ButtonEditClick");
			Assert.Equal("EPICERIE", Gui.Get<DataView>(main, "dataView1").Table.Rows[0]["NAME"]);
			main.Close();
		}
	}
}
