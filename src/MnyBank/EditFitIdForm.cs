/*
 * Edits the Fit2Chk entries of the account a profile form has selected, through a grid, and writes
 * them back to that account only on Save. The constructor takes the account at the profile form's
 * configId and has it fill a DataTable inside the form's DataSet. It then binds the grid to that
 * table. Save passes the same table to Table2Fit2Chk and closes, while Cancel closes without that
 * call. Help requests from the form, the toolbar and the grid all open the same topic of the help
 * file beside the executable.
 */
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Data;

namespace MnyBank
{
    public class EditFitIdForm : Form
    {
        private ToolBar toolBar1;
        private System.Data.DataSet dataSet1;
        private ToolBarButton toolBarButtonCancel;
        private ToolBarButton toolBarButtonSave;
        private DataGrid dataGrid1;
        /// <summary>
        /// Set once from the account in the constructor; the grid itself is bound to TableFit.
        /// </summary>
        public ZalveVex.OfxConfig.CONFIGACCOUNTFit2ChkFIT[] Fit2Chk;
        public DataTable TableFit;
        private ProfileForm Pf;
        private ZalveVex.OfxConfig.CONFIGACCOUNT account;
        private string language;

        public EditFitIdForm(ProfileForm profileForm)
        {
            // The controls must exist before LocalizeComponent overwrites the designer's English
            // button texts and tool tips.
            InitializeComponent();
            language = profileForm.language;
            LocalizeComponent(language);
            Pf = profileForm;
            Text = profileForm.Text;
            // configId must be a valid index into ACCOUNTS; the selected account is kept so Save
            // writes back to the same object.
            account = profileForm.config.ACCOUNTS[profileForm.configId];
            Fit2Chk = account.Fit2Chk;
            TableFit = account.TableFit2ChkFill(dataSet1);
            // Replaces the designer binding to the whole DataSet, so the grid opens directly on
            // this table.
            dataGrid1.DataSource = TableFit;

        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditFitIdForm));
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.toolBarButtonSave = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonCancel = new System.Windows.Forms.ToolBarButton();
            this.dataSet1 = new System.Data.DataSet();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGrid1
            // 
            this.dataGrid1.DataMember = "";
            this.dataGrid1.DataSource = this.dataSet1;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(0, 42);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(292, 224);
            this.dataGrid1.TabIndex = 2;
            this.dataGrid1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DataGrid1HelpRequested);
            // 
            // toolBarButtonSave
            // 
            this.toolBarButtonSave.Text = "Save";
            this.toolBarButtonSave.ToolTipText = "Save";
            // 
            // toolBarButtonCancel
            // 
            this.toolBarButtonCancel.Text = "Cancel";
            this.toolBarButtonCancel.ToolTipText = "Cancel";
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Locale = new System.Globalization.CultureInfo("fr-FR");
            // 
            // toolBar1
            // 
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonSave,
            this.toolBarButtonCancel});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(292, 42);
            this.toolBar1.TabIndex = 3;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar1ButtonClick);
            this.toolBar1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ToolBar1HelpRequested);
            // 
            // EditFitIdForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.toolBar1);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditFitIdForm";
            this.Text = "EditFitIdForm";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditFitIdFormHelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Reads the four button strings from the resource set named "Local." plus the language in
        /// the executing assembly, for example Local.fr when lang is "fr".
        /// </summary>
        private void LocalizeComponent(string lang)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Local." + lang, System.Reflection.Assembly.GetExecutingAssembly());
            this.toolBarButtonCancel.Text = (string)resources.GetObject("EditFitIdForm.toolBarButtonCancel.Text");
            this.toolBarButtonCancel.ToolTipText = (string)resources.GetObject("EditFitIdForm.toolBarButtonCancel.ToolTipText");
            this.toolBarButtonSave.Text = (string)resources.GetObject("EditFitIdForm.toolBarButtonSave.Text");
            this.toolBarButtonSave.ToolTipText = (string)resources.GetObject("EditFitIdForm.toolBarButtonSave.ToolTipText");
        }

        private void ToolBar1ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The index follows the AddRange order in InitializeComponent, 0 for Save and 1 for
            // Cancel. Reordering the buttons changes which action runs, and any other index does
            // nothing.
            switch (toolBar1.Buttons.IndexOf(e.Button))
            {
                case 0: // Save
                    account.Table2Fit2Chk(TableFit);
                    Close();
                    break;
                case 1: // Cancel
                    Close();
                    break;
            }
        }

        /// <summary>
        /// The toolbar and grid handlers below open this same page, so all three help routes land
        /// on one topic.
        /// </summary>
        private void EditFitIdFormHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HelpNavigator nav = HelpNavigator.Topic;
            Help.ShowHelp(this, Path.GetDirectoryName(Application.ExecutablePath) + "\\MnyBankHelp.chm", nav, "MnyBank_Profiles_FitId.html");
        }

        private void ToolBar1HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HelpNavigator nav = HelpNavigator.Topic;
            Help.ShowHelp(this, Path.GetDirectoryName(Application.ExecutablePath) + "\\MnyBankHelp.chm", nav, "MnyBank_Profiles_FitId.html");
        }

        private void DataGrid1HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HelpNavigator nav = HelpNavigator.Topic;
            Help.ShowHelp(this, Path.GetDirectoryName(Application.ExecutablePath) + "\\MnyBankHelp.chm", nav, "MnyBank_Profiles_FitId.html");
        }

    }
}
