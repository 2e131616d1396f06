/*
 * Describes one account entry of the configuration document. It holds identifying values that
 * CONFIG.GetIndex matches against %DEFAULT% wildcards, several string settings, optional COLS
 * settings, and two lists, Fit2Chk and Name2Memo, written as FIT and ROW elements. Each list can
 * be copied into a DataTable for editing and copied back. TableX adds an empty string-column table
 * to a DataSet, TableXFill adds one row per list item, and Table2X rebuilds the list from the
 * table rows, replacing the previous array. FIT items are also looked up by FITID through
 * GetFit2Chk.
 */
using System.Xml.Serialization;
using System;
using System.Data;
namespace ZalveVex.OfxConfig
{
    [System.SerializableAttribute()]
    public class CONFIGACCOUNT
    {
        private string bANKIDField;

        private string bRANCHIDField;

        private string aCCTIDField;

        private string aCCTLIBField;

        private string mONEYField;

        private string aRCHIVEField;

        private string xMLField;

        /// <summary>
        /// Null when the XML has no Fit2Chk element; each method that reads it checks for null
        /// first.
        /// </summary>
        private CONFIGACCOUNTFit2ChkFIT[] fit2ChkField;

        private CONFIGACCOUNTName2MemoROW[] name2MemoField;

        private CONFIGACCOUNTCOLS cOLSField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BANKID
        {
            get
            {
                return this.bANKIDField;
            }
            set
            {
                this.bANKIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BRANCHID
        {
            get
            {
                return this.bRANCHIDField;
            }
            set
            {
                this.bRANCHIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ACCTID
        {
            get
            {
                return this.aCCTIDField;
            }
            set
            {
                this.aCCTIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ACCTLIB
        {
            get
            {
                return this.aCCTLIBField;
            }
            set
            {
                this.aCCTLIBField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MONEY
        {
            get
            {
                return this.mONEYField;
            }
            set
            {
                this.mONEYField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ARCHIVE
        {
            get
            {
                return this.aRCHIVEField;
            }
            set
            {
                this.aRCHIVEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string XML
        {
            get
            {
                return this.xMLField;
            }
            set
            {
                this.xMLField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FIT", typeof(CONFIGACCOUNTFit2ChkFIT), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public CONFIGACCOUNTFit2ChkFIT[] Fit2Chk
        {
            get
            {
                return this.fit2ChkField;
            }
            set
            {
                this.fit2ChkField = value;
            }
        }
        /// <summary>
        /// Linear search that returns the first FIT whose FITID equals value by ordinal string
        /// comparison, or null when none matches or the list is absent; a null value matches an
        /// item whose FITID is null.
        /// </summary>
        public CONFIGACCOUNTFit2ChkFIT GetFit2Chk(string value)
        {
            if (Fit2Chk != null)
            {

                for (int i = 0; i < Fit2Chk.Length; i++)
                {
                    if (Fit2Chk[i].FITID == value)
                    {
                        return Fit2Chk[i];
                    }
                }
            }
            return null;
        }
        public DataTable TableFit2Chk(DataSet ds)
        {
            // Tables.Add throws DuplicateNameException when the DataSet already holds a table
            // named Fit2Chk, so this can run only once per DataSet. The column names must match
            // the ones TableFit2ChkFill and Table2Fit2Chk index by.
            DataTable dt = ds.Tables.Add("Fit2Chk");
            dt.Columns.Add("FITID", typeof(string));
            dt.Columns.Add("CHECKNUM", typeof(string));
            dt.Columns.Add("TRNTYPE", typeof(string));
            return dt;
        }
        public void TableFit2ChkFill(DataTable dt)
        {
            // An absent list leaves the table empty rather than failing.
            if (Fit2Chk == null)
            {
                return;
            }
            for (int i = 0; i < Fit2Chk.Length; i++)
            {
                // NewRow gives a row with this table's schema; it joins the table only when
                // Rows.Add runs.
                DataRow row = dt.NewRow();
                row["FITID"] = Fit2Chk[i].FITID;
                row["CHECKNUM"] = Fit2Chk[i].CHECKNUM;
                row["TRNTYPE"] = Fit2Chk[i].TRNTYPE;
                dt.Rows.Add(row);
            }
        }
        public DataTable TableFit2ChkFill(DataSet ds)
        {
            // Creates and fills in one step, under the same duplicate-name rule as TableFit2Chk.
            DataTable dt = TableFit2Chk(ds);
            TableFit2ChkFill(dt);
            return dt;
        }
        public void Table2Fit2Chk(DataTable dt)
        {
            // The array is rebuilt with one item per table row, in row order, and the old list is
            // discarded; an empty table yields an empty array rather than null.
            Fit2Chk = null;
            Fit2Chk = new CONFIGACCOUNTFit2ChkFIT[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CONFIGACCOUNTFit2ChkFIT itm = new CONFIGACCOUNTFit2ChkFIT();
                DataRow row = dt.Rows[i];
                // A DBNull cell leaves the property null; the cast needs the cell to hold a
                // string, which the string-typed columns from TableFit2Chk provide.
                if (!(row["FITID"] is DBNull))
                {
                    itm.FITID = (string)row["FITID"];
                }
                if (!(row["CHECKNUM"] is DBNull))
                {
                    itm.CHECKNUM = (string)row["CHECKNUM"];
                }
                if (!(row["TRNTYPE"] is DBNull))
                {
                    itm.TRNTYPE = (string)row["TRNTYPE"];
                }
                Fit2Chk[i] = itm;
            }
        }
        public void Table2Fit2Chk(DataSet ds)
        {
            // Picks the table by the name TableFit2Chk gave it.
            DataTable dt = ds.Tables["Fit2Chk"];
            Table2Fit2Chk(dt);
        }
        public DataTable TableName2Memo(DataSet ds)
        {
            // Same duplicate-name rule as TableFit2Chk, for a table named Name2Memo with four
            // string columns.
            DataTable dt = ds.Tables.Add("Name2Memo");
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("NAMENEW", typeof(string));
            dt.Columns.Add("MEMO", typeof(string));
            dt.Columns.Add("TRNTYPE", typeof(string));
            return dt;
        }
        public void TableName2MemoFill(DataTable dt)
        {
            // An absent list leaves the table empty.
            if (Name2Memo == null)
            {
                return;
            }
            for (int i = 0; i < Name2Memo.Length; i++)
            {
                DataRow row = dt.NewRow();
                row["NAME"] = Name2Memo[i].NAME;
                row["NAMENEW"] = Name2Memo[i].NAMENEW;
                row["MEMO"] = Name2Memo[i].MEMO;
                row["TRNTYPE"] = Name2Memo[i].TRNTYPE;
                dt.Rows.Add(row);
            }
        }
        public DataTable TableName2MemoFill(DataSet ds)
        {
            DataTable dt = TableName2Memo(ds);
            TableName2MemoFill(dt);
            return dt;
        }
        public void Table2Name2Memo(DataTable dt)
        {
            // Rebuilds the list in row order, one item per row; an empty table gives an empty
            // array.
            Name2Memo = null;
            Name2Memo = new CONFIGACCOUNTName2MemoROW[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CONFIGACCOUNTName2MemoROW itm = new CONFIGACCOUNTName2MemoROW();
                DataRow row = dt.Rows[i];
                // DBNull cells leave the matching property null; non-null cells must hold strings
                // for the cast.
                if (!(row["NAME"] is DBNull))
                {
                    itm.NAME = (string)row["NAME"];
                }
                if (!(row["NAMENEW"] is DBNull))
                {
                    itm.NAMENEW = (string)row["NAMENEW"];
                }
                if (!(row["MEMO"] is DBNull))
                {
                    itm.MEMO = (string)row["MEMO"];
                }
                if (!(row["TRNTYPE"] is DBNull))
                {
                    itm.TRNTYPE = (string)row["TRNTYPE"];
                }
                Name2Memo[i] = itm;
            }
        }
        public void Table2Name2Memo(DataSet ds)
        {
            // Picks the table by the name TableName2Memo gave it.
            DataTable dt = ds.Tables["Name2Memo"];
            Table2Name2Memo(dt);
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ROW", typeof(CONFIGACCOUNTName2MemoROW), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public CONFIGACCOUNTName2MemoROW[] Name2Memo
        {
            get
            {
                return this.name2MemoField;
            }
            set
            {
                this.name2MemoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONFIGACCOUNTCOLS COLS
        {
            get
            {
                return this.cOLSField;
            }
            set
            {
                this.cOLSField = value;
            }
        }
    }
    /// <summary>
    /// One FIT element whose three string values map one to one onto the Fit2Chk table columns of
    /// the same names.
    /// </summary>
    [System.SerializableAttribute()]
    public class CONFIGACCOUNTFit2ChkFIT
    {
        private string fITIDField;

        private string cHECKNUMField;

        private string tRNTYPEField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FITID
        {
            get
            {
                return this.fITIDField;
            }
            set
            {
                this.fITIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CHECKNUM
        {
            get
            {
                return this.cHECKNUMField;
            }
            set
            {
                this.cHECKNUMField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRNTYPE
        {
            get
            {
                return this.tRNTYPEField;
            }
            set
            {
                this.tRNTYPEField = value;
            }
        }
    }
    /// <summary>
    /// One column entry; COLNUM is kept as a string, with positiveInteger as its XML data type.
    /// </summary>
    [System.SerializableAttribute()]
    public class CONFIGACCOUNTCOLSCOL
    {

        private string cOLNUMField;

        private string cOLNAMEField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string COLNUM
        {
            get
            {
                return this.cOLNUMField;
            }
            set
            {
                this.cOLNUMField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COLNAME
        {
            get
            {
                return this.cOLNAMEField;
            }
            set
            {
                this.cOLNAMEField = value;
            }
        }
    }
}
