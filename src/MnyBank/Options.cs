/*
 * Edits the program's settings and the account profiles of an XML configuration file in a dialog.
 * The constructor copies a Settings object into the controls and, when the configured file exists,
 * loads it into configField, first writing a Config.xsd from embedded resources beside it if none
 * is there. LoadProfiles then fills the account list and decides which buttons are enabled. Add,
 * Edit and Delete pass configField to other dialogs and afterwards serialize it back to the
 * configuration path through a temporary file. OK, or choosing a configuration file, copies the
 * controls into the shared Settings object, saves it and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using Setup.Tools;
using ZalveVex.OfxConfig;
using System.Resources;
using System.Reflection;

namespace MnyBank
{
	#region Options
	/// <summary>
	/// Summary description for Options.
	/// </summary>
	public class Options : System.Windows.Forms.Form
	{
		#region buttons
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.CheckBox checkBoxIniChk;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.TextBox textBoxArchive;
		private System.Windows.Forms.CheckBox checkBoxRunIE;
		private System.Windows.Forms.CheckBox checkBoxRunMny;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonArchive;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxAccounts;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textBoxConfig;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button buttonConfig;
		#endregion
		/// <summary>
		/// Settings language, used both for this form's resource texts and passed on to the profile
		/// editor.
		/// </summary>
		private string language;
				
		/// <summary>
		/// Loaded configuration; stays null when no configuration file was loaded, which keeps Add
		/// and Edit disabled. Public so the add-account dialog, which receives this form, can reach
		/// it.
		/// </summary>
		public CONFIG configField;

		/// <summary>
		/// Shared with the caller: saveReg writes the edited values into this same object before
		/// saving it.
		/// </summary>
		public Settings PgmSettings;

		#region constructor
		public Options(Settings settings)
		{
			language=settings.Language;
			
			PgmSettings=settings;

			// Controls must exist before LocalizeComponent replaces their texts and before the
			// settings are copied into them.
			InitializeComponent();
			LocalizeComponent(language);
			this.textBoxArchive.Text=settings.Archive;
			this.textBoxConfig.Text=settings.Config;
			this.checkBoxIniChk.Checked=settings.IniChk;
			this.checkBoxRunIE.Checked=settings.RunIE;
			this.checkBoxRunMny.Checked=settings.RunMny;
			
			// Profiles load only when the saved configuration path exists; otherwise the account
			// list stays empty and disabled, and so do Add, Edit and Delete.
			if (File.Exists(textBoxConfig.Text))
				initProfilesFromFile(textBoxConfig.Text);
			else
				LoadProfiles();
		}
		#endregion

		#region profiles
		/// <summary>
		/// Loads the configuration only if the file exists, but always ends by refreshing the
		/// account list from whatever configField holds.
		/// </summary>
		private void initProfilesFromFile (string filename)
		{
			if (File.Exists(filename))
			{
				string path=Path.GetDirectoryName(filename);
				// Path.GetDirectoryName already ends with a separator for a drive root such as
				// C:\, so one is added only when absent; e.g. C:\Data\cfg.xml gives
				// C:\Data\Config.xsd.
				if (!path.EndsWith("\\")) path=path+"\\";
				path=path+"Config.xsd";
				//Create Config.xsd if missing
				if (!File.Exists(path))
				{
					// The schema is stored as a byte array under key ConfigXsd in resource Custom
					// and copied out line by line.
					string resname="Custom";
					string resfile="ConfigXsd";
					ResourceManager resman = new ResourceManager(resname, Assembly.GetExecutingAssembly());
					MemoryStream ms = new MemoryStream((byte[])(resman.GetObject(resfile)));
					StreamReader sr=new StreamReader(ms);
					TextWriter tw = new StreamWriter(path);
					while (sr.Peek() != -1)
					{
						tw.WriteLine(sr.ReadLine());
					}
					tw.Close();
					sr.Close();
				}
					// The CONFIG object returned by the loader replaces configField; it is the
					// object every later edit changes and WriteConfig serializes.
					this.configField=ZalveVex.OfxConfig.Tools.LoadConfig(filename);

			}
			LoadProfiles();
		}
		
		/// <summary>
		/// Rebuilds the account list from configField and sets which of the combo box and the Add,
		/// Edit and Delete buttons are enabled.
		/// </summary>
		private void LoadProfiles ()
		{
			this.comboBoxAccounts.Items.Clear();
			this.comboBoxAccounts.Text="";
			if (this.configField != null)
			{
				for (int i=0; i<this.configField.ACCOUNTS.Length; i++)
				{
					// Each entry shows the account's ACCTLIB text, so list positions match indexes
					// in ACCOUNTS; the edit and delete dialogs rely on that.
					this.comboBoxAccounts.Items.Add(this.configField.ACCOUNTS[i].ACCTLIB);
				}
				this.comboBoxAccounts.SelectedIndex=0;
			}
			if (this.comboBoxAccounts.Items.Count > 0)
				this.comboBoxAccounts.Enabled=true;
			else
				this.comboBoxAccounts.Enabled=false;
			// Add and Edit depend only on a configuration being loaded, not on how many accounts
			// it has.
			this.buttonAdd.Enabled=this.buttonEdit.Enabled=(this.configField != null);

			// Runs after selecting the first item, so this rule overrides what the
			// selection-changed handler just set: Delete needs at least two entries.
			if (this.comboBoxAccounts.Items.Count > 1)
				this.buttonDelete.Enabled=true;
			else
				this.buttonDelete.Enabled=false;
		}
		#endregion

		#region winform

		private void InitializeComponent()
		{
			this.buttonConfig = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.textBoxConfig = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.comboBoxAccounts = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.buttonArchive = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.checkBoxRunMny = new System.Windows.Forms.CheckBox();
			this.checkBoxRunIE = new System.Windows.Forms.CheckBox();
			this.textBoxArchive = new System.Windows.Forms.TextBox();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxIniChk = new System.Windows.Forms.CheckBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonConfig
			// 
			this.buttonConfig.Location = new System.Drawing.Point(312, 32);
			this.buttonConfig.Name = "buttonConfig";
			this.buttonConfig.Size = new System.Drawing.Size(23, 21);
			this.buttonConfig.TabIndex = 10;
			this.buttonConfig.Text = "...";
			this.buttonConfig.Click += new System.EventHandler(this.ButtonConfigClick);
			// 
			// textBoxConfig
			// 
			this.textBoxConfig.Location = new System.Drawing.Point(152, 32);
			this.textBoxConfig.Name = "textBoxConfig";
			this.textBoxConfig.ReadOnly = true;
			this.textBoxConfig.Size = new System.Drawing.Size(160, 21);
			this.textBoxConfig.TabIndex = 3;
			this.textBoxConfig.Text = "";
			this.textBoxConfig.Enter += new System.EventHandler(this.TextBoxConfigEnter);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(240, 256);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
			// 
			// comboBoxAccounts
			// 
			this.comboBoxAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAccounts.Location = new System.Drawing.Point(72, 24);
			this.comboBoxAccounts.Name = "comboBoxAccounts";
			this.comboBoxAccounts.Size = new System.Drawing.Size(184, 21);
			this.comboBoxAccounts.TabIndex = 0;
			this.comboBoxAccounts.SelectedValueChanged += new System.EventHandler(this.ComboBoxAccountsSelectedValueChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Archive File";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Configuration File";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 23);
			this.label3.TabIndex = 1;
			this.label3.Text = "Accounts";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonArchive
			// 
			this.buttonArchive.Location = new System.Drawing.Point(312, 8);
			this.buttonArchive.Name = "buttonArchive";
			this.buttonArchive.Size = new System.Drawing.Size(23, 21);
			this.buttonArchive.TabIndex = 9;
			this.buttonArchive.Text = "...";
			this.buttonArchive.Click += new System.EventHandler(this.ButtonArchiveClick);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(16, 80);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.TabIndex = 2;
			this.buttonAdd.Text = "&Add";
			this.buttonAdd.Click += new System.EventHandler(this.ButtonAddClick);
			// 
			// checkBoxRunMny
			// 
			this.checkBoxRunMny.Location = new System.Drawing.Point(8, 104);
			this.checkBoxRunMny.Name = "checkBoxRunMny";
			this.checkBoxRunMny.Size = new System.Drawing.Size(328, 24);
			this.checkBoxRunMny.TabIndex = 7;
			this.checkBoxRunMny.Text = "Run Money on export";
			// 
			// checkBoxRunIE
			// 
			this.checkBoxRunIE.Location = new System.Drawing.Point(8, 80);
			this.checkBoxRunIE.Name = "checkBoxRunIE";
			this.checkBoxRunIE.Size = new System.Drawing.Size(328, 24);
			this.checkBoxRunIE.TabIndex = 6;
			this.checkBoxRunIE.Text = "Run Internet Explorer on export";
			// 
			// textBoxArchive
			// 
			this.textBoxArchive.Location = new System.Drawing.Point(152, 8);
			this.textBoxArchive.Name = "textBoxArchive";
			this.textBoxArchive.ReadOnly = true;
			this.textBoxArchive.Size = new System.Drawing.Size(160, 21);
			this.textBoxArchive.TabIndex = 2;
			this.textBoxArchive.Text = "";
			this.textBoxArchive.Enter += new System.EventHandler(this.TextBoxArchiveEnter);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Location = new System.Drawing.Point(128, 80);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.TabIndex = 3;
			this.buttonEdit.Text = "&Edit";
			this.buttonEdit.Click += new System.EventHandler(this.ButtonEditClick);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(232, 80);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.TabIndex = 4;
			this.buttonDelete.Text = "&Delete";
			this.buttonDelete.Click += new System.EventHandler(this.ButtonDeleteClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonDelete);
			this.groupBox1.Controls.Add(this.buttonEdit);
			this.groupBox1.Controls.Add(this.buttonAdd);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.comboBoxAccounts);
			this.groupBox1.Location = new System.Drawing.Point(8, 136);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 112);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Profiles";
			// 
			// checkBoxIniChk
			// 
			this.checkBoxIniChk.Location = new System.Drawing.Point(8, 56);
			this.checkBoxIniChk.Name = "checkBoxIniChk";
			this.checkBoxIniChk.Size = new System.Drawing.Size(328, 24);
			this.checkBoxIniChk.TabIndex = 5;
			this.checkBoxIniChk.Text = "Modify fields using profile";
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(32, 256);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 4;
			this.buttonOk.Text = "&OK";
			this.buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
			// 
			// Options
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(346, 288);
			this.Controls.Add(this.buttonConfig);
			this.Controls.Add(this.buttonArchive);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.checkBoxRunMny);
			this.Controls.Add(this.checkBoxRunIE);
			this.Controls.Add(this.checkBoxIniChk);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.textBoxConfig);
			this.Controls.Add(this.textBoxArchive);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Options";
			this.Text = "Settings";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OptionsHelpRequested);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Replaces the designer texts with those of resource set Local.&lt;lang&gt;, e.g. Local.fr
		/// for language fr, looked up under keys such as Options.buttonOk.Text. The two browse
		/// buttons keep their designer text.
		/// </summary>
		private void LocalizeComponent(string  lang)
		{
			ResourceManager resman = new ResourceManager("Local."+lang, Assembly.GetExecutingAssembly());
			this.buttonCancel.Text = (string)resman.GetObject("Options.buttonCancel.Text");
			this.label1.Text = (string)resman.GetObject("Options.label1.Text");
			this.label2.Text = (string)resman.GetObject("Options.label2.Text");
			this.label3.Text = (string)resman.GetObject("Options.label3.Text");
			this.buttonAdd.Text = (string)resman.GetObject("Options.buttonAdd.Text");
			this.checkBoxRunMny.Text = (string)resman.GetObject("Options.checkBoxRunMny.Text");
			this.checkBoxRunIE.Text = (string)resman.GetObject("Options.checkBoxRunIE.Text");
			this.buttonEdit.Text = (string)resman.GetObject("Options.buttonEdit.Text");
			this.buttonDelete.Text = (string)resman.GetObject("Options.buttonDelete.Text");
			this.groupBox1.Text = (string)resman.GetObject("Options.groupBox1.Text");
			this.checkBoxIniChk.Text = (string)resman.GetObject("Options.checkBoxIniChk.Text");
			this.buttonOk.Text = (string)resman.GetObject("Options.buttonOk.Text");
			this.Text = (string)resman.GetObject("Options.Text");
		}
		
		private void TextBoxArchiveEnter(object sender, System.EventArgs e)
		{
			archiveSelect();
		}
		/// <summary>
		/// Shared by entering the read-only archive box and by its browse button; the text changes
		/// only when the dialog returns OK.
		/// </summary>
		private void archiveSelect()
		{
			this.openFileDialog1.FileName=this.textBoxArchive.Text;
			if (File.Exists(this.openFileDialog1.FileName))
				this.openFileDialog1.InitialDirectory=Path.GetDirectoryName(this.openFileDialog1.FileName);
			// The filter is set on each call because the same file dialog also serves the
			// configuration picker with its own filter.
			this.openFileDialog1.Filter = "Access files (*.mdb)|*.mdb";
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
				this.textBoxArchive.Text=this.openFileDialog1.FileName;
		}

		private void TextBoxConfigEnter(object sender, System.EventArgs e)
		{
			configSelect();
		}
		/// <summary>
		/// Like archiveSelect but for the XML configuration path; the profile list is not reloaded
		/// from the newly chosen file here.
		/// </summary>
		private void configSelect()
		{
			this.openFileDialog1.FileName=this.textBoxConfig.Text;
			if (File.Exists(this.openFileDialog1.FileName))
				this.openFileDialog1.InitialDirectory=Path.GetDirectoryName(this.openFileDialog1.FileName);
			this.openFileDialog1.Filter = "xml files (*.xml)|*.xml";
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				this.textBoxConfig.Text=this.openFileDialog1.FileName;
			}
			// saveReg runs whatever the dialog returned, so choosing a configuration file, or
			// cancelling, also stores every setting and closes this form.
			this.saveReg();
		}
		private void ButtonCancelClick(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void ButtonOkClick(object sender, System.EventArgs e)
		{
			saveReg();
		}
		#endregion
		/// <summary>
		/// Copies every control value into PgmSettings, persists them through SaveSettings, then
		/// closes the form.
		/// </summary>
		private void saveReg()
		{
			this.PgmSettings.Archive=this.textBoxArchive.Text;
			this.PgmSettings.Config=this.textBoxConfig.Text;
			this.PgmSettings.IniChk=this.checkBoxIniChk.Checked;
			this.PgmSettings.RunIE=this.checkBoxRunIE.Checked;
			this.PgmSettings.RunMny=this.checkBoxRunMny.Checked;

			this.PgmSettings.SaveSettings();

			this.Close();
		}

		#region Edit
		private void ButtonEditClick(object sender, System.EventArgs e)
		{
			ButtonEditClickTrt();
		}

		/// <summary>
		/// Opens the profile editor on the selected account and rewrites the configuration file
		/// after it closes, whatever result the editor returned.
		/// </summary>
		private void ButtonEditClickTrt()
		{
			ProfileForm myform=new ProfileForm(this.configField, this.comboBoxAccounts.SelectedIndex, this.language);
			myform.ShowDialog();
			this.WriteConfig();
		}
		#endregion

		#region XML methods
		/// <summary>
		/// Serializes configField to a temporary file, then copies it to the configuration path
		/// with an xml-stylesheet instruction inserted after the first line, the XML declaration,
		/// so the file refers to Config.xsl.
		/// </summary>
		private void WriteConfig()
		{
			string tempfilename=FileTempPath("xml");
			TextWriter tw = new StreamWriter(tempfilename);
			XmlSerializer serializer = new XmlSerializer(typeof(CONFIG));
			serializer.Serialize(tw, this.configField);
			tw.Close();

			TextReader tr = new StreamReader(tempfilename);
			tw = new StreamWriter(this.textBoxConfig.Text);
			if (tr.Peek() != -1)
			{
				tw.WriteLine(tr.ReadLine()); //<?xml version="1.0"?>
			}
			tw.WriteLine("<?xml-stylesheet type=\"text/xsl\" href=\"Config.xsl\"?>");
			while (tr.Peek() != -1)
			{
				tw.WriteLine(tr.ReadLine());
			}
			tw.Close();
			tr.Close();
			// The temporary file is removed only after both streams are closed.
			File.Delete(tempfilename);
		}

		/// <summary>
		/// method to build an unique temporary file into TEMP or TMP directory, used for xml serialisation
		/// </summary>
		/// <param name="ext">file extension for temporary file</param>
		/// <returns>string: temporary filename</returns>
		public static string FileTempPath (string ext)
		{
			string filepath="";
			filepath = System.Environment.GetEnvironmentVariable("TEMP");
			// TMP is consulted only when TEMP is the empty string.
			if (filepath.Equals("")) filepath = System.Environment.GetEnvironmentVariable("TMP");
			filepath = filepath+"\\"+System.DateTime.Now.Hour.ToString()+System.DateTime.Now.Minute.ToString()
				+System.DateTime.Now.Second.ToString()+System.DateTime.Now.Millisecond.ToString();
			// Appends zeros until no file with that name and extension exists, e.g. 95742.xml then
			// 957420.xml.
			while (File.Exists(filepath+"."+ext))
				filepath += "0";
			filepath=filepath+"."+ext;
			return filepath;
		}
		#endregion

		#region Add
		/// <summary>
		/// After the add dialog, the list is reloaded and the second-to-last account is selected
		/// and opened in the editor, e.g. index 3 of 5 accounts; the editor then writes the file.
		/// </summary>
		private void ButtonAddClick(object sender, System.EventArgs e)
		{
			NewAcctForm myform=new NewAcctForm(this);
			myform.ShowDialog();
			this.LoadProfiles();
			this.comboBoxAccounts.SelectedIndex=this.configField.ACCOUNTS.Length-2;
			ButtonEditClickTrt();
		}
		#endregion

		/// <summary>
		/// Delete is disabled whenever the last entry is selected, e.g. index 2 of 3 items.
		/// </summary>
		private void ComboBoxAccountsSelectedValueChanged(object sender, System.EventArgs e)
		{
			if (this.comboBoxAccounts.SelectedIndex == this.comboBoxAccounts.Items.Count-1)
				this.buttonDelete.Enabled=false;
			else
				this.buttonDelete.Enabled=true;
		}

		/// <summary>
		/// After the delete dialog the list is rebuilt from configField, the first account selected
		/// and the configuration written back to disk.
		/// </summary>
		private void ButtonDeleteClick(object sender, System.EventArgs e)
		{
			DelAcctForm myform=new DelAcctForm(this.configField, this.comboBoxAccounts.SelectedIndex);
			myform.ShowDialog();
			this.LoadProfiles();
			this.comboBoxAccounts.SelectedIndex=0;
			WriteConfig();
		}

		private void ButtonArchiveClick(object sender, System.EventArgs e)
		{
			archiveSelect();
		}

		private void ButtonConfigClick(object sender, System.EventArgs e)
		{
			configSelect();
		}

		private void OptionsHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			HelpNavigator hlpnavigator = HelpNavigator.Topic;
			
			// Opens the compiled help file that sits beside the executable at the settings topic.
			Help.ShowHelp(this,  Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath)+"\\MnyBankHelp.chm",hlpnavigator,"MnyBank_MainForm_Tools.html");
		}
	}
	#endregion
}
