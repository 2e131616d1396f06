/*
 * Shows the transactions of one bank transaction list in a grid and lets the user add rows by
 * pasting or dropping tab-separated text. The constructor has the list fill a DataTable in the
 * form's DataSet and binds the grid to it. Both a drop and the context menu's Paste feed their
 * text to InsertNewRows, which appends one row for each non-empty line. Save writes the table back
 * through Table2STMTTRN on the same list and closes, while Cancel only closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using ZalveVex.Ofx;

namespace MnyBank
{
    public class EditTranListForm : Form
    {
        private ToolBar toolBar1;
        private DataGrid dataGrid1;
        private ToolBarButton toolBarButtonSave;
        private ContextMenu contextMenu1;
        private System.Data.DataSet dataSet1;
        private ToolBarButton toolBarButtonCancel;

        /// <summary>
        /// The grid, the paste and drop paths and Save all work on this one table, so added rows
        /// reach the list only through Save.
        /// </summary>
        DataTable TableTrn;
        ZalveVex.Ofx.BankTransactionList btlField;

        public EditTranListForm(ZalveVex.Ofx.BankTransactionList btl, MainForm mf)
        {
            InitializeComponent();
            // The caption copies the account text currently shown in the main form's combo box.
            Text = mf.comboBoxAcct.Text;
            btlField = btl;
            // The list is kept so that Save can write the edited table back into the same object.
            TableTrn = btl.TableSTMTTRNFill(dataSet1);
            dataGrid1.DataSource = TableTrn;

        }


        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditTranListForm));
            this.toolBarButtonCancel = new System.Windows.Forms.ToolBarButton();
            this.dataSet1 = new System.Data.DataSet();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.toolBarButtonSave = new System.Windows.Forms.ToolBarButton();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.SuspendLayout();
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
            // contextMenu1
            // 
            this.contextMenu1.Popup += new System.EventHandler(this.ContextMenu1Popup);
            // 
            // toolBarButtonSave
            // 
            this.toolBarButtonSave.Text = "Save";
            this.toolBarButtonSave.ToolTipText = "Save";
            // 
            // dataGrid1
            // 
            this.dataGrid1.AllowDrop = true;
            this.dataGrid1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataGrid1.ContextMenu = this.contextMenu1;
            this.dataGrid1.DataMember = "";
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(0, 42);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(408, 224);
            this.dataGrid1.TabIndex = 1;
            this.dataGrid1.DragOver += new System.Windows.Forms.DragEventHandler(this.DataGrid1DragOver);
            this.dataGrid1.DragDrop += new System.Windows.Forms.DragEventHandler(this.DataGrid1DragDrop);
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
            this.toolBar1.Size = new System.Drawing.Size(408, 42);
            this.toolBar1.TabIndex = 0;
            this.toolBar1.Click += new System.EventHandler(this.ToolBar1Click);
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar1ButtonClick);
            // 
            // EditTranListForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(408, 266);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.toolBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditTranListForm";
            this.Text = "EditTranListForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        private void ToolBar1Click(object sender, System.EventArgs e)
        {
        }

        private void ToolBar1ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Indexes follow the AddRange order: 0 is Save and 1 is Cancel, and other indexes do
            // nothing.
            switch (toolBar1.Buttons.IndexOf(e.Button))
            {
                case 0: // Save
                        // perform save
                    btlField.Table2STMTTRN(TableTrn);
                    Close();
                    break;
                case 1: // Cancel
                    Close();
                    break;
            }
        }

        private void ContextMenu1Popup(object sender, System.EventArgs e)
        {
            // The menu is rebuilt on each popup. Clearing it first leaves exactly one Paste item,
            // and the previous item is dropped together with its handler.
            MenuItem menuItem2 = new MenuItem("&Paste");
            menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            contextMenu1.MenuItems.Clear();
            contextMenu1.MenuItems.Add(menuItem2);
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            IDataObject data = Clipboard.GetDataObject();

            // Clipboard contents without text are ignored, so no rows are added.
            if (data.GetDataPresent(DataFormats.Text))
            {
                string rowdata = (string)data.GetData(DataFormats.Text);
                InsertNewRows(rowdata);
            }
        }



        private void DataGrid1DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text)){
                // Other data leaves the effect at its default, so the grid does not accept that
                // drop and DragDrop only sees text.
                e.Effect	= DragDropEffects.Copy; 
            }
        }

        private void DataGrid1DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // rows are separated by line breaks and the fields of each row by tabs
            string rowdata = (string)e.Data.GetData(DataFormats.Text);
            InsertNewRows(rowdata);
        }

        /// <summary>
        /// Each non-empty line must hold at least twelve tab-separated fields. They are read by
        /// position as TRNTYPE, DTPOSTED, DTUSER, DTAVAIL, TRNAMT, FITID, CHECKNUM, REFNUM, SIC,
        /// PAYEEID, NAME and MEMO, and any fields after the twelfth are ignored.
        /// </summary>
        private void InsertNewRows(string data)
        {
            // CRLF text is split like LF text, so a blank line is empty and the last field keeps
            // no '\r'.
            string[] rows = data.Replace("\r\n", "\n").Split('\n');
            string[] fields;

            DataRow row;
            foreach (string str in rows)
            {
                if (str != string.Empty)
                {
                    fields = str.Split('\t');

                    // The new row takes the table's schema but only becomes part of the table once
                    // Rows.Add runs below.
                    row = TableTrn.NewRow();
                    // The type, posting date and amount are always converted and stored. The nine
                    // other columns are set only when their text is neither empty nor "(null)".
                    row["TRNTYPE"] = ZalveVex.Ofx.Tools.StringToTrnEnum(fields[0]);
                    row["DTPOSTED"] = ZalveVex.Ofx.Tools.StringToDateTime1(fields[1]);
                    // For a line whose third field is "(null)", DTUSER keeps whatever the new row
                    // holds, while a date string there is converted the same way as DTPOSTED.
                    if (!fields[2].Equals("") && !fields[2].Equals("(null)"))
                    {
                        row["DTUSER"] = ZalveVex.Ofx.Tools.StringToDateTime1(fields[2]);
                    }
                    if (!fields[3].Equals("") && !fields[3].Equals("(null)"))
                    {
                        row["DTAVAIL"] = ZalveVex.Ofx.Tools.StringToDateTime1(fields[3]);
                    }
                    row["TRNAMT"] = ZalveVex.Ofx.Tools.StringToDouble(fields[4]);
                    if (!fields[5].Equals("") && !fields[5].Equals("(null)"))
                    {
                        row["FITID"] = fields[5];
                    }
                    if (!fields[6].Equals("") && !fields[6].Equals("(null)")) {
                        row["CHECKNUM"] = fields[6];
                    }
                    if (!fields[7].Equals("") && !fields[7].Equals("(null)")) {
                        row["REFNUM"] = fields[7];
                    }
                    if (!fields[8].Equals("") && !fields[8].Equals("(null)")) {
                        row["SIC"] = fields[8];
                    }
                    if (!fields[9].Equals("") && !fields[9].Equals("(null)")) {
                        row["PAYEEID"] = fields[9];
                    }
                    if (!fields[10].Equals("") && !fields[10].Equals("(null)"))
                    {
                        row["NAME"] = fields[10];
                    }
                    if (!fields[11].Equals("") && !fields[11].Equals("(null)"))
                    {
                        // Only the memo is trimmed, so spaces around a copied memo are removed
                        // while the other text fields are stored as given.
                        row["MEMO"] = fields[11].Trim();
                    }
                    TableTrn.Rows.Add(row);

                }
            }

        }
    }
}
