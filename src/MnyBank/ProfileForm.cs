/*
 * A modal dialog that edits one entry of a CONFIG's ACCOUNTS array in place, chosen by the index
 * passed to the constructor. The constructor copies the entry's identifiers into text boxes and
 * turns its string flags and optional sections into check box states. Save writes the text and the
 * three flags back, as "1" or "0". The three optional sections, Name2Memo, Fit2Chk and COLS, are
 * created or nulled on the shared config as soon as their check boxes change, not on Save, so
 * Cancel leaves those changes in place.
 */
namespace MnyBank
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using ZalveVex.OfxConfig;

	/// <summary>
	/// Summary description for ProfileForm.
	/// </summary>
	public class ProfileForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonCsv;
		private System.Windows.Forms.CheckBox checkBoxFitId;
		private System.Windows.Forms.CheckBox checkBoxXml;
		private System.Windows.Forms.Button buttonName;
		private System.Windows.Forms.CheckBox checkBoxCsv;
		private System.Windows.Forms.TextBox textBoxAcctId;
		private System.Windows.Forms.CheckBox checkBoxMny;
		private System.Windows.Forms.Button buttonFitId;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxBankId;
		private System.Windows.Forms.TextBox textBoxAcctLib;
		private System.Windows.Forms.CheckBox checkBoxArchive;
		private System.Windows.Forms.CheckBox checkBoxMemo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxBranchId;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button buttonSave;

		/// <summary>
		/// Public fields that hold the account being edited; the Edit buttons hand this whole form
		/// to their child dialogs.
		/// </summary>
		public string language;
		public CONFIG config;
		public int configId;

		/// <summary>
		/// The index must be a valid position in oconfig.ACCOUNTS, or the first array access throws
		/// IndexOutOfRangeException.
		/// </summary>
		public ProfileForm(CONFIG oconfig, int index, string lang)
		{
			language= lang;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//localizeComponent
			LocalizeComponent(language);

			// Assigned before any Checked property is set below, because setting Checked raises
			// CheckedChanged and those handlers read config and configId.
			config= oconfig;
			configId= index;
			this.Text= config.ACCOUNTS[index].ACCTLIB;

			textBoxBankId.Text= config.ACCOUNTS[index].BANKID;
			textBoxBranchId.Text= config.ACCOUNTS[index].BRANCHID;
			textBoxAcctId.Text= config.ACCOUNTS[index].ACCTID;
			textBoxAcctLib.Text= config.ACCOUNTS[index].ACCTLIB;

			// Only the exact string "0" clears the box; any other value, such as "1", ticks it. A
			// null flag would throw on Equals.
			if(config.ACCOUNTS[index].MONEY.Equals("0"))
				checkBoxMny.Checked= false;
			else
				checkBoxMny.Checked= true;

			if(config.ACCOUNTS[index].ARCHIVE.Equals("0"))
				checkBoxArchive.Checked= false;
			else
				checkBoxArchive.Checked= true;

			if(config.ACCOUNTS[index].XML.Equals("0"))
				checkBoxXml.Checked= false;
			else
				checkBoxXml.Checked= true;

			// A null section means it is absent, so its Edit button starts disabled. Ticking the
			// box for an existing section fires the handler, which sees a non-null section and
			// changes nothing.
			if(config.ACCOUNTS[index].Name2Memo == null)
			{
				checkBoxMemo.Checked= false;
				buttonName.Enabled= false;
			}
			else
			{
				checkBoxMemo.Checked= true;
				buttonName.Enabled= true;
			}

			if(config.ACCOUNTS[index].Fit2Chk == null)
			{
				checkBoxFitId.Checked= false;
				buttonFitId.Enabled= false;
			}
			else
			{
				checkBoxFitId.Checked= true;
				buttonFitId.Enabled= true;
			}

			if(config.ACCOUNTS[index].COLS == null)
			{
				checkBoxCsv.Checked= false;
				buttonCsv.Enabled= false;
			}
			else
			{
				checkBoxCsv.Checked= true;
				buttonCsv.Enabled= true;
			}
		}


		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonSave = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxBranchId = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxMemo = new System.Windows.Forms.CheckBox();
			this.checkBoxArchive = new System.Windows.Forms.CheckBox();
			this.textBoxAcctLib = new System.Windows.Forms.TextBox();
			this.textBoxBankId = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonFitId = new System.Windows.Forms.Button();
			this.checkBoxMny = new System.Windows.Forms.CheckBox();
			this.textBoxAcctId = new System.Windows.Forms.TextBox();
			this.checkBoxCsv = new System.Windows.Forms.CheckBox();
			this.buttonName = new System.Windows.Forms.Button();
			this.checkBoxXml = new System.Windows.Forms.CheckBox();
			this.checkBoxFitId = new System.Windows.Forms.CheckBox();
			this.buttonCsv = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(16, 240);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 4;
			this.buttonSave.Text = "&Save";
			this.buttonSave.Click += new System.EventHandler(this.ButtonSaveClick);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 23);
			this.label4.TabIndex = 6;
			this.label4.Text = "Account Lib";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(264, 240);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "&Cancel";
			// 
			// textBoxBranchId
			// 
			this.textBoxBranchId.Location = new System.Drawing.Point(136, 40);
			this.textBoxBranchId.Name = "textBoxBranchId";
			this.textBoxBranchId.Size = new System.Drawing.Size(176, 21);
			this.textBoxBranchId.TabIndex = 4;
			this.textBoxBranchId.Text = "textBox1";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Bank Id";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Branch Id";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Account Id";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxMemo
			// 
			this.checkBoxMemo.Location = new System.Drawing.Point(160, 24);
			this.checkBoxMemo.Name = "checkBoxMemo";
			this.checkBoxMemo.Size = new System.Drawing.Size(16, 24);
			this.checkBoxMemo.TabIndex = 3;
			this.checkBoxMemo.CheckedChanged += new System.EventHandler(this.CheckBoxMemoCheckedChanged);
			// 
			// checkBoxArchive
			// 
			this.checkBoxArchive.Location = new System.Drawing.Point(8, 48);
			this.checkBoxArchive.Name = "checkBoxArchive";
			this.checkBoxArchive.Size = new System.Drawing.Size(144, 24);
			this.checkBoxArchive.TabIndex = 1;
			this.checkBoxArchive.Text = "Save to archive";
			// 
			// textBoxAcctLib
			// 
			this.textBoxAcctLib.Location = new System.Drawing.Point(136, 88);
			this.textBoxAcctLib.Name = "textBoxAcctLib";
			this.textBoxAcctLib.Size = new System.Drawing.Size(176, 21);
			this.textBoxAcctLib.TabIndex = 7;
			this.textBoxAcctLib.Text = "textBox1";
			// 
			// textBoxBankId
			// 
			this.textBoxBankId.Location = new System.Drawing.Point(136, 16);
			this.textBoxBankId.Name = "textBoxBankId";
			this.textBoxBankId.Size = new System.Drawing.Size(176, 21);
			this.textBoxBankId.TabIndex = 3;
			this.textBoxBankId.Text = "textBox1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBoxAcctLib);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.textBoxAcctId);
			this.groupBox1.Controls.Add(this.textBoxBranchId);
			this.groupBox1.Controls.Add(this.textBoxBankId);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 120);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Account";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonCsv);
			this.groupBox2.Controls.Add(this.buttonFitId);
			this.groupBox2.Controls.Add(this.buttonName);
			this.groupBox2.Controls.Add(this.checkBoxCsv);
			this.groupBox2.Controls.Add(this.checkBoxFitId);
			this.groupBox2.Controls.Add(this.checkBoxMemo);
			this.groupBox2.Controls.Add(this.checkBoxXml);
			this.groupBox2.Controls.Add(this.checkBoxArchive);
			this.groupBox2.Controls.Add(this.checkBoxMny);
			this.groupBox2.Location = new System.Drawing.Point(8, 136);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(328, 100);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Settings";
			// 
			// buttonFitId
			// 
			this.buttonFitId.Location = new System.Drawing.Point(192, 48);
			this.buttonFitId.Name = "buttonFitId";
			this.buttonFitId.Size = new System.Drawing.Size(120, 23);
			this.buttonFitId.TabIndex = 7;
			this.buttonFitId.Text = "Edit FitId";
			this.buttonFitId.Click += new System.EventHandler(this.ButtonFitIdClick);
			// 
			// checkBoxMny
			// 
			this.checkBoxMny.Location = new System.Drawing.Point(8, 24);
			this.checkBoxMny.Name = "checkBoxMny";
			this.checkBoxMny.Size = new System.Drawing.Size(144, 24);
			this.checkBoxMny.TabIndex = 0;
			this.checkBoxMny.Text = "Save to Money";
			// 
			// textBoxAcctId
			// 
			this.textBoxAcctId.Location = new System.Drawing.Point(136, 64);
			this.textBoxAcctId.Name = "textBoxAcctId";
			this.textBoxAcctId.Size = new System.Drawing.Size(176, 21);
			this.textBoxAcctId.TabIndex = 5;
			this.textBoxAcctId.Text = "textBox1";
			// 
			// checkBoxCsv
			// 
			this.checkBoxCsv.Location = new System.Drawing.Point(160, 72);
			this.checkBoxCsv.Name = "checkBoxCsv";
			this.checkBoxCsv.Size = new System.Drawing.Size(16, 24);
			this.checkBoxCsv.TabIndex = 5;
			this.checkBoxCsv.CheckedChanged += new System.EventHandler(this.CheckBoxCsvCheckedChanged);
			// 
			// buttonName
			// 
			this.buttonName.Location = new System.Drawing.Point(192, 24);
			this.buttonName.Name = "buttonName";
			this.buttonName.Size = new System.Drawing.Size(120, 23);
			this.buttonName.TabIndex = 6;
			this.buttonName.Text = "Edit Name";
			this.buttonName.Click += new System.EventHandler(this.ButtonNameClick);
			// 
			// checkBoxXml
			// 
			this.checkBoxXml.Location = new System.Drawing.Point(8, 72);
			this.checkBoxXml.Name = "checkBoxXml";
			this.checkBoxXml.Size = new System.Drawing.Size(144, 24);
			this.checkBoxXml.TabIndex = 2;
			this.checkBoxXml.Text = "Export XML";
			// 
			// checkBoxFitId
			// 
			this.checkBoxFitId.Location = new System.Drawing.Point(160, 48);
			this.checkBoxFitId.Name = "checkBoxFitId";
			this.checkBoxFitId.Size = new System.Drawing.Size(16, 24);
			this.checkBoxFitId.TabIndex = 4;
			this.checkBoxFitId.CheckedChanged += new System.EventHandler(this.CheckBoxFitIdCheckedChanged);
			// 
			// buttonCsv
			// 
			this.buttonCsv.Location = new System.Drawing.Point(192, 72);
			this.buttonCsv.Name = "buttonCsv";
			this.buttonCsv.Size = new System.Drawing.Size(120, 23);
			this.buttonCsv.TabIndex = 8;
			this.buttonCsv.Text = "Edit CSV";
			this.buttonCsv.Click += new System.EventHandler(this.ButtonCsvClick);
			// 
			// ProfileForm
			// 
			this.AcceptButton = this.buttonSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(354, 272);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProfileForm";
			this.Text = "ProfileForm";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void LocalizeComponent(string lang)
		{
			// Loads the resource set named "Local." plus the language code from this assembly. If
			// no such set exists, GetObject throws MissingManifestResourceException. The three
			// small check boxes have no text and are not localized.
			System.Resources.ResourceManager localResources= new System.Resources.ResourceManager("Local."+lang, Assembly.GetExecutingAssembly());

			this.buttonSave.Text = (string) localResources.GetObject("ProfileForm.buttonSave.Text");
			this.label4.Text = (string) localResources.GetObject("ProfileForm.label4.Text");
			this.buttonCancel.Text = (string) localResources.GetObject("ProfileForm.buttonCancel.Text");
			this.label1.Text = (string) localResources.GetObject("ProfileForm.label1.Text");
			this.label2.Text = (string) localResources.GetObject("ProfileForm.label2.Text");
			this.label3.Text = (string) localResources.GetObject("ProfileForm.label3.Text");
			this.checkBoxArchive.Text = (string) localResources.GetObject("ProfileForm.checkBoxArchive.Text");
			this.checkBoxXml.Text = (string) localResources.GetObject("ProfileForm.checkBoxXml.Text");
			this.groupBox1.Text = (string) localResources.GetObject("ProfileForm.groupBox1.Text");
			this.groupBox2.Text = (string) localResources.GetObject("ProfileForm.groupBox2.Text");
			this.buttonName.Text = (string) localResources.GetObject("ProfileForm.buttonName.Text");
			this.checkBoxMny.Text = (string) localResources.GetObject("ProfileForm.checkBoxMny.Text");
			this.buttonFitId.Text = (string) localResources.GetObject("ProfileForm.buttonFitId.Text");
			this.buttonCsv.Text = (string) localResources.GetObject("ProfileForm.buttonCsv.Text");
		}

		/// <summary>
		/// Commits only the text fields and the three flags; the optional sections were already
		/// changed by the check box handlers.
		/// </summary>
		private void ButtonSaveClick(object sender, System.EventArgs e)
		{
			config.ACCOUNTS[configId].BANKID= textBoxBankId.Text;
			config.ACCOUNTS[configId].BRANCHID= textBoxBranchId.Text;
			config.ACCOUNTS[configId].ACCTID= textBoxAcctId.Text;
			config.ACCOUNTS[configId].ACCTLIB= textBoxAcctLib.Text;

			// Writes "1" or "0", which round-trips with the constructor's rule that anything but
			// "0" means ticked.
			if(checkBoxMny.Checked)
				config.ACCOUNTS[configId].MONEY= "1";
			else
				config.ACCOUNTS[configId].MONEY= "0";

			if(checkBoxArchive.Checked)
				config.ACCOUNTS[configId].ARCHIVE= "1";
			else
				config.ACCOUNTS[configId].ARCHIVE= "0";
			
			if(checkBoxXml.Checked)
				config.ACCOUNTS[configId].XML= "1";
			else
				config.ACCOUNTS[configId].XML= "0";

			this.Close();
		}

		/// <summary>
		/// Ticking with no section creates a one-row default section and enables the Edit button.
		/// Unticking an existing section asks for confirmation. If the user cancels, the box is
		/// re-ticked, which raises this handler again; because the section is still non-null,
		/// neither branch runs on that second pass.
		/// </summary>
		private void CheckBoxMemoCheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxMemo.Checked && config.ACCOUNTS[configId].Name2Memo == null)
			{
				config.ACCOUNTS[configId].Name2Memo= new CONFIGACCOUNTName2MemoROW[1];
				config.ACCOUNTS[configId].Name2Memo[0]= new CONFIGACCOUNTName2MemoROW();
				config.ACCOUNTS[configId].Name2Memo[0].NAME= "TRESOR PUBLIC";
				config.ACCOUNTS[configId].Name2Memo[0].NAMENEW= "TRESOR PUBLIC";
				config.ACCOUNTS[configId].Name2Memo[0].MEMO= "%NAME%";
				config.ACCOUNTS[configId].Name2Memo[0].TRNTYPE= "%TRNTYPE%";
				buttonName.Enabled= true;
			}

			if(!checkBoxMemo.Checked && config.ACCOUNTS[configId].Name2Memo != null)
			{
				if(MessageBox.Show("Delete Name2Memo section", "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)==DialogResult.OK)
				{
					buttonName.Enabled= false;
					config.ACCOUNTS[configId].Name2Memo= null;
				}
				else
				{
					checkBoxMemo.Checked= true;
				}
			}
		}

		/// <summary>
		/// Follows the same create, confirm or re-tick pattern as the Name2Memo handler, with a
		/// single default FIT row.
		/// </summary>
		private void CheckBoxFitIdCheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxFitId.Checked && config.ACCOUNTS[configId].Fit2Chk == null)
			{
				config.ACCOUNTS[configId].Fit2Chk= new CONFIGACCOUNTFit2ChkFIT[1];
				config.ACCOUNTS[configId].Fit2Chk[0]= new CONFIGACCOUNTFit2ChkFIT();
				config.ACCOUNTS[configId].Fit2Chk[0].CHECKNUM= "%TRNTYPE%";
				config.ACCOUNTS[configId].Fit2Chk[0].FITID= "%DEFAULT%";
				config.ACCOUNTS[configId].Fit2Chk[0].TRNTYPE= "%TRNTYPE%";
				buttonFitId.Enabled= true;
			}

			if(!checkBoxFitId.Checked && config.ACCOUNTS[configId].Fit2Chk != null)
			{
				if(MessageBox.Show("Delete Fit2Chk section", "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)==DialogResult.OK)
				{
					buttonFitId.Enabled= false;
					config.ACCOUNTS[configId].Fit2Chk= null;
				}
				else
				{
					checkBoxFitId.Checked= true;
				}
			}
		}

		/// <summary>
		/// Ticking with no COLS section creates a tab-separated layout of three columns. Columns
		/// "1", "2" and "3" map to the posted date, the amount and the name.
		/// </summary>
		private void CheckBoxCsvCheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxCsv.Checked && config.ACCOUNTS[configId].COLS == null)
			{
				config.ACCOUNTS[configId].COLS= new CONFIGACCOUNTCOLS();
				config.ACCOUNTS[configId].COLS.SEP= "%TAB%";
				config.ACCOUNTS[configId].COLS.COL= new CONFIGACCOUNTCOLSCOL[3];

				config.ACCOUNTS[configId].COLS.COL[0]= new CONFIGACCOUNTCOLSCOL();
				config.ACCOUNTS[configId].COLS.COL[0].COLNUM= "1";
				config.ACCOUNTS[configId].COLS.COL[0].COLNAME= "%DTPOSTED%";

				config.ACCOUNTS[configId].COLS.COL[1]= new CONFIGACCOUNTCOLSCOL();
				config.ACCOUNTS[configId].COLS.COL[1].COLNUM= "2";
				config.ACCOUNTS[configId].COLS.COL[1].COLNAME= "%TRNAMT%";

				config.ACCOUNTS[configId].COLS.COL[2]= new CONFIGACCOUNTCOLSCOL();
				config.ACCOUNTS[configId].COLS.COL[2].COLNUM= "3";
				config.ACCOUNTS[configId].COLS.COL[2].COLNAME= "%NAME%";
				
				buttonCsv.Enabled= true;
			}

			// The delete prompt follows the same pattern as the other handlers. The else branch
			// below runs for every change that does not reach the prompt, including the re-tick
			// after a cancelled delete.
			if(!checkBoxCsv.Checked && config.ACCOUNTS[configId].COLS != null)
			{
				if(MessageBox.Show("Delete CSV section", "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)==DialogResult.OK)
				{
					buttonCsv.Enabled= false;
					config.ACCOUNTS[configId].COLS= null;
				}
				else
				{
					checkBoxCsv.Checked= true;
				}				
			}
			else
			{
				// This enables the button whatever the box's state, since the else branch is not
				// tied to Checked.
				buttonCsv.Enabled= true;
			}
		}

		/// <summary>
		/// Opens the CSV editor as a modal dialog and hands it this form. ShowDialog blocks until
		/// that editor closes.
		/// </summary>
		private void ButtonCsvClick(object sender, System.EventArgs e)
		{
			EditCsvForm form= new EditCsvForm(this);
			form.ShowDialog();
		}

		/// <summary>
		/// Opens the FitId editor modally, handing it this form.
		/// </summary>
		private void ButtonFitIdClick(object sender, System.EventArgs e)
		{
			EditFitIdForm form= new EditFitIdForm(this);
			form.ShowDialog();
		}

		/// <summary>
		/// Opens the Name2Memo editor modally, handing it this form.
		/// </summary>
		private void ButtonNameClick(object sender, System.EventArgs e)
		{
			EditNamedForm form= new EditNamedForm(this);
			form.ShowDialog();
		}
	}
}
