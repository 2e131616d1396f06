/*
 * Reads a bank statement file (QIF, OFX, OFC or CSV) or the archive database into the shared
 * OfxProtocole held in Ofx, lists each statement that has a transaction list in comboBoxAcct, and
 * shows the selected statement's transactions in a read-only grid. aiCollection is filled in step
 * with the combo items, so combo index k always maps to the item and statement indices of entry k.
 * The loaded data can then be saved in several formats, written to the archive, opened in Internet
 * Explorer or handed to an import program. Main chooses between window mode and the command-line
 * batch modes, and settings are written back when the form closes unless they were cleared.
 */
using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Data;

using ZalveVex;
using ZalveVex.Ofx;
using ZalveVex.OfxConfig;
using Setup.Tools;

namespace MnyBank
{
	/// <summary>
	/// Petit programme de conversion de fichier Ofx & autres
	/// vers le format exigé par Microsoft Money.
	/// </summary>
	/// <remarks>
	/// Codage en C#<br>
	/// </remarks>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		public  System.Windows.Forms.ComboBox comboBoxAcct;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Data.DataView dataView1;
		private System.Windows.Forms.MenuItem menuOpenDb;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.MenuItem menuSaveAs;
		private System.Windows.Forms.MenuItem menuSaveDb;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuItemClear;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuTools;
		private System.Windows.Forms.MenuItem menuItemFrench;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.MenuItem menuItemLanguage;
		private System.Data.DataSet dataSet1;
		private System.Windows.Forms.MenuItem menuOpen;
		private System.Windows.Forms.MenuItem menuItemEnglish;
		private System.Windows.Forms.Button buttonMoney;
		private System.Windows.Forms.MenuItem menuSettings;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.Button buttonIE;
		private System.Windows.Forms.MenuItem menuItemHelpHelp;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Path of the config file taken from the settings; it is loaded only at construction and
		/// only if the file exists, so configField can stay null.
		/// </summary>
		private String config;
		/// <summary>
		/// Parallel to comboBoxAcct.Items: entry k holds the (I,J) indices in Ofx for combo item k.
		/// It is rebuilt by each loadProfileInfos call and is null before the first load.
		/// </summary>
		private AcctIndexCollection aiCollection;
		/// <summary>
		/// Set by MenuItemClearClick so that MainFormClosing skips saving; otherwise closing would
		/// write back the settings that were just cleared.
		/// </summary>
		private bool clearReg;

		// Ofxprotocol de travail
		public OfxProtocole   Ofx;
		/// <summary>
		/// Null when the config file was missing at startup; loadProfileInfos and trtOpenFile test
		/// it before use.
		/// </summary>
		public CONFIG         configField;
		public Settings       pgmSettings;

		/// <summary>
		/// InitializeComponent must run before GetSetting and LocalizeComponent, because both
		/// change controls it creates. Save items stay disabled until a load. A command-line file
		/// is opened last, after configField is loaded, so the reader receives the config.
		/// </summary>
		public MainForm(CmdArgs cmdParms, Settings settings)
		{
			pgmSettings = settings;
			InitializeComponent();

			clearReg = false;

			GetSetting();
			this.Text = pgmSettings.ProductVersion;
			LocalizeComponent(pgmSettings.Language);

			// Open DB is offered only when the archive file already exists.
			if ( File.Exists(pgmSettings.Archive) ) {
				menuOpenDb.Enabled = true;
			}
			else {
				menuOpenDb.Enabled = false;
			}

			menuSave.Enabled   = false;
			menuSaveAs.Enabled = false;
			menuSaveDb.Enabled = false;
			this.buttonIE.Enabled = false;

			this.config = pgmSettings.Config;
			if ( File.Exists(this.config) ) {
				configField = ZalveVex.OfxConfig.Tools.LoadConfig(this.config);
			}

			comboBoxAcct.Enabled = false;
			statusBar1.Text      = "";

			buttonMoney.Enabled     = false;
			this.buttonEdit.Enabled = false;

			// With no import program path the Money button is hidden; even when visible it stays
			// disabled until data is loaded.
			if ( pgmSettings.MnyExePath.Equals("") ) {
				this.buttonMoney.Visible = false;
			}
			else {
				this.buttonMoney.Visible = true;
			}

			// Help is enabled only when a help file for the current language exists, so the Help
			// menu item and its F1 shortcut stay off otherwise.
			if ( File.Exists(pgmSettings.ExePathDir + "MnyBankHelp." + pgmSettings.Language + ".chm") ) {
				this.menuItemHelpHelp.Enabled = true;
			}
			else {
				this.menuItemHelpHelp.Enabled = false;
			}

			// Only the first file is opened, because Main reaches window mode only with fewer than
			// two files and no switches.
			if ( (cmdParms.Files.Length > 0) && File.Exists(cmdParms.Files[0]) ) {
				trtOpenFile( cmdParms.Files[0] );
			}
		}

