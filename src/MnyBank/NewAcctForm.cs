/*
 * When OK is clicked, builds a CONFIGACCOUNT from the four text boxes, with the MONEY, ARCHIVE and
 * XML flags set to "1", and writes it into the ACCOUNTS array of the owner's configField. Cancel
 * closes without touching the configuration.
 */
using System;
using System.Windows.Forms;
using ZalveVex.OfxConfig;

namespace MnyBank
{
	/// <summary>
	/// Asks for a new account and inserts it just before the last entry of the configuration, the
	/// catch-all %DEFAULT% account.
	/// </summary>
	public class NewAcctForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxAcctLib;
		private System.Windows.Forms.TextBox textBoxBankId;
		private System.Windows.Forms.TextBox textBoxBranchId;
		private System.Windows.Forms.TextBox textBoxAcctId;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;

		private Options options;

		public NewAcctForm(Options owner)
		{
			options= owner;
			InitializeComponent();
		}

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxAcctLib = new System.Windows.Forms.TextBox();
			this.textBoxBankId = new System.Windows.Forms.TextBox();
			this.textBoxBranchId = new System.Windows.Forms.TextBox();
			this.textBoxAcctId = new System.Windows.Forms.TextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.Text = "Account Lib";
			this.label2.Location = new System.Drawing.Point(16, 40);
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.Text = "Bank Id";
			this.label3.Location = new System.Drawing.Point(16, 64);
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.Text = "Branch Id";
			this.label4.Location = new System.Drawing.Point(16, 88);
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.Text = "Account Id";
			this.textBoxAcctLib.Location = new System.Drawing.Point(136, 16);
			this.textBoxAcctLib.Name = "textBoxAcctLib";
			this.textBoxAcctLib.Size = new System.Drawing.Size(160, 20);
			this.textBoxBankId.Location = new System.Drawing.Point(136, 40);
			this.textBoxBankId.Name = "textBoxBankId";
			this.textBoxBankId.Size = new System.Drawing.Size(160, 20);
			this.textBoxBranchId.Location = new System.Drawing.Point(136, 64);
			this.textBoxBranchId.Name = "textBoxBranchId";
			this.textBoxBranchId.Size = new System.Drawing.Size(160, 20);
			this.textBoxAcctId.Location = new System.Drawing.Point(136, 88);
			this.textBoxAcctId.Name = "textBoxAcctId";
			this.textBoxAcctId.Size = new System.Drawing.Size(160, 20);
			this.buttonOk.Location = new System.Drawing.Point(16, 128);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Text = "&OK";
			this.buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(221, 128);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Text = "&Cancel";
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(312, 168);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label1, this.label2, this.label3, this.label4,
				this.textBoxAcctLib, this.textBoxBankId, this.textBoxBranchId, this.textBoxAcctId,
				this.buttonOk, this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NewAcctForm";
			this.Text = "New account";
			this.ResumeLayout(false);
		}
		#endregion

		private void ButtonOkClick(object sender, System.EventArgs e)
		{
			CONFIGACCOUNT acct= new CONFIGACCOUNT();
			acct.ACCTLIB= textBoxAcctLib.Text;
			acct.BANKID= textBoxBankId.Text;
			acct.BRANCHID= textBoxBranchId.Text;
			acct.ACCTID= textBoxAcctId.Text;
			acct.MONEY= "1";
			acct.ARCHIVE= "1";
			acct.XML= "1";

			// Needs at least one existing entry, since the last one is moved. With accounts [A, B,
			// D] the new array is [A, B, new, D], so the final entry stays last.
			CONFIGACCOUNT[] accounts= options.configField.ACCOUNTS;
			CONFIGACCOUNT[] list= new CONFIGACCOUNT[accounts.Length+1];
			Array.Copy(accounts, list, accounts.Length-1);
			list[accounts.Length-1]= acct;
			list[accounts.Length]= accounts[accounts.Length-1];
			// Replaces the array reference, so anything still holding the old array keeps the old
			// list.
			options.configField.ACCOUNTS= list;

			this.DialogResult= DialogResult.OK;
			this.Close();
		}
	}
}
