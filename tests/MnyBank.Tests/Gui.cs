using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MnyBank.Tests
{
	/// <summary>
	/// Helpers to drive the program's forms in-process: private members, modal dialogs, and a
	/// fresh user (no saved settings, no MnyBank folder).
	/// </summary>
	public static class Gui
	{
		public static T Get<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			return method.Invoke(target is Type ? null : target, args);
		}

		public static void Click(object form, string handler)
		{
			Call(form, handler, null, EventArgs.Empty);
		}

		/// <summary>Clicks a toolbar button of the editors (Save is 0, Cancel is 1).</summary>
		public static void ClickToolBar(Form form, int button)
		{
			ToolBar toolBar = Get<ToolBar>(form, "toolBar1");
			Call(form, "ToolBar1ButtonClick", toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons[button]));
		}

		/// <summary>Answers the next modal dialog that opens while the caller blocks in it.</summary>
		public static void WhenDialogShows(Action<Form> answer)
		{
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				// The topmost modal form: the last one opened.
				foreach (Form form in Application.OpenForms.Cast<Form>().Reverse())
				{
					if (form.Modal && form.Visible)
					{
						timer.Stop();
						timer.Dispose();
						try
						{
							answer(form);
						}
						catch (Exception e)
						{
							// A failed answer closes the dialog, so the test fails instead of hanging.
							Console.WriteLine(e);
							form.Close();
						}
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>Acts on the next shown form of type T, modal or not.</summary>
		public static void WhenShown<T>(Action<T> act) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T && form.Visible)
					{
						timer.Stop();
						timer.Dispose();
						act((T)form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>Accepts a file dialog with the file name set on it before it opened.</summary>
		public static void AcceptDialog(Form form)
		{
			form.AcceptButton.PerformClick();
		}

		/// <summary>The main window as Main makes it, with the settings saved so far.</summary>
		public static MnyBank.MainForm OpenWindow(params string[] args)
		{
			MnyBank.MainForm form = new MnyBank.MainForm(new Setup.Tools.CmdArgs(args), new MnyBank.Settings());
			form.Show();
			return form;
		}

		public static string UserFolder
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "MnyBank"); }
		}

		public static void NewUser()
		{
			RegistryKey vendor = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("Norvovex Talvotro");
			if (vendor.OpenSubKey("MnyBank") != null)
				vendor.DeleteSubKeyTree("MnyBank");
			if (Directory.Exists(UserFolder))
				Directory.Delete(UserFolder, true);
		}

		/// <summary>
		/// A sample file as a command-line argument: an argument that starts with '/' is an
		/// option, so the file is given relative to the current folder.
		/// </summary>
		public static string Arg(string name)
		{
			Environment.CurrentDirectory = StatementFileTests.Data("");
			return name;
		}

		/// <summary>True when no writer of this process still holds the file open.</summary>
		public static bool Released(string path)
		{
			try
			{
				new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}

		public static string TempFile(string ext)
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
		}
	}
}
