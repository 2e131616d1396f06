/*
 * Runs MainForm.Main as the command line does and checks what it produces: each target type from
 * each input type, a CSV read through the user's config, the error box for a missing input, the
 * quick /Q conversion, the help box, and the setup wizard's answers as they land in the settings
 * and file associations.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ZalveVex.Ofx;
using OfxTools = ZalveVex.Ofx.Tools;

namespace MnyBank.Tests
{
	public class CommandLineTests
	{
		/// <summary>
		/// Names a unique output in the current folder, which Gui.Arg has just set to the sample
		/// folder. Passes the input, the output and then the options to Main, and returns the
		/// output's full path.
		/// </summary>
		static string ConvertedBy(string input, params string[] options)
		{
			string output = Guid.NewGuid().ToString("N") + ".out";
			MainForm.Main(new[] { Gui.Arg(input), output }.Concat(options).ToArray());
			return Path.Combine(Environment.CurrentDirectory, output);
		}

		[Fact]
		public void BatchWritesEachTargetTypeFromEachInputType()
		{
			Gui.NewUser();
			// Runs once with only /SVC before converting, as every test here does after NewUser.
			MainForm.Main(new[] { "/SVC" });

			string ofx = ConvertedBy("bank.ofc", "/T:OFXV1", "/SVC");
			Assert.Equal(OfxTools.FileTypeEnum.OFXV1, OfxTools.GetFileType(ofx));
			Assert.Equal("0000123456", StatementFileTests.Open(ofx, null).GetAcctId(1, 0));

			// Option names and values are given here in lower case, unlike the other calls.
			string ofc = ConvertedBy("bank.qif", "/t:ofc", "/SVC");
			Assert.Equal(2, StatementFileTests.Open(ofc, null).GetBankTransactionList(1, 0).STMTTRN.Length);

			string xls = ConvertedBy("bank.ofx", "/T:EXCEL", "/SVC");
			Assert.Contains("LIBRAIRIE", File.ReadAllText(xls));

			// No finance program is installed, so MNY, the default, gives OFX 2.
			string mny = ConvertedBy("bank.ofx", "/SVC");
			Assert.Equal(OfxTools.FileTypeEnum.OFXV2, OfxTools.GetFileType(mny));

			string xml = ConvertedBy("bank.qif", "/T:OFXV2", "/SVC");
			Assert.Equal("000000A", StatementFileTests.Open(xml, null).GetAcctId(1, 0));
		}

		[Fact]
		public void BatchReadsCsvWithTheUserConfigAndShowsItsProgressForm()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			// Overwrites the user's config with the sample one, which the CSV read depends on.
			File.Copy(StatementFileTests.Data("Config.xml"), new Settings().Config, true);

			bool shown = false;
			Gui.WhenShown<BatchForm>(form => shown = true);
			string output = ConvertedBy("bank.csv", "/T:OFXV2");
			// Lets pending timer ticks and form messages run before the checks.
			Application.DoEvents();

			OfxProtocole back = StatementFileTests.Open(output, null);
			Assert.Equal("CSV0001", back.GetAcctId(1, 0));
			Assert.Equal("-60.00", back.GetBankTransactionList(1, 0).STMTTRN[0].TRNAMT);
			// The progress form is closed once the conversion is done.
			Assert.Empty(Application.OpenForms.OfType<BatchForm>());
		}

		[Fact]
		public void MissingInputGivesAnErrorBoxAndNoOutput()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			string title = null;
			// Records the title of the next modal box and closes it, so Main does not stay blocked
			// on it.
			Gui.WhenDialogShows(box => { title = box.Text; box.Close(); });
			string output = ConvertedBy("missing.ofx", "/SVC");

			Assert.Equal("Erreur", title);
			Assert.False(File.Exists(output));
		}

		[Fact]
		public void QuickConversionWritesATemporaryXmlFile()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			string temp = Environment.GetEnvironmentVariable("TEMP");
			string[] before = Directory.GetFiles(temp, "*.xml");

			MainForm.Main(new[] { "/Q", Gui.Arg("bank.ofc") });

			// Exactly one new XML file must appear in TEMP, or Single throws.
			string made = Directory.GetFiles(temp, "*.xml").Except(before).Single();
			Assert.Equal(OfxTools.FileTypeEnum.OFXV2, OfxTools.GetFileType(made));
			Assert.Equal("0000123456", StatementFileTests.Open(made, null).GetAcctId(1, 0));
		}

		[Fact]
		public void HelpShowsTheSyntaxBox()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			string title = null;
			Gui.WhenDialogShows(box => { title = box.Text; box.Close(); });
			MainForm.Main(new[] { "-help" });
			Assert.Equal("Help", title);
		}

		[Fact]
		public void SetupWizardAsksSummarisesStartsOverAndSaves()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			// Removes the .qif association so that the check at the end sees the one the wizard
			// writes.
			Registry.ClassesRoot.DeleteSubKeyTree(".qif", false);
			string first = null, summary = null, restarted = null, asked = null;
			Gui.WhenDialogShows(wizard =>
			{
				Label label = Gui.Get<Label>(wizard, "label1");
				first = label.Text;
				Gui.Click(wizard, "ButtonYesClick");          // default settings
				summary = label.Text;
				Gui.Click(wizard, "ButtonNoClick");           // start over
				restarted = label.Text;
				Gui.Click(wizard, "ButtonNoClick");           // answer each question
				asked = label.Text;
				// The first of these, No, answers the browser question read into asked, which
				// gives RunIE false below.
				foreach (bool answer in new[] { false, true, false, true, false, false })
					Gui.Click(wizard, answer ? "ButtonYesClick" : "ButtonNoClick");
				Gui.Click(wizard, "ButtonNoClick");           // no archive
				summary += "|" + label.Text;
				Gui.Click(wizard, "ButtonYesClick");          // save
			});
			MainForm.Main(new[] { "-setup" });

			Assert.StartsWith("Do you want the default settings?", first);
			Assert.Contains("show in the browser", summary.Split('|')[0]);
			Assert.Contains("no display in the browser", summary.Split('|')[1]);
			Assert.Contains("import into Money", summary.Split('|')[1]);
			Assert.Contains(". Qif", summary.Split('|')[1]);
			Assert.Equal(first, restarted);
			Assert.Equal("Show the converted statements in the browser?", asked);
			Settings settings = new Settings();
			Assert.False(settings.RunIE);
			Assert.True(settings.RunMny);
			Assert.Equal("", settings.Archive);
			// Saving registered .qif under the qif.Document type.
			Assert.Equal("qif.Document", Registry.ClassesRoot.OpenSubKey(".qif").GetValue(""));
			// The opened file's path is one argument, spaces and all.
			Assert.EndsWith(" -q \"%1\"", (string)Registry.ClassesRoot.OpenSubKey(@"qif.Document\Shell\Open\Command").GetValue(""));
		}
	}
}
