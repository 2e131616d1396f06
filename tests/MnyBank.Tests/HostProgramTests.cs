/*
 * Checks that the main window and the batch hand converted files to an importer and a browser
 * found through PATH. A registry version key decides whether the import button shows and which OFX
 * version it gets. The programs write logs under a per-instance records folder, which Recorded
 * polls. Dispose removes the version keys after each test.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Setup.Tools;
using Xunit;
using OfxTools = ZalveVex.Ofx.Tools;

namespace MnyBank.Tests
{
	/// <summary>
	/// The ->Money and IExplorer steps, with the importer and browser stand-ins of stubs/programs found
	/// through the registry entry and PATH, as the README sets them up.
	/// </summary>
	public class HostProgramTests : IDisposable
	{
		/// <summary>
		/// A fresh temporary path for each test instance, so logs from one test cannot satisfy
		/// another test's wait.
		/// </summary>
		readonly string records = Gui.TempFile("");

		public HostProgramTests()
		{
			string stubs = AppDomain.CurrentDomain.BaseDirectory;
			// Climbs parent folders from the test binaries until one of them holds stubs/programs.
			while (!Directory.Exists(Path.Combine(stubs, "stubs", "programs")))
				stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
			stubs = Path.Combine(stubs, "stubs", "programs");
			// Prepends the folder only once, with the ':' separator of Unix paths, so repeated
			// instances do not stack it.
			if (!Environment.GetEnvironmentVariable("PATH").StartsWith(stubs))
				Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
			// Sets the folders that Recorded later reads logs from, both under records.
			Environment.SetEnvironmentVariable("MNYIMPRT_DIR", Path.Combine(records, "mnyimprt"));
			Environment.SetEnvironmentVariable("IEXPLORE_DIR", Path.Combine(records, "iexplore"));
			Stubs = stubs;
		}

		readonly string Stubs;

		public void Dispose()
		{
			// Passing false keeps the delete quiet when no key exists.
			Registry.LocalMachine.CreateSubKey(@"Software\Microsoft").DeleteSubKeyTree("Money", false);
		}

		void InstallMoney(string version)
		{
			// Clears any earlier version first, so only the requested one is present.
			Dispose();
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Money\" + version);
			// Version 14.0 keeps its folder under Setup as InstallDir, and any other version keeps
			// it as MoneySystem on the key itself; both point at the program folder.
			if (version == "14.0")
				key.CreateSubKey("Setup").SetValue("InstallDir", Stubs);
			else
				key.SetValue("MoneySystem", Stubs);
		}

		string Recorded(string tool, string log)
		{
			string file = Path.Combine(records, tool, log);
			// Polls for up to about ten seconds, then waits 200 ms more before reading the first
			// line.
			for (int i = 0; i < 100 && !File.Exists(file); i++)
				Thread.Sleep(100);
			Thread.Sleep(200);
			string recorded = File.ReadAllLines(file)[0];
			// The importer's copy of the file it was handed.
			return tool == "mnyimprt" ? Path.Combine(records, tool, Path.GetFileName(recorded)) : recorded;
		}

		[Fact]
		public void MoneyButtonHandsOfx2To14AndOfx1To12()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			InstallMoney("14.0");
			MainForm form = Gui.OpenWindow(Gui.Arg("bank.ofx"));
			Assert.True(Gui.Get<Button>(form, "buttonMoney").Visible);
			Gui.Click(form, "ButtonMoneyClick");
			form.Close();
			string imported = Recorded("mnyimprt", "imported.log");
			Assert.Equal(OfxTools.FileTypeEnum.OFXV2, OfxTools.GetFileType(imported));
			// The file handed on is closed, not still held by the program.
			Assert.True(Gui.Released(File.ReadAllLines(Path.Combine(records, "mnyimprt", "imported.log"))[0]));
			Assert.Equal("0001234567A", StatementFileTests.Open(imported, null).GetAcctId(1, 0));

			// Clears the first log so that Recorded waits for the second import's record.
			Directory.Delete(records, true);
			InstallMoney("12.0");
			form = Gui.OpenWindow(Gui.Arg("bank.ofx"));
			Gui.Click(form, "ButtonMoneyClick");
			form.Close();
			imported = Recorded("mnyimprt", "imported.log");
			Assert.Equal(OfxTools.FileTypeEnum.OFXV1, OfxTools.GetFileType(imported));
		}

		[Fact]
		public void AVersionKeyWithoutItsFolderLeavesTheMoneyButtonOut()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			foreach (string version in new[] { "14.0", "12.0" })
			{
				InstallMoney(version);
				Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Money\" + version + (version == "14.0" ? @"\Setup" : ""), true)
					.DeleteValue(version == "14.0" ? "InstallDir" : "MoneySystem");
				MainForm form = Gui.OpenWindow(Gui.Arg("bank.ofx"));
				Assert.False(Gui.Get<Button>(form, "buttonMoney").Visible);
				form.Close();
			}
		}

		[Fact]
		public void IExplorerButtonShowsThePageThroughOfxXsl()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			MainForm form = Gui.OpenWindow(Gui.Arg("bank.ofx"));
			// No version key is present here, so the button is hidden.
			Assert.False(Gui.Get<Button>(form, "buttonMoney").Visible);
			Gui.Click(form, "ButtonIEClick");
			form.Close();

			string shown = Recorded("iexplore", "shown.log");
			// The XML beside the shown page must be closed too.
			Assert.True(Gui.Released(Path.ChangeExtension(shown, ".xml")));
			string page = File.ReadAllText(shown);
			Assert.Contains("ofc.css", page);
			Assert.Contains("0001234567A", page);
			Assert.Contains("4970123412341234", page);
			Assert.Contains("SUPERMARCHE", page);
		}

		[Fact]
		public void BatchImportsAndDisplaysUnlessTheConfigSaysMoney0()
		{
			Gui.NewUser();
			MainForm.Main(new[] { "/SVC" });
			InstallMoney("14.0");
			Settings settings = new Settings();
			settings.RunMny = true;
			settings.RunIE = true;
			settings.SaveSettings();
			string output = Guid.NewGuid().ToString("N") + ".xml";
			MainForm.Main(new[] { Gui.Arg("bank.ofc"), output });
			output = Path.Combine(Environment.CurrentDirectory, output);
			Assert.Equal(OfxTools.FileTypeEnum.OFXV2, OfxTools.GetFileType(Recorded("mnyimprt", "imported.log")));
			Assert.Contains("0000123456", File.ReadAllText(Recorded("iexplore", "shown.log")));
			Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(output), "ofx.xsl")));

			Directory.Delete(Path.Combine(records, "mnyimprt"), true);
			File.WriteAllText(settings.Config, File.ReadAllText(settings.Config).Replace("<MONEY>1<", "<MONEY>0<"));
			Batch.TrtBatch(settings, Gui.Arg("bank.ofc"), output, true, "MNY");
			// Waits so that a launched importer would have had time to create its folder.
			Thread.Sleep(500);
			Assert.False(Directory.Exists(Path.Combine(records, "mnyimprt")));
		}
	}
}