		/// <summary>
		/// Chooses the run mode from the arguments. No arguments starts the window, and one file
		/// with no switches starts the window with that file. Two files run a batch conversion, and
		/// one file with Q runs the single-file batch. H or HELP shows help, and S or SETUP runs
		/// setup. Switches that match none of these make Main return without doing anything.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Settings  settings  = new Settings();
			CmdArgs   cmdParms  = new CmdArgs(args);

			// clear settings
			if ( cmdParms.Parms.Count>0 ) {
				// The clear switch is tested before any other and exits without opening a window.
				if ( cmdParms.Parms["C"] != null || cmdParms.Parms["CLEAR"] != null ) {
					settings.Clear();
					return;
				}
			}

			// no rep file
			if ( settings.IsDefault ) {
				// On first use the options dialog is shown unless SVC is given; the settings are
				// saved in both cases, so a service run still stores the defaults.
				Options options = new Options(settings);
				if ( cmdParms.Parms["SVC"] == null ) options.ShowDialog();
				settings.SaveSettings();
			}

			// start window mode
			if ( (cmdParms.Parms.Count == 0)  && (cmdParms.Files.Length < 2) ) {
				Application.Run(new MainForm(cmdParms,settings));
				return;
			}

			if ( cmdParms.Files.Length>1 ) {
				string type;

				// get file type of target file
				if ( cmdParms.Parms["T"] != null ) {
					// The target type is upper-cased, and MNY is used when T is absent.
					type = cmdParms.Parms["T"].PValue.ToUpper();
				}
				else {
					type = "MNY";
				}
				if ( File.Exists(cmdParms.Files[0]) ) {
					// SVC only changes the boolean passed to the batch conversion; source and
					// target are the first two files.
					if ( cmdParms.Parms["SVC"] != null ) {
						Batch.TrtBatch(settings,cmdParms.Files[0],cmdParms.Files[1],true,type);
					}
					else {
						Batch.TrtBatch(settings,cmdParms.Files[0],cmdParms.Files[1],false,type);
					}
				}
				else {
					MessageBox.Show("Fichier "+cmdParms.Files[0]+" inexistant","Erreur",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				return;
			}

			if ( (cmdParms.Files.Length==1) && (cmdParms.Parms["Q"] != null) ) {
				Batch.TrtBatch( settings, cmdParms.Files[0] );
				return;
			}
			if ( (cmdParms.Parms["H"] != null) || (cmdParms.Parms["HELP"] != null) ) {
				Batch.Help();
				return;
			}
			if ( (cmdParms.Parms["S"] != null) || (cmdParms.Parms["SETUP"] != null) ) {
				Batch.Setup(settings);
				return;
			}
		}

		#region form
		/// <summary>
		/// генерация кода
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.menuItemHelpHelp = new System.Windows.Forms.MenuItem();
			this.buttonIE = new System.Windows.Forms.Button();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuSettings = new System.Windows.Forms.MenuItem();
			this.buttonMoney = new System.Windows.Forms.Button();
			this.menuItemEnglish = new System.Windows.Forms.MenuItem();
			this.menuOpen = new System.Windows.Forms.MenuItem();
			this.dataSet1 = new System.Data.DataSet();
			this.menuItemLanguage = new System.Windows.Forms.MenuItem();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.menuItemFrench = new System.Windows.Forms.MenuItem();
			this.menuTools = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuItemClear = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuSaveDb = new System.Windows.Forms.MenuItem();
			this.menuSaveAs = new System.Windows.Forms.MenuItem();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.menuOpenDb = new System.Windows.Forms.MenuItem();
			this.dataView1 = new System.Data.DataView();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.comboBoxAcct = new System.Windows.Forms.ComboBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataView1)).BeginInit();
			this.SuspendLayout();
			// 
			// menuItemHelpHelp
			// 
			this.menuItemHelpHelp.Index = 0;
			this.menuItemHelpHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuItemHelpHelp.Text = "&Help";
			this.menuItemHelpHelp.Click += new System.EventHandler(this.MenuItemHelpHelpClick);
			// 
			// buttonIE
			// 
			this.buttonIE.Location = new System.Drawing.Point(272, 24);
			this.buttonIE.Name = "buttonIE";
			this.buttonIE.TabIndex = 2;
			this.buttonIE.Text = "IExplorer";
			this.buttonIE.Click += new System.EventHandler(this.ButtonIEClick);
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuOpen,
																					 this.menuOpenDb,
																					 this.menuSave,
																					 this.menuSaveAs,
																					 this.menuSaveDb,
																					 this.menuExit});
			this.menuFile.Text = "&File";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonEdit);
			this.panel1.Controls.Add(this.buttonMoney);
			this.panel1.Controls.Add(this.buttonIE);
			this.panel1.Controls.Add(this.comboBoxAcct);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(544, 48);
			this.panel1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Account";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile,
																					  this.menuEdit,
																					  this.menuTools,
																					  this.menuItemHelp});
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemHelpHelp});
			this.menuItemHelp.Text = "&Help";
			// 
			// menuSettings
			// 
			this.menuSettings.Index = 0;
			this.menuSettings.Text = "&Settings";
			this.menuSettings.Click += new System.EventHandler(this.MenuSettingsClick);
			// 
			// buttonMoney
			// 
			this.buttonMoney.Location = new System.Drawing.Point(368, 24);
			this.buttonMoney.Name = "buttonMoney";
			this.buttonMoney.TabIndex = 3;
			this.buttonMoney.Text = "->Money";
			this.buttonMoney.Click += new System.EventHandler(this.ButtonMoneyClick);
			// 
			// menuItemEnglish
			// 
			this.menuItemEnglish.Index = 0;
			this.menuItemEnglish.Text = "English";
			this.menuItemEnglish.Click += new System.EventHandler(this.MenuItemEnglishClick);
			// 
			// menuOpen
			// 
			this.menuOpen.Index = 0;
			this.menuOpen.Text = "&Open";
			this.menuOpen.Click += new System.EventHandler(this.MenuOpenClick);
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Locale = new System.Globalization.CultureInfo("fr-FR");
			// 
			// menuItemLanguage
			// 
			this.menuItemLanguage.Index = 2;
			this.menuItemLanguage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.menuItemEnglish,
																							 this.menuItemFrench});
			this.menuItemLanguage.Text = "&Language";
			// 
			// buttonEdit
			// 
			this.buttonEdit.Location = new System.Drawing.Point(464, 24);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.TabIndex = 4;
			this.buttonEdit.Text = "Edit";
			this.buttonEdit.Click += new System.EventHandler(this.ButtonEditClick);
			// 
			// menuItemFrench
			// 
			this.menuItemFrench.Index = 1;
			this.menuItemFrench.Text = "Français";
			this.menuItemFrench.Click += new System.EventHandler(this.MenuItemFrenchClick);
			// 
			// menuTools
			// 
			this.menuTools.Index = 2;
			this.menuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuSettings,
																					  this.menuItemClear,
																					  this.menuItemLanguage});
			this.menuTools.Text = "&Tools";
			// 
			// menuExit
			// 
			this.menuExit.Index = 5;
			this.menuExit.Text = "E&xit";
			this.menuExit.Click += new System.EventHandler(this.MenuExitClick);
			// 
			// menuItemClear
			// 
			this.menuItemClear.Index = 1;
			this.menuItemClear.Text = "&Clear";
			this.menuItemClear.Click += new System.EventHandler(this.MenuItemClearClick);
			// 
			// menuEdit
			// 
			this.menuEdit.Index = 1;
			this.menuEdit.Text = "&Edit";
			// 
			// menuSaveDb
			// 
			this.menuSaveDb.Index = 4;
			this.menuSaveDb.Text = "Save to DB";
			this.menuSaveDb.Click += new System.EventHandler(this.MenuSaveDbClick);
			// 
			// menuSaveAs
			// 
			this.menuSaveAs.Index = 3;
			this.menuSaveAs.Text = "Save &As";
			this.menuSaveAs.Click += new System.EventHandler(this.MenuSaveAsClick);
			// 
			// dataGrid1
			// 
			this.dataGrid1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.DataSource = this.dataView1;
			this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(0, 48);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(544, 196);
			this.dataGrid1.TabIndex = 2;
			// 
			// menuOpenDb
			// 
			this.menuOpenDb.Index = 1;
			this.menuOpenDb.Text = "Open &DB";
			this.menuOpenDb.Click += new System.EventHandler(this.MenuOpenDbClick);
			// 
			// menuSave
			// 
			this.menuSave.Index = 2;
			this.menuSave.Text = "&Save";
			this.menuSave.Click += new System.EventHandler(this.MenuSaveClick);
			// 
			// comboBoxAcct
			// 
			this.comboBoxAcct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAcct.Location = new System.Drawing.Point(56, 24);
			this.comboBoxAcct.Name = "comboBoxAcct";
			this.comboBoxAcct.Size = new System.Drawing.Size(208, 21);
			this.comboBoxAcct.TabIndex = 1;
			this.comboBoxAcct.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAcctSelectedIndexChanged);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 244);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(544, 22);
			this.statusBar1.TabIndex = 0;
			this.statusBar1.Text = "statusBar1";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 266);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.statusBar1);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Text = "MnyBank";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFormClosing);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataView1)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Loads the resource set "Local."+lang from this assembly, so "fr" reads Local.fr, and
		/// replaces the designer texts. buttonMoney, buttonEdit and the two language items keep
		/// their designer text.
		/// </summary>
		private void LocalizeComponent(string lang)
		{
			ResourceManager   resources = new ResourceManager("Local."+lang,Assembly.GetExecutingAssembly());

			this.buttonIE.Text         =  (string)resources.GetObject("MainForm.buttonIE.Text");
			this.label1.Text           =  (string)resources.GetObject("MainForm.label1.Text");
			this.menuEdit.Text         =  (string)resources.GetObject("MainForm.menuEdit.Text");
			this.menuExit.Text         =  (string)resources.GetObject("MainForm.menuExit.Text");
			this.menuFile.Text         =  (string)resources.GetObject("MainForm.menuFile.Text");
			this.menuItemClear.Text    =  (string)resources.GetObject("MainForm.menuItemClear.Text");
			this.menuItemHelp.Text     =  (string)resources.GetObject("MainForm.menuItemHelp.Text");
			this.menuItemHelpHelp.Text =  (string)resources.GetObject("MainForm.menuItemHelpHelp.Text");
			this.menuItemLanguage.Text =  (string)resources.GetObject("MainForm.menuItemLanguage.Text");
			this.menuOpen.Text         =  (string)resources.GetObject("MainForm.menuOpen.Text");
			this.menuOpenDb.Text       =  (string)resources.GetObject("MainForm.menuOpenDb.Text");
			this.menuSave.Text         =  (string)resources.GetObject("MainForm.menuSave.Text");
			this.menuSaveAs.Text       =  (string)resources.GetObject("MainForm.menuSaveAs.Text");
			this.menuSaveDb.Text       =  (string)resources.GetObject("MainForm.menuSaveDb.Text");
			this.menuSettings.Text     =  (string)resources.GetObject("MainForm.menuSettings.Text");
			this.menuTools.Text        =  (string)resources.GetObject("MainForm.menuTools.Text");
		}

		#endregion

		private void MenuExitClick(object sender, System.EventArgs e)
		{
			// закрыть всё
			Application.Exit();
		}

		private void MenuSettingsClick(object sender, System.EventArgs e)
		{
			Options options = new Options(pgmSettings);
			options.ShowDialog();
		}

		/// <summary>
		/// Replaces the current data with the archive contents. Unlike trtOpenFile, it neither
		/// attaches the config nor normalizes, and it leaves Save to DB disabled.
		/// </summary>
		private void MenuOpenDbClick(object sender, System.EventArgs e)
		{
			// open archive database
			this.Ofx = ZalveVex.Ofx.Tools.ReadMdbFile(this.pgmSettings.Archive);
			this.loadProfileInfos();
		}
		/// <summary>
		/// Walks every item i and every statement j, skipping statements without a transaction
		/// list. Because of these gaps, combo index and (i,j) differ; for example, if item 0 has
		/// two statements and the second has no list while item 1 has one, combo 0 maps to (0,0)
		/// and combo 1 to (1,0).
		/// </summary>
		private void loadProfileInfos()
		{
			this.comboBoxAcct.Items.Clear();
			this.aiCollection = new AcctIndexCollection();

			for ( int i=0;i<Ofx.Items.Length;i++ ) {
				for ( int j=0;j<Ofx.GetStmtrsLength(i);j++ ) {

					BankTransactionList trs = Ofx.GetBankTransactionList(i,j);
					if ( trs != null ) {
						string bankid   = Ofx.GetBankId(i,j);
						string branchid = Ofx.GetBranchId(i,j);
						string acctid   = Ofx.GetAcctId(i,j);

						// find config index
						int index = ( this.configField != null ) ? this.configField.GetIndex(bankid,branchid,acctid) : -1;
						// An index below the last entry of ACCOUNTS shows the configured account
						// label. Any other index, or no match or config (-1), shows the raw bank,
						// branch and account ids joined by spaces.
						if ( index>=0 && index<(this.configField.ACCOUNTS.Length-1) ) {
							this.comboBoxAcct.Items.Add(this.configField.ACCOUNTS[index].ACCTLIB);
						}
						else {
							this.comboBoxAcct.Items.Add(bankid+" "+branchid+" "+acctid);
						}
                        
						AcctIndex acctIndex = new AcctIndex(i,j);
						this.aiCollection.Add(acctIndex);
					}
				}
			}
			// list first transaction
			if ( this.aiCollection.Count>0 ) {
				// After Items.Clear the index is -1, so setting 0 raises SelectedIndexChanged,
				// which already runs listAccount before the explicit call below.
				this.comboBoxAcct.SelectedIndex = 0;
				this.comboBoxAcct.Enabled = true;
				this.listAccount();
				menuSave.Enabled   = true;
				menuSaveAs.Enabled = true;
				// Disabled here so that the archive just read is not written back to itself.
				// trtOpenFile re-enables it after calling this method when the archive exists.
				this.menuSaveDb.Enabled = false;
				this.buttonIE.Enabled = true;
				this.buttonEdit.Enabled = true;
				if ( this.buttonMoney.Visible==true ) this.buttonMoney.Enabled = true;
			}
		}

		/// <summary>
		/// Needs a valid combo selection and an aiCollection built from the same Ofx. It fills a
		/// table in dataSet1 from the selected statement, copies seven columns into a new typed
		/// table, binds the grid and shows the raw ids in the status bar.
		/// </summary>
		private void listAccount()
		{
			AcctIndex acct = aiCollection[comboBoxAcct.SelectedIndex];
			BankTransactionList trs = Ofx.GetBankTransactionList(acct.I,acct.J);
			DataTable table = trs.TableSTMTTRNFill(this.dataSet1);

			DataTable tableTrn = new DataTable("STMTRTN");
			tableTrn.Columns.Add("TRNTYPE",typeof(TransactionEnum));
			tableTrn.Columns.Add("DTPOSTED",typeof(DateTime));
			tableTrn.Columns.Add("CHECKNUM",typeof(string));
			tableTrn.Columns.Add("TRNAMT",typeof(double));
			tableTrn.Columns.Add("NAME",typeof(string));
			tableTrn.Columns.Add("MEMO",typeof(string));
			tableTrn.Columns.Add("FITID",typeof(string));
			tableTrn.Rows.Clear();
            
			for ( int i=0;i<table.Rows.Count;i++ ) {
				DataRow row = tableTrn.NewRow();
				DataRow rowSource = table.Rows[i];
				row["TRNTYPE"]  = rowSource["TRNTYPE"];
				row["DTPOSTED"] = rowSource["DTPOSTED"];
				row["CHECKNUM"] = rowSource["CHECKNUM"];
				row["TRNAMT"]   = rowSource["TRNAMT"];
				row["NAME"]     = rowSource["NAME"];
				row["MEMO"]     = rowSource["MEMO"];
				row["FITID"]    = rowSource["FITID"];
				tableTrn.Rows.Add(row);
			}
			// The grid is then bound to the table itself, replacing the designer binding to
			// dataView1.
			this.dataView1.Table = tableTrn;
			this.dataGrid1.DataSource = this.dataView1.Table;
			this.statusBar1.Text = "Account : "+Ofx.GetBankId(acct.I,acct.J)+" "+Ofx.GetBranchId(acct.I,acct.J)+" "+Ofx.GetAcctId(acct.I,acct.J);

		}

		private void ComboBoxAcctSelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.listAccount();
		}

		private void MenuOpenClick(object sender, System.EventArgs e)
		{
			this.openFileDialog1.Filter = "ofc files (*.ofc)|*.ofc|ofx files (*.ofx)|*.ofx|qif files (*.qif)|*.qif|Excel files (*.csv)|*.csv";
			if ( !pgmSettings.OpenDir.Equals("") ) this.openFileDialog1.InitialDirectory = pgmSettings.OpenDir;
			if ( this.openFileDialog1.ShowDialog()==DialogResult.OK )
				this.trtOpenFile( this.openFileDialog1.FileName );
		}
		/// <summary>
		/// Remembers the directory in OpenDir, so the next open dialog starts there and the value
		/// is saved on close. Both OFX versions go through the V1 reader. ERROR returns before
		/// anything changes, leaving the previous data and controls as they were.
		/// </summary>
		private void trtOpenFile( string filename )
		{
			pgmSettings.OpenDir = System.IO.Path.GetDirectoryName(filename);
				
			ZalveVex.Ofx.Tools.FileTypeEnum ft = ZalveVex.Ofx.Tools.GetFileType(filename);
			switch (ft) {
				case ZalveVex.Ofx.Tools.FileTypeEnum.QIF:
					this.Ofx = ZalveVex.Ofx.Tools.ReadQifFile(filename,this.configField); 
					break;
				case ZalveVex.Ofx.Tools.FileTypeEnum.OFXV1:
				case ZalveVex.Ofx.Tools.FileTypeEnum.OFXV2:
					this.Ofx = ZalveVex.Ofx.Tools.ReadOfxV1File(filename,this.configField);
					break;
				case ZalveVex.Ofx.Tools.FileTypeEnum.OFCVX:
					this.Ofx = ZalveVex.Ofx.Tools.ReadOfcFile(filename,this.configField);
					break;
				case ZalveVex.Ofx.Tools.FileTypeEnum.OTHER:
					this.Ofx = ZalveVex.Ofx.Tools.ReadCsvFile(filename,this.configField);
					break;
				case ZalveVex.Ofx.Tools.FileTypeEnum.ERROR:
					return;
			}
			// The config is attached and dates normalized only when a config was loaded; otherwise
			// the data is shown as read.
			if ( this.configField != null ) {
				this.Ofx.Config = configField;

				// normalize dates
				this.Ofx.Normalize();
			}

			this.loadProfileInfos();
			this.menuSave.Enabled   = true;
			this.menuSaveAs.Enabled = true;

			this.buttonIE.Enabled = true;
			// Edit needs at least one listed account, but IExplorer and Money are enabled even
			// when the file had none.
			this.buttonEdit.Enabled = ( this.aiCollection.Count>0 );
			if ( !pgmSettings.MnyExePath.Equals("") ) this.buttonMoney.Enabled = true;

			if ( (System.IO.File.Exists(pgmSettings.Archive)) ) {
				this.menuSaveDb.Enabled = true;
			}
		}

		/// <summary>
		/// Always writes the Money 2005 serialization, whichever of the two filters is chosen; only
		/// the extension differs.
		/// </summary>
		private void MenuSaveClick(object sender, System.EventArgs e)
		{
			if ( !pgmSettings.SaveDir.Equals("") ) this.saveFileDialog1.InitialDirectory = pgmSettings.SaveDir;
			this.saveFileDialog1.Filter = "Ofx files (*.ofx)|*.ofx|Ofx xml files (*.xml)|*.xml";
			if ( this.saveFileDialog1.ShowDialog()==DialogResult.OK ) {
				pgmSettings.SaveDir = System.IO.Path.GetDirectoryName(saveFileDialog1.FileName);
				TextWriter textWr = new StreamWriter(this.saveFileDialog1.FileName);
				Ofx.Serialize2M2005(textWr);
				textWr.Close();
			}
		}

		/// <summary>
		/// FilterIndex is 1-based and follows the order of the filter string: 1 is Money 2005 OFX,
		/// 2 is OFX v1, 3 is OFC and 4 is the Excel XML. The file is created before the switch, so
		/// each choice writes into the same writer.
		/// </summary>
		private void MenuSaveAsClick(object sender, System.EventArgs e)
		{
			if ( !pgmSettings.SaveDir.Equals("") ) this.saveFileDialog1.InitialDirectory = pgmSettings.SaveDir;
			this.saveFileDialog1.Filter = "Ofx Money 2005 (*.ofx)|*.ofx|Ofx Money 2004 (*.ofx)|*.ofx|Ofc (*.ofc)|*.ofc|Excel (*.xml)|*.xml";
			if ( this.saveFileDialog1.ShowDialog()==DialogResult.OK ) {
				pgmSettings.SaveDir = System.IO.Path.GetDirectoryName(saveFileDialog1.FileName);
				TextWriter textWr = new StreamWriter(this.saveFileDialog1.FileName);
				switch ( this.saveFileDialog1.FilterIndex ) {
					case 1 :    // new version of ofx
						Ofx.Serialize2M2005(textWr); // write to XML
						break;

					case 2 :    // old ofx version
						OfxSerializer serializer = new OfxSerializer();
						serializer.Ofx = Ofx;
						serializer.WriteOfxV1(textWr);
						break;

					case 3 :    // old ofc file
						OfcSerializer serializerOfc = new OfcSerializer();
						serializerOfc.Ofx = Ofx;
						serializerOfc.WriteOfc(textWr);
						break;

					case 4 :	// excel file
						ExcelSerializer serializerXls = new ExcelSerializer(Ofx);
						serializerXls.WriteExcel(textWr);
						break;
				
				}
				textWr.Close();
			}
		}

		/// <summary>
		/// The connection to the archive is opened first, and the current data is then written to
		/// that same path.
		/// </summary>
		private void MenuSaveDbClick(object sender, System.EventArgs e)
		{
			this.Ofx.DbConnection( this.pgmSettings.Archive );
			this.Ofx.WriteArchive( this.pgmSettings.Archive );
		}

		#region IExplorer
		/// <summary>
		/// Writes the data as Money 2005 XML to a new temporary file and opens it in Internet
		/// Explorer. The ofx.xsl and ofc.css resources are copied into the temporary folder only
		/// when absent, so they sit beside the XML.
		/// </summary>
		private void ButtonIEClick(object sender, System.EventArgs e)
		{
			// find avaible temporary filename
			string fn = this.FileTempPath("xml");

			// recover directory path
			FileInfo fi = new FileInfo(fn);
			string txn = fi.Directory.ToString();
			// Adds the separator so the resource file names can be appended directly.
			if ( !txn.EndsWith("\\") ) txn += "\\";

			// register files about serializer
			if ( !File.Exists(txn+"ofx.xsl") ) {
				// register
				Setup.Tools.Setup.Res2File("Custom","ofxxsl",txn+"ofx.xsl");
			}
			if ( !File.Exists(txn+"ofc.css") ) {
				// register
				Setup.Tools.Setup.Res2File("Custom","ofccss",txn+"ofc.css");
			}
			
			// write output stream
			TextWriter tw = new StreamWriter(fn);

			// Write data in XML format
			this.Ofx.Serialize2M2005(tw);
			tw.Close();

			// start explorer
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.FileName  = "iexplore.exe";
			// Quoting keeps a path containing spaces as a single argument.
			process.StartInfo.Arguments = "\"" + fn + "\"";
			process.Start();            
		}
		#endregion

		/// <summary>
		/// Takes TEMP, or TMP when TEMP is empty, and builds "A" plus hour, minute, second and
		/// millisecond without padding. For example, 9:05:07.042 gives "A95742". A "0" is appended
		/// until no file with that extension exists, giving "A957420.xml" on one collision. The
		/// file is not created here.
		/// </summary>
		private string FileTempPath( string ext )
		{
			// find avaible temporary filename
			string path = "";
			path = System.Environment.GetEnvironmentVariable("TEMP");
			if ( path.Equals("") ) path = System.Environment.GetEnvironmentVariable("TMP");

			path = path + Path.DirectorySeparatorChar + "A" + System.DateTime.Now.Hour + System.DateTime.Now.Minute +System.DateTime.Now.Second + System.DateTime.Now.Millisecond ;
			while ( System.IO.File.Exists(path+"."+ext) ) path += "0";
			path = path + "." + ext;

			return path;
		}

		/// <summary>
		/// Restores position, size and window state; WindowsState must be a FormWindowState name
		/// such as "Maximized", or Enum.Parse throws. It returns true in every case.
		/// </summary>
		private bool GetSetting()
		{
			//récupération des parametres de l'application
			this.DesktopLocation	= new Point(pgmSettings.MainFormX,pgmSettings.MainFormY);
			this.Width			    = pgmSettings.MainFormWidth;
			this.Height				= pgmSettings.MainFormHeight;
			this.WindowState		= (FormWindowState) Enum.Parse(this.WindowState.GetType(),pgmSettings.WindowsState);

			return true;
		}

		private void SaveSetting()
		{
			// sauvegarde des paramètres
			pgmSettings.SaveSettings(this);
		}

		/// <summary>
		/// Saving is skipped after a clear; otherwise the form's current layout is stored through
		/// SaveSettings.
		/// </summary>
		private void MainFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// if clear settings file, no save settings
			if ( this.clearReg ) return;

			// close and save settings
			this.SaveSetting();
		}

		/// <summary>
		/// Version "14.0" gets a Money 2005 XML file and versions "8.0" to "12.0" get an OFX v1
		/// file, each launched with the configured import program and the quoted temporary path.
		/// Any other version string does nothing.
		/// </summary>
		private void ButtonMoneyClick(object sender, System.EventArgs e)
		{
			String fn            = "";
			System.IO.TextWriter twOfx = null;
			System.Diagnostics.Process process = null;

			switch ( pgmSettings.MnyVersion ) {
				case "14.0" :
                    // find avaible temporary filename
					fn = this.FileTempPath("xml");

					// write file
					twOfx = new StreamWriter(fn);
					this.Ofx.Serialize2M2005(twOfx);
					twOfx.Close();

					// launch MnyImport.exe
					process = new System.Diagnostics.Process();
					process.StartInfo.FileName  = pgmSettings.MnyImport;
					process.StartInfo.Arguments = "\"" + fn + "\"";
					process.Start();
					break;
				case "12.0" :
				case "11.0" :
				case "10.0" :
				case "9.0" :
				case "8.0" :
					// find avaible temporary filename
					fn = this.FileTempPath("ofx");

					// write file
					twOfx = new StreamWriter(fn);
					OfxSerializer serializer = new OfxSerializer();
					serializer.Ofx = Ofx;
					serializer.WriteOfxV1(twOfx);
                
					// launch MnyImport.exe
					process = new System.Diagnostics.Process();
					process.StartInfo.FileName  = pgmSettings.MnyImport;
					process.StartInfo.Arguments = "\"" + fn + "\"";
					process.Start();
					break;
			}
		}

		/// <summary>
		/// Opens a modal editor on the selected statement's transaction list and then refreshes the
		/// grid from that same list, so edits show once the dialog closes.
		/// </summary>
		private void ButtonEditClick(object sender, System.EventArgs e)
		{
			AcctIndex acct = aiCollection[comboBoxAcct.SelectedIndex];
			BankTransactionList trs = Ofx.GetBankTransactionList(acct.I,acct.J);
			EditTranListForm editList = new EditTranListForm(trs,this);
			editList.ShowDialog();

			// show updates
			this.listAccount();
		}

		/// <summary>
		/// Clears the stored settings and closes the main form, which ends Application.Run.
		/// clearReg stops MainFormClosing from saving them again.
		/// </summary>
		private void MenuItemClearClick(object sender, System.EventArgs e)
		{
			pgmSettings.Clear();
			this.clearReg = true;
			this.Close();
		}

		private void MenuItemHelpHelpClick(object sender, System.EventArgs e)
		{
			// The help path is built from the executable's folder and the current language, for
			// example MnyBankHelp.fr.chm.
			Help.ShowHelp(this,Path.GetDirectoryName(Application.ExecutablePath)+"\\MnyBankHelp."+pgmSettings.Language+".chm");
		}

		/// <summary>
		/// "uk" selects the Local.uk resources. The Help menu's enabled state is not recomputed for
		/// the new language.
		/// </summary>
		private void MenuItemEnglishClick(object sender, System.EventArgs e)
		{
			pgmSettings.Language = "uk";
			LocalizeComponent(pgmSettings.Language);
		}

		/// <summary>
		/// "fr" selects the Local.fr resources, and the change is applied immediately to the
		/// localized texts.
		/// </summary>
		private void MenuItemFrenchClick(object sender, System.EventArgs e)
		{
			pgmSettings.Language = "fr";
			LocalizeComponent(pgmSettings.Language);
		}
	}
}
