/*
 * Lets the user assign CSV column numbers 1 to 20 to twelve transaction fields, and set a
 * separator, for one account's COLS settings. Each combo change runs majListCols. It rebuilds
 * Cols.COL from the combos that have a number chosen, then calls listCols to refill every combo
 * from that array. listCols offers a taken number only in the combo that owns it, so the UI cannot
 * give one column to two fields. isLoading must be raised around listCols, because filling and
 * selecting combos fires the handlers that would re-enter majListCols.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using ZalveVex.OfxConfig;

namespace MnyBank
{
	public class EditCsvForm : System.Windows.Forms.Form
	{
		public EditCsvForm(ProfileForm profileForm) {
			InitializeComponent();
			language = profileForm.language;
			LocalizeComponent( language );
			this.Text = profileForm.Text;
			// Cols is read from the account at configId. majListCols replaces its COL array
			// directly, so mapping changes land in this object as they are made, while the
			// separator waits for Save.
			Cols = profileForm.config.ACCOUNTS[profileForm.configId].COLS;
			textBoxSep.Text = Cols.SEP;
			// While the flag is up, the change events raised by listCols selecting the saved
			// numbers return early instead of rebuilding Cols.COL from half-filled combos.
			isLoading = true;
			listCols();
			isLoading = false;
		}

		private void listCols() {
			comboBoxDtPosted.Items.Clear();
			comboBoxTrnAmt.Items.Clear();
			comboBoxName.Items.Clear();
			comboBoxSic.Items.Clear();
			comboBoxPayeeId.Items.Clear();
			comboBoxCheckNum.Items.Clear();
			comboBoxMemo.Items.Clear();
			comboBoxRefNum.Items.Clear();
			comboBoxFitId.Items.Clear();
			comboBoxCredit.Items.Clear();
			comboBoxDebit.Items.Clear();
			comboBoxDtUser.Items.Clear();
			// DTPOSTED TRNAMT NAME SIC PAYEEID CHECKNUM MEMO REFNUM FITID DEBIT CREDIT DTUSER
			for ( int cc = 0; cc < 21; cc++) {
				string item = "";
				if ( cc == 0 ) {
					item = " ";
				} else {
					item = cc.ToString();
				}
				// If two COL entries share a number, getIndex returns only the first, so only that
				// field shows it, and the next majListCols drops the other mapping.
				int ii = getIndex( cc );
				if ( ii < 0 ) {
					comboBoxDtPosted.Items.Add( item );
					comboBoxTrnAmt.Items.Add( item );
					comboBoxName.Items.Add( item );
					comboBoxSic.Items.Add( item );
					comboBoxPayeeId.Items.Add( item );
					comboBoxCheckNum.Items.Add( item );
					comboBoxMemo.Items.Add( item );
					comboBoxRefNum.Items.Add( item );
					comboBoxFitId.Items.Add( item );
					comboBoxCredit.Items.Add( item );
					comboBoxDebit.Items.Add( item );
					comboBoxDtUser.Items.Add( item );
				} else {
					// A COLNAME matching none of these twelve tags makes its number vanish from
					// every combo.
					if ( Cols.COL[ii].COLNAME.Equals( "%DTPOSTED%" ) ) { comboBoxDtPosted.Items.Add( item ); comboBoxDtPosted.SelectedIndex = comboBoxDtPosted.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%TRNAMT%" ) ) { comboBoxTrnAmt.Items.Add( item ); comboBoxTrnAmt.SelectedIndex = comboBoxTrnAmt.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%NAME%" ) ) { comboBoxName.Items.Add( item ); comboBoxName.SelectedIndex = comboBoxName.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%SIC%" ) ) { comboBoxSic.Items.Add( item ); comboBoxSic.SelectedIndex = comboBoxSic.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%PAYEEID%" ) ) { comboBoxPayeeId.Items.Add( item ); comboBoxPayeeId.SelectedIndex = comboBoxPayeeId.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%CHECKNUM%" ) ) { comboBoxCheckNum.Items.Add( item ); comboBoxCheckNum.SelectedIndex = comboBoxCheckNum.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%MEMO%" ) ) { comboBoxMemo.Items.Add( item ); comboBoxMemo.SelectedIndex = comboBoxMemo.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%REFNUM%" ) ) { comboBoxRefNum.Items.Add( item ); comboBoxRefNum.SelectedIndex = comboBoxRefNum.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%FITID%" ) ) { comboBoxFitId.Items.Add( item ); comboBoxFitId.SelectedIndex = comboBoxFitId.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%DEBIT%" ) ) { comboBoxDebit.Items.Add( item ); comboBoxDebit.SelectedIndex = comboBoxDebit.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%CREDIT%" ) ) { comboBoxCredit.Items.Add( item ); comboBoxCredit.SelectedIndex = comboBoxCredit.Items.Count - 1; }
					if ( Cols.COL[ii].COLNAME.Equals( "%DTUSER%" ) ) { comboBoxDtUser.Items.Add( item ); comboBoxDtUser.SelectedIndex = comboBoxDtUser.Items.Count - 1; }
				}

			}

		}

		private void majListCols() {
			if ( isLoading )
				return;
			int i = 0;
			// This counting pass and the filling pass below must test the same conditions, or the
			// array is too short or left with null slots. The test is > 0, so both the blank entry
			// (0) and no selection (-1) mean unmapped.
			if ( comboBoxDtPosted.SelectedIndex > 0 ) { i++; }
			if ( comboBoxTrnAmt.SelectedIndex   > 0 ) { i++; }
			if ( comboBoxName.SelectedIndex     > 0 ) { i++; }
			if ( comboBoxSic.SelectedIndex      > 0 ) { i++; }
			if ( comboBoxPayeeId.SelectedIndex  > 0 ) { i++; }
			if ( comboBoxMemo.SelectedIndex     > 0 ) { i++; }
			if ( comboBoxCheckNum.SelectedIndex > 0 ) { i++; }
			if ( comboBoxRefNum.SelectedIndex   > 0 ) { i++; }
			if ( comboBoxFitId.SelectedIndex    > 0 ) { i++; }
			if ( comboBoxDebit.SelectedIndex    > 0 ) { i++; }
			if ( comboBoxCredit.SelectedIndex   > 0 ) { i++; }
			if ( comboBoxDtUser.SelectedIndex   > 0 ) { i++; }
			// Sized to exactly the chosen fields. It replaces the old array, so a field set back
			// to blank loses its mapping here.
			Cols.COL = new CONFIGACCOUNTCOLSCOL[i];
			i = 0;
			// COLNUM comes from the item text, not the index, because each combo omits numbers
			// taken elsewhere and positions differ: in the example, TrnAmt's index 2 holds "3".
			// Entries are written in this fixed field order, whatever their column numbers.
			if ( comboBoxDtPosted.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%DTPOSTED%"; Cols.COL[i].COLNUM = comboBoxDtPosted.Items[ comboBoxDtPosted.SelectedIndex].ToString(); i++; }
			if ( comboBoxTrnAmt.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%TRNAMT%"; Cols.COL[i].COLNUM = comboBoxTrnAmt.Items[ comboBoxTrnAmt.SelectedIndex].ToString(); i++; }
			if ( comboBoxName.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%NAME%"; Cols.COL[i].COLNUM = comboBoxName.Items[ comboBoxName.SelectedIndex].ToString(); i++; }
			if ( comboBoxSic.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%SIC%"; Cols.COL[i].COLNUM = comboBoxSic.Items[ comboBoxSic.SelectedIndex].ToString(); i++; }
			if ( comboBoxPayeeId.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%PAYEEID%"; Cols.COL[i].COLNUM = comboBoxPayeeId.Items[ comboBoxPayeeId.SelectedIndex].ToString(); i++; }
			if ( comboBoxMemo.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%MEMO%"; Cols.COL[i].COLNUM = comboBoxMemo.Items[ comboBoxMemo.SelectedIndex].ToString(); i++; }
			if ( comboBoxCheckNum.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%CHECKNUM%"; Cols.COL[i].COLNUM = comboBoxCheckNum.Items[ comboBoxCheckNum.SelectedIndex].ToString(); i++; }
			if ( comboBoxRefNum.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%REFNUM%"; Cols.COL[i].COLNUM = comboBoxRefNum.Items[ comboBoxRefNum.SelectedIndex].ToString(); i++; }
			if ( comboBoxFitId.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%FITID%"; Cols.COL[i].COLNUM = comboBoxFitId.Items[ comboBoxFitId.SelectedIndex].ToString(); i++; }
			if ( comboBoxDebit.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%DEBIT%"; Cols.COL[i].COLNUM = comboBoxDebit.Items[ comboBoxDebit.SelectedIndex].ToString(); i++; }
			if ( comboBoxCredit.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%CREDIT%"; Cols.COL[i].COLNUM = comboBoxCredit.Items[ comboBoxCredit.SelectedIndex].ToString(); i++; }
			if ( comboBoxDtUser.SelectedIndex > 0 ) { Cols.COL[i] = new CONFIGACCOUNTCOLSCOL(); Cols.COL[i].COLNAME = "%DTUSER%"; Cols.COL[i].COLNUM = comboBoxDtUser.Items[ comboBoxDtUser.SelectedIndex].ToString(); i++; }
			// The refill moves a newly taken number out of the other combos and puts a released
			// one back into them. The flag stops the selections made during the refill from
			// calling this method again.
			isLoading = true;
			listCols();
			isLoading = false;
		}

		/// <summary>
		/// Compares the string form of i with each COLNUM and returns the first matching array
		/// position, or -1 if none matches. A stored COLNUM such as "01", or one above 20, never
		/// matches a listed number. Its field then shows nothing, and the next rebuild drops that
		/// mapping.
		/// </summary>
		private int getIndex( int i ) {
			string item = i.ToString();
			for ( int ii = 0; ii < Cols.COL.Length; ii ++ ) {
				if ( Cols.COL[ii].COLNUM.Equals( item ) ) {
					return ii;
				}
			}
			return -1;
		}

		/// <summary>
		/// Every combo uses DropDownList, so only listed numbers can be picked. AcceptButton and
		/// CancelButton tie Enter to Save and Esc to Cancel.
		/// </summary>
		void InitializeComponent()
		{
			this.comboBoxMemo = new System.Windows.Forms.ComboBox();
			this.textBoxSep = new System.Windows.Forms.TextBox();
			this.comboBoxName = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.comboBoxTrnAmt = new System.Windows.Forms.ComboBox();
			this.comboBoxFitId = new System.Windows.Forms.ComboBox();
			this.comboBoxSic = new System.Windows.Forms.ComboBox();
			this.comboBoxDtPosted = new System.Windows.Forms.ComboBox();
			this.comboBoxCredit = new System.Windows.Forms.ComboBox();
			this.comboBoxDtUser = new System.Windows.Forms.ComboBox();
			this.comboBoxDebit = new System.Windows.Forms.ComboBox();
			this.comboBoxPayeeId = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.comboBoxCheckNum = new System.Windows.Forms.ComboBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.labelSep = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxRefNum = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboBoxMemo
			// 
			this.comboBoxMemo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMemo.Location = new System.Drawing.Point(224, 80);
			this.comboBoxMemo.Name = "comboBoxMemo";
			this.comboBoxMemo.Size = new System.Drawing.Size(48, 21);
			this.comboBoxMemo.TabIndex = 17;
			this.comboBoxMemo.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMemoSelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(152, 104);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(64, 23);
			this.label8.TabIndex = 9;
			this.label8.Text = "REFNUM";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(152, 128);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 23);
			this.label9.TabIndex = 10;
			this.label9.Text = "FITID";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(176, 216);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 21;
			this.buttonCancel.Text = "Cancel";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 23);
			this.label4.TabIndex = 5;
			this.label4.Text = "SIC";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 152);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 23);
			this.label5.TabIndex = 6;
			this.label5.Text = "PAYEEID";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(152, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 23);
			this.label6.TabIndex = 7;
			this.label6.Text = "CHECKNUM";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(152, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 23);
			this.label7.TabIndex = 8;
			this.label7.Text = "MEMO";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxRefNum
			// 
			this.comboBoxRefNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRefNum.Location = new System.Drawing.Point(224, 104);
			this.comboBoxRefNum.Name = "comboBoxRefNum";
			this.comboBoxRefNum.Size = new System.Drawing.Size(48, 21);
			this.comboBoxRefNum.TabIndex = 18;
			this.comboBoxRefNum.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRefNumSelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "DTPOSTED";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "TRNAMT";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "NAME";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelSep
			// 
			this.labelSep.Location = new System.Drawing.Point(8, 16);
			this.labelSep.Name = "labelSep";
			this.labelSep.Size = new System.Drawing.Size(160, 23);
			this.labelSep.TabIndex = 0;
			this.labelSep.Text = "Separator (%TAB% ou char)";
			this.labelSep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(32, 216);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 20;
			this.buttonSave.Text = "Save";
			this.buttonSave.Click += new System.EventHandler(this.ButtonSaveClick);
			// 
			// comboBoxCheckNum
			// 
			this.comboBoxCheckNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCheckNum.Location = new System.Drawing.Point(224, 56);
			this.comboBoxCheckNum.Name = "comboBoxCheckNum";
			this.comboBoxCheckNum.Size = new System.Drawing.Size(48, 21);
			this.comboBoxCheckNum.TabIndex = 16;
			this.comboBoxCheckNum.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCheckNumSelectedIndexChanged);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 176);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 23);
			this.label10.TabIndex = 22;
			this.label10.Text = "DEBIT";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(152, 152);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(64, 23);
			this.label12.TabIndex = 26;
			this.label12.Text = "DTUSER";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxPayeeId
			// 
			this.comboBoxPayeeId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPayeeId.Location = new System.Drawing.Point(80, 152);
			this.comboBoxPayeeId.Name = "comboBoxPayeeId";
			this.comboBoxPayeeId.Size = new System.Drawing.Size(48, 21);
			this.comboBoxPayeeId.TabIndex = 15;
			this.comboBoxPayeeId.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPayeeIdSelectedIndexChanged);
			// 
			// comboBoxDebit
			// 
			this.comboBoxDebit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDebit.Location = new System.Drawing.Point(80, 176);
			this.comboBoxDebit.Name = "comboBoxDebit";
			this.comboBoxDebit.Size = new System.Drawing.Size(48, 21);
			this.comboBoxDebit.TabIndex = 24;
			this.comboBoxDebit.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDebitSelectedIndexChanged);
			// 
			// comboBoxDtUser
			// 
			this.comboBoxDtUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDtUser.Location = new System.Drawing.Point(224, 152);
			this.comboBoxDtUser.Name = "comboBoxDtUser";
			this.comboBoxDtUser.Size = new System.Drawing.Size(48, 21);
			this.comboBoxDtUser.TabIndex = 27;
			this.comboBoxDtUser.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDtUserSelectedIndexChanged);
			// 
			// comboBoxCredit
			// 
			this.comboBoxCredit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCredit.Location = new System.Drawing.Point(224, 176);
			this.comboBoxCredit.Name = "comboBoxCredit";
			this.comboBoxCredit.Size = new System.Drawing.Size(48, 21);
			this.comboBoxCredit.TabIndex = 25;
			this.comboBoxCredit.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCreditSelectedIndexChanged);
			// 
			// comboBoxDtPosted
			// 
			this.comboBoxDtPosted.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDtPosted.Location = new System.Drawing.Point(80, 56);
			this.comboBoxDtPosted.Name = "comboBoxDtPosted";
			this.comboBoxDtPosted.Size = new System.Drawing.Size(48, 21);
			this.comboBoxDtPosted.TabIndex = 11;
			this.comboBoxDtPosted.SelectedValueChanged += new System.EventHandler(this.ComboBoxDtPostedSelectedValueChanged);
			// 
			// comboBoxSic
			// 
			this.comboBoxSic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSic.Location = new System.Drawing.Point(80, 128);
			this.comboBoxSic.Name = "comboBoxSic";
			this.comboBoxSic.Size = new System.Drawing.Size(48, 21);
			this.comboBoxSic.TabIndex = 14;
			this.comboBoxSic.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSicSelectedIndexChanged);
			// 
			// comboBoxFitId
			// 
			this.comboBoxFitId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFitId.Location = new System.Drawing.Point(224, 128);
			this.comboBoxFitId.Name = "comboBoxFitId";
			this.comboBoxFitId.Size = new System.Drawing.Size(48, 21);
			this.comboBoxFitId.TabIndex = 19;
			this.comboBoxFitId.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFitIdSelectedIndexChanged);
			// 
			// comboBoxTrnAmt
			// 
			this.comboBoxTrnAmt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTrnAmt.Location = new System.Drawing.Point(80, 80);
			this.comboBoxTrnAmt.Name = "comboBoxTrnAmt";
			this.comboBoxTrnAmt.Size = new System.Drawing.Size(48, 21);
			this.comboBoxTrnAmt.TabIndex = 12;
			this.comboBoxTrnAmt.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTrnAmtSelectedIndexChanged);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(152, 176);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 23);
			this.label11.TabIndex = 23;
			this.label11.Text = "CREDIT";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxName
			// 
			this.comboBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxName.Location = new System.Drawing.Point(80, 104);
			this.comboBoxName.Name = "comboBoxName";
			this.comboBoxName.Size = new System.Drawing.Size(48, 21);
			this.comboBoxName.TabIndex = 13;
			this.comboBoxName.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNameSelectedIndexChanged);
			// 
			// textBoxSep
			// 
			this.textBoxSep.Location = new System.Drawing.Point(168, 16);
			this.textBoxSep.Name = "textBoxSep";
			this.textBoxSep.Size = new System.Drawing.Size(64, 20);
			this.textBoxSep.TabIndex = 1;
			this.textBoxSep.Text = "";
			// 
			// EditCsvForm
			// 
			this.AcceptButton = this.buttonSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 256);
			this.Controls.Add(this.comboBoxDtUser);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.comboBoxCredit);
			this.Controls.Add(this.comboBoxDebit);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.comboBoxFitId);
			this.Controls.Add(this.comboBoxRefNum);
			this.Controls.Add(this.comboBoxMemo);
			this.Controls.Add(this.comboBoxCheckNum);
			this.Controls.Add(this.comboBoxPayeeId);
			this.Controls.Add(this.comboBoxSic);
			this.Controls.Add(this.comboBoxName);
			this.Controls.Add(this.comboBoxTrnAmt);
			this.Controls.Add(this.comboBoxDtPosted);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxSep);
			this.Controls.Add(this.labelSep);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EditCsvForm";
			this.Text = "EditCsvForm";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditCsvFormHelpRequested);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TextBox textBoxSep;
		private System.Windows.Forms.ComboBox comboBoxName;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox comboBoxTrnAmt;
		private System.Windows.Forms.ComboBox comboBoxFitId;
		private System.Windows.Forms.ComboBox comboBoxSic;
		private System.Windows.Forms.ComboBox comboBoxDtPosted;
		private System.Windows.Forms.ComboBox comboBoxCredit;
		private System.Windows.Forms.ComboBox comboBoxDtUser;
		private System.Windows.Forms.ComboBox comboBoxDebit;
		private System.Windows.Forms.ComboBox comboBoxPayeeId;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox comboBoxCheckNum;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Label labelSep;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxRefNum;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBoxMemo;

		/// <summary>
		/// Raised only while listCols runs, to mute the combo change handlers.
		/// </summary>
		private bool isLoading = false;
		private string language;
		public
		      CONFIGACCOUNTCOLS Cols;

		/// <summary>
		/// Loads strings from the resource set "Local." plus the language code in this assembly.
		/// Only the two buttons and the separator label are localized; the field labels keep their
		/// tag names.
		/// </summary>
		void LocalizeComponent ( string lang ) {
			ResourceManager resources = new ResourceManager( "Local." + lang, System.Reflection.Assembly.GetExecutingAssembly());
			buttonCancel.Text = (string)resources.GetObject("EditCsvForm.buttonCancel.Text");
			labelSep.Text = (string)resources.GetObject("EditCsvForm.labelSep.Text");
			buttonSave.Text = (string)resources.GetObject("EditCsvForm.buttonSave.Text");
		}

		/// <summary>
		/// DtPosted is wired to SelectedValueChanged, while the other combos use
		/// SelectedIndexChanged. All of them lead only to majListCols.
		/// </summary>
		void ComboBoxDtPostedSelectedValueChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxTrnAmtSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxNameSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxSicSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxPayeeIdSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxCheckNumSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxMemoSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxRefNumSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxFitIdSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxDtUserSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxDebitSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ComboBoxCreditSelectedIndexChanged(object sender, System.EventArgs e)
		{
			majListCols();
		}

		void ButtonSaveClick(object sender, System.EventArgs e)
		{
			// The separator is stored exactly as typed, with no check. The label suggests %TAB% or
			// a single character.
			Cols.SEP = textBoxSep.Text;
			Close();
		}

		void EditCsvFormHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
		      System.Windows.Forms.HelpNavigator helpNav = System.Windows.Forms.HelpNavigator.Topic;
		      // Opens the compiled help file expected beside the executable, at the CSV profile
		      // topic.
		      System.Windows.Forms.Help.ShowHelp(this, Path.GetDirectoryName( Application.ExecutablePath )  +"\\MnyBankHelp.chm", helpNav, "MnyBank_Profiles_Csv.html");
		}
	}
}
