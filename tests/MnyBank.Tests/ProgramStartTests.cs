/*
 * Drives the main window end to end, both through its startup entry point and through handlers
 * invoked by name. Each test starts from a fresh user with Gui.NewUser, then either runs
 * MainForm.Main with arguments or opens a window and clicks handlers. Modal dialogs are answered
 * by handlers queued with Gui.WhenDialogShows before the action that shows them, and a handler can
 * queue the answer for the window that follows. Results are read back from new Settings objects,
 * files in the user folder, the account combo box, the status bar and the grid's data view.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Setup.Tools;
using Xunit;
using ZalveVex.Ofx;

namespace MnyBank.Tests
{
	public class ProgramStartTests
	{
		/// <summary>
		/// Reads the status bar by its field name through Gui.Get, as the tests do for every
		/// control they check.
		/// </summary>
		static string StatusBar(MainForm form)
		{
			return Gui.Get<StatusBar>(form, "statusBar1").Text;
		}

		[Fact]
		public void FirstRunBuildsTheUserFolderShowsOptionsThenTheMainWindow()
		{
			// A new user has default settings, so Main takes the first-run path, which shows the
			// options dialog before the main window.
			Gui.NewUser();
			string options = null, title = null;
			Gui.WhenDialogShows(dialog =>
			{
				options = dialog.GetType().Name;
				Gui.Click(dialog, "ButtonOkClick");
				// The main window's answer is queued only after OK on the options dialog, because
				// it opens next. Closing it lets the call to Main return so the asserts below can
				// run.
				Gui.WhenShown<MainForm>(main => { title = main.Text; main.Close(); });
			});
			MainForm.Main(new string[0]);

			Assert.Equal("Options", options);
			// The title is the product name and the version joined by one space.
			Assert.Equal(Setup.Tools.Setup.GetProductName() + " " + Setup.Tools.Setup.GetProductVersion(), title);
			Assert.StartsWith("MnyBank ", title);
			// The first run leaves these three files in the user folder.
			foreach (string file in new[] { "Config.xml", "Config.xsl", "ofc.css" })
				Assert.True(File.Exists(Path.Combine(Gui.UserFolder, file)), file);
			Settings settings = new Settings();
			Assert.False(settings.IsDefault);
			Assert.True(Setup.Tools.Setup.IsValidXml(settings.Config, "Custom", "ConfigXsd"));
			// The created config starts with the default account, whose ACCTID is the %DEFAULT%
			// marker rather than a real id.
			Assert.Equal("%DEFAULT%", ZalveVex.OfxConfig.Tools.LoadConfig(settings.Config).ACCOUNTS[0].ACCTID);
		}

		[Fact]
		public void FirstRunWithAnInvalidConfigKeepsTheAccountButtonsOffAndListsRawIds()
		{
			Gui.NewUser();
			Directory.CreateDirectory(Gui.UserFolder);
			// A config of the wrong shape is in place before the first run, which checks how the
			// options dialog and the account list cope with it.
			File.WriteAllText(Path.Combine(Gui.UserFolder, "Config.xml"), "<CONFIG><WRONG/></CONFIG>");
			bool[] buttons = null;
			object listed = null;
			Gui.WhenDialogShows(options =>
			{
				// The three button states are read while the dialog is still open, before OK
				// closes it.
				buttons = new[] { "buttonAdd", "buttonEdit", "buttonDelete" }.Select(b => Gui.Get<Button>(options, b).Enabled).ToArray();
				Gui.Click(options, "ButtonOkClick");
				Gui.WhenShown<MainForm>(main => { listed = main.comboBoxAcct.Items[0]; main.Close(); });
			});
			MainForm.Main(new[] { Gui.Arg("bank.ofx") });

			Assert.Equal(new[] { false, false, false }, buttons);
			// With no usable account label, the combo box lists bank, branch and account ids
			// joined by single spaces.
			Assert.Equal("30004 01234 0001234567A", listed);
		}

		[Fact]
		public void LaterRunRestoresTheWindowAndReplacesAnInvalidConfig()
		{
			Gui.NewUser();
			// This run leaves non-default settings behind (see the clear test), so the forms built
			// below start from a set-up user.
			MainForm.Main(new[] { "/SVC" });
			MainForm form = new MainForm(new CmdArgs(new string[0]), new Settings());
			form.Size = new System.Drawing.Size(600, 420);
			form.WindowState = FormWindowState.Maximized;
			// SaveSetting persists size and window state, and a new Settings object rereads them.
			Gui.Call(form, "SaveSetting");

			Settings settings = new Settings();
			// The window state is stored as the enum member's name.
			Assert.Equal("Maximized", settings.WindowsState);
			Assert.Equal(600, settings.MainFormWidth);
			form = new MainForm(new CmdArgs(new string[0]), settings);
			Assert.Equal(FormWindowState.Maximized, form.WindowState);
			Assert.Equal(600, form.Width);

			// The config is overwritten with an entry that fails the check. Rereading Settings
			// must leave a config that passes it again.
			File.WriteAllText(settings.Config, "<CONFIG><ACCOUNTS><WRONG/></ACCOUNTS></CONFIG>");
			settings = new Settings();
			Assert.True(Setup.Tools.Setup.IsValidXml(settings.Config, "Custom", "ConfigXsd"));
		}

		[Fact]
		public void StatementGivenAsArgumentIsListedPerAccount()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			MainForm form = Gui.OpenWindow(Gui.Arg("bank.ofx"));

			// bank.ofx holds one bank statement and one credit card statement, so there is one
			// combo entry for each. The first entry is selected, and its two transactions are
			// shown.
			Assert.Equal(2, form.comboBoxAcct.Items.Count);
			Assert.Equal("30004 01234 0001234567A", form.comboBoxAcct.Items[0]);
			Assert.Equal("Account : 30004 01234 0001234567A", StatusBar(form));
			Assert.Equal(2, Gui.Get<DataView>(form, "dataView1").Table.Rows.Count);

			form.comboBoxAcct.SelectedIndex = 1;
			// The card has no bank or branch id, so joining empty, empty and the id gives two
			// spaces. Added to the space after the colon, that makes three.
			Assert.Equal("Account :   4970123412341234", StatusBar(form));
			DataTable rows = Gui.Get<DataView>(form, "dataView1").Table;
			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal(-19.90, (double)rows.Rows[0]["TRNAMT"]);
			Assert.True(Gui.Get<Button>(form, "buttonEdit").Enabled);

			// A file without statements lists nothing, so there is nothing to edit.
			string signon = Gui.TempFile(".ofx");
			string text = File.ReadAllText(StatementFileTests.Data("bank.ofx"));
			// Cutting the sample before its first bank message set and closing the OFX element
			// leaves a file with only the signon part.
			File.WriteAllText(signon, text.Substring(0, text.IndexOf("<BANKMSGSRSV1>")) + "</OFX>\n");
			Gui.Get<OpenFileDialog>(form, "openFileDialog1").FileName = signon;
			Gui.WhenDialogShows(Gui.AcceptDialog);
			Gui.Click(form, "MenuOpenClick");
			Assert.Empty(form.comboBoxAcct.Items);
			Assert.False(Gui.Get<Button>(form, "buttonEdit").Enabled);
			form.Close();
		}

		[Fact]
		public void FileOpenListsTheChosenFileWithTheConfigLabels()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			// Copying the sample config over the user's config makes known accounts show their
			// labels.
			File.Copy(StatementFileTests.Data("Config.xml"), new Settings().Config, true);
			MainForm form = Gui.OpenWindow();

			Gui.Get<OpenFileDialog>(form, "openFileDialog1").FileName = StatementFileTests.Data("bank.ofc");
			Gui.WhenDialogShows(Gui.AcceptDialog);
			Gui.Click(form, "MenuOpenClick");

			// The OFC account is not among the labelled ones, so its raw ids are listed, while
			// bank.ofx below gets its label.
			Assert.Equal("30002 00550 0000123456", form.comboBoxAcct.Items[0]);
			// Save becomes available once a file is loaded.
			Assert.True(Gui.Get<MenuItem>(form, "menuSave").Enabled);
			form.Close();

			form = Gui.OpenWindow(Gui.Arg("bank.ofx"));
			Assert.Equal("Livret", form.comboBoxAcct.Items[0]);
			form.Close();
		}

		[Fact]
		public void SaveAndEachSaveAsTypeWriteFilesThatReadBack()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			MainForm form = Gui.OpenWindow(Gui.Arg("bank.ofx"));
			SaveFileDialog dialog = Gui.Get<SaveFileDialog>(form, "saveFileDialog1");

			string saved = Gui.TempFile(".xml");
			dialog.FileName = saved;
			Gui.WhenDialogShows(Gui.AcceptDialog);
			Gui.Click(form, "MenuSaveClick");
			// Save writes OFX version 2 here, as GetFileType reports.
			Assert.Equal(ZalveVex.Ofx.Tools.FileTypeEnum.OFXV2, ZalveVex.Ofx.Tools.GetFileType(saved));
			Assert.True(Gui.Released(saved));

			// FilterIndex counts from 1, so i + 1 picks the i-th save type. By the asserts below,
			// these are OFX version 2, OFX version 1, OFC and an Excel workbook.
			string[] exts = { ".ofx", ".ofx", ".ofc", ".xml" };
			string[] files = new string[4];
			for (int i = 0; i < 4; i++)
			{
				files[i] = Gui.TempFile(exts[i]);
				dialog.FileName = files[i];
				dialog.FilterIndex = i + 1;
				Gui.WhenDialogShows(Gui.AcceptDialog);
				Gui.Click(form, "MenuSaveAsClick");
			}
			form.Close();

			Assert.Equal(ZalveVex.Ofx.Tools.FileTypeEnum.OFXV2, ZalveVex.Ofx.Tools.GetFileType(files[0]));
			Assert.True(Gui.Released(files[0]));
			Assert.Equal(ZalveVex.Ofx.Tools.FileTypeEnum.OFXV1, ZalveVex.Ofx.Tools.GetFileType(files[1]));
			Assert.Equal(ZalveVex.Ofx.Tools.FileTypeEnum.OFCVX, ZalveVex.Ofx.Tools.GetFileType(files[2]));
			Assert.Contains("<Workbook", File.ReadAllText(files[3]));
			// Every file except the workbook must read back with the savings account and its two
			// transactions.
			foreach (string file in new[] { saved, files[0], files[1], files[2] })
			{
				OfxProtocole back = StatementFileTests.Open(file, null);
				Assert.Equal("0001234567A", back.GetAcctId(1, 0));
				Assert.Equal(2, back.GetBankTransactionList(1, 0).STMTTRN.Length);
			}
		}

		[Fact]
		public void LanguageMenuRelabelsTheWindowAndHelpStaysOffWithoutTheChm()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			MainForm form = Gui.OpenWindow();
			MenuItem file = Gui.Get<MenuItem>(form, "menuFile");

			// The language handlers relabel the menus and labels of the open window in place.
			Gui.Click(form, "MenuItemFrenchClick");
			Assert.Equal("&Fichier", file.Text);
			Assert.Equal("Compte", Gui.Get<Label>(form, "label1").Text);
			Gui.Click(form, "MenuItemEnglishClick");
			Assert.Equal("&File", file.Text);
			Assert.False(Gui.Get<MenuItem>(form, "menuItemHelpHelp").Enabled);
			form.Close();
			// Choosing English last leaves the language code uk in the settings.
			Assert.Equal("uk", new Settings().Language);
		}

		[Fact]
		public void ClearFromTheMenuOrTheCommandLineRemovesTheSettings()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			MainForm form = Gui.OpenWindow();
			// Clear disposes the window and resets the settings to their defaults.
			Gui.Click(form, "MenuItemClearClick");
			Assert.True(form.IsDisposed);
			Assert.True(new Settings().IsDefault);

			// Settings are rebuilt first, so the -clear argument has something to remove.
			MainForm.Main(new[] { "/SVC" });
			Assert.False(new Settings().IsDefault);
			MainForm.Main(new[] { "-clear" });
			// After -clear, the program's registry key under the current user is gone.
			Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Norvovex Talvotro\MnyBank"));
		}
	}
}
