/*
 * Edits the Name2Memo rows of the account a profile form has selected, through a grid bound to a
 * DataTable that the account fills. Save hands the edited table back to the account with
 * Table2Name2Memo and closes, while Cancel closes without that call. Only the form itself handles
 * help requests, opening the name topic of the help file next to the executable.
 */
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Data;

namespace MnyBank
{
    public class EditNamedForm : Form
    {
        private ToolBar toolBar1;
        private DataGrid dataGrid1;
        private ToolBarButton toolBarButtonCancel;
        private ToolBarButton toolBarButtonSave;
        private System.Data.DataSet dataSet1;
        private ProfileForm Pf;
        private ZalveVex.OfxConfig.CONFIGACCOUNTName2MemoROW[] Name2Memo;
        private DataTable TableName;
        private ZalveVex.OfxConfig.CONFIGACCOUNT account;
        private string language;

        public EditNamedForm(ProfileForm profileForm)
        {
            // Localization runs after InitializeComponent because it overwrites the button texts
            // the designer has just set.
            InitializeComponent();
            language = profileForm.language;
            LocalizeComponent(language);
            Pf = profileForm;
            Text = profileForm.Text;
            // The account is picked by configId, so configId must index ACCOUNTS; Save writes back
            // to this same object.
            account = profileForm.config.ACCOUNTS[profileForm.configId];
            Name2Memo = account.Name2Memo;
            TableName = account.TableName2MemoFill(dataSet1);
            // Replaces the designer's empty binding, so the grid shows the account's name table
            // directly.
            dataGrid1.DataSource = TableName;

        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditNamedForm));
            this.dataSet1 = new System.Data.DataSet();
            this.toolBarButtonSave = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonCancel = new System.Windows.Forms.ToolBarButton();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Locale = new System.Globalization.CultureInfo("fr-FR");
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
            // dataGrid1
            // 
            this.dataGrid1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataGrid1.DataMember = "";
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(0, 42);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(392, 224);
            this.dataGrid1.TabIndex = 1;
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
            this.toolBar1.Size = new System.Drawing.Size(392, 42);
            this.toolBar1.TabIndex = 0;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar1ButtonClick);
            // 
            // EditNamedForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(392, 266);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.toolBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditNamedForm";
            this.Text = "EditNamedForm";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditNamedFormHelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        private void LocalizeComponent(string lang)
        {
            // The resource set is chosen by the language string, and the four button strings are
            // read under keys with the EditNameForm prefix.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Local." + lang, System.Reflection.Assembly.GetExecutingAssembly());
            this.toolBarButtonCancel.Text = (string)resources.GetObject("EditNameForm.toolBarButtonCancel.Text");
            this.toolBarButtonCancel.ToolTipText = (string)resources.GetObject("EditNameForm.toolBarButtonCancel.ToolTipText");
            this.toolBarButtonSave.Text = (string)resources.GetObject("EditNameForm.toolBarButtonSave.Text");
            this.toolBarButtonSave.ToolTipText = (string)resources.GetObject("EditNameForm.toolBarButtonSave.ToolTipText");
        }

        private void ToolBar1ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // 0 means Save and 1 means Cancel only because of the AddRange order; any other index
            // is ignored.
            switch (toolBar1.Buttons.IndexOf(e.Button))
            {
                case 0: // Save
                    account.Table2Name2Memo(TableName);
                    Close();
                    break;
                case 1: // Cancel
                    Close();
                    break;
            }
        }

        private void EditNamedFormHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HelpNavigator nav = HelpNavigator.Topic;
            Help.ShowHelp(this, Path.GetDirectoryName(Application.ExecutablePath) + "\\MnyBankHelp.chm", nav, "MnyBank_Profiles_Name.html");
        }
    }
}
