/*
 * Confirms and removes one account of a shared CONFIG: the label names the account at the given
 * index, OK rebuilds ACCOUNTS without it, and Cancel leaves the configuration as it was.
 */
using System;
using System.Windows.Forms;
using ZalveVex.OfxConfig;

namespace MnyBank
{
	/// <summary>
	/// Asks to confirm the removal of one account of the configuration.
	/// </summary>
	public class DelAcctForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;

		private CONFIG config;
		private int configId;

		public DelAcctForm(CONFIG oconfig, int index)
		{
			config= oconfig;
			configId= index;
			InitializeComponent();
			this.label1.Text= "Delete the account " + config.ACCOUNTS[index].ACCTLIB + " ?";
		}

		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 48);
			this.buttonOk.Location = new System.Drawing.Point(16, 72);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Text = "&OK";
			this.buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(221, 72);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Text = "&Cancel";
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(312, 112);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.buttonOk, this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DelAcctForm";
			this.Text = "Delete";
			this.ResumeLayout(false);
		}
		#endregion

		private void ButtonOkClick(object sender, System.EventArgs e)
		{
			// Keeps the entries before and after the index in an array one shorter: with four
			// accounts and index 1, entry 0 stays, and entries 2 and 3 move to slots 1 and 2.
			CONFIGACCOUNT[] list= new CONFIGACCOUNT[config.ACCOUNTS.Length-1];
			Array.Copy(config.ACCOUNTS, list, configId);
			Array.Copy(config.ACCOUNTS, configId+1, list, configId, list.Length-configId);
			config.ACCOUNTS= list;

			this.DialogResult= DialogResult.OK;
			this.Close();
		}
	}
}
