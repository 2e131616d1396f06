/*
 * Models the OFX root element for XML serialization and gives index-based access to the statements
 * it carries. Items holds the top-level message sets, and the accessors take a message-set index
 * plus a statement-response index, reading from bank or credit card sets and treating sign-on sets
 * as empty. Normalize and WriteArchive both loop over every set and response through
 * GetStmtrsLength; Normalize hands each transaction its account ids, and WriteArchive writes each
 * statement through an OLE DB connection built from a path. The constructor loads Config.xml from
 * the assembly directory when it is present. Serialize2M2005 wraps the serialized XML in an OFX 2
 * header.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using ZalveVex.OfxConfig;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ZalveVex.Ofx
{
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://ofx.net/types/2003/04", ElementName = "OFX", DataType = "string", IsNullable = true)]
    public class OfxProtocole
    {

        /// <summary>
        /// Filled by XmlSerializer according to the element names declared on Items, and may mix
        /// sign-on, bank and credit card sets in document order.
        /// </summary>
        private AbstractTopLevelMessageSet[] itemsField;

        private ZalveVex.OfxConfig.CONFIG configField;

        /// <summary>
        /// Set by DbConnection and shared by every statement that WriteArchive writes; excluded
        /// from serialization.
        /// </summary>
        [XmlIgnore]
        public OleDbConnection OfxDbConnection;

        /// <summary>
        /// These start out false, but the constructor sets both to true, so every instance it
        /// builds has them on; neither is serialized.
        /// </summary>
        [XmlIgnore]
        public bool WriteDb = false;
        [XmlIgnore]
        public bool WriteMny = false;

        /// <summary>
        /// Builds the connection from path first, then passes that one connection to each bank
        /// STMTRS and each credit card CCSTMTRS. Sign-on sets are passed over because neither type
        /// test matches them. Every element of a bank or credit card set's Items is cast to its
        /// response type, so an element of another type throws InvalidCastException.
        /// </summary>
        public void WriteArchive(string path)
        {
            DbConnection(path);
            for (int i = 0; i < Items.Length; i++)
            {
                if (Items[i] is BankResponseMessageSetV1)
                {
                    BankResponseMessageSetV1 bank = (BankResponseMessageSetV1)Items[i];
                    // GetStmtrsLength gives 0 for a null Items array, so a set with no responses
                    // is skipped.
                    for (int j = 0; j < GetStmtrsLength(i); j++)
                    {
                        StatementTransactionResponse strans = (StatementTransactionResponse)bank.Items[j];

                        strans.STMTRS.WriteArchive(OfxDbConnection);
                    }

                }
                if (Items[i] is CreditcardResponseMessageSetV1)
                {
                    CreditcardResponseMessageSetV1 cc = (CreditcardResponseMessageSetV1)Items[i];
                    for (int j = 0; j < GetStmtrsLength(i); j++)
                    {
                        CreditCardStatementTransactionResponse strans = (CreditCardStatementTransactionResponse)cc.Items[j];

                        strans.CCSTMTRS.WriteArchive(OfxDbConnection);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when index is past the end, when the set is a sign-on set, or when
        /// iSTMTTRNRS is past that set's responses. For example, with Items holding a sign-on set
        /// followed by a bank set of two responses, (1, 1) gives the second response's list and (0,
        /// 0) gives null.
        /// </summary>
        public BankTransactionList GetBankTransactionList(int index, int iSTMTTRNRS)
        {
            if (index < Items.Length)
            {

                if (Items[index] is BankResponseMessageSetV1)
                {
                    BankResponseMessageSetV1 bank = (BankResponseMessageSetV1)Items[index];
                    if (iSTMTTRNRS < bank.Items.Length)
                    {
                        StatementTransactionResponse strans = (StatementTransactionResponse)bank.Items[iSTMTTRNRS];
                        return strans.STMTRS.BANKTRANLIST;
                    }
                    else return null;
                }
                if (Items[index] is CreditcardResponseMessageSetV1)
                {
                    CreditcardResponseMessageSetV1 cc = (CreditcardResponseMessageSetV1)Items[index];
                    if (iSTMTTRNRS < cc.Items.Length)
                    {
                        CreditCardStatementTransactionResponse strans = (CreditCardStatementTransactionResponse)cc.Items[iSTMTTRNRS];
                        return strans.CCSTMTRS.BANKTRANLIST;
                    }
                    else return null;
                }
            }
            else return null;
            return null;
        }
        /// <summary>
        /// Credit card sets always yield an empty string, as do out-of-range indexes and sign-on
        /// sets, so callers get "" rather than null when there is no bank id.
        /// </summary>
        public string GetBankId(int index, int iSTMTTRNRS)
        {
            if (index < Items.Length)
            {

                if (Items[index] is BankResponseMessageSetV1)
                {
                    BankResponseMessageSetV1 bank = (BankResponseMessageSetV1)Items[index];
                    if (iSTMTTRNRS < bank.Items.Length)
                    {
                        StatementTransactionResponse strans = (StatementTransactionResponse)bank.Items[iSTMTTRNRS];
                        return strans.STMTRS.BANKACCTFROM.BANKID;
                    }
                    else return "";
                }
                if (Items[index] is CreditcardResponseMessageSetV1)
                {
                    return "";
                }
            }
            else return "";
            return "";
        }
        /// <summary>
        /// Follows the same rules as GetBankId but reads BRANCHID.
        /// </summary>
        public string GetBranchId(int index, int iSTMTTRNRS)
        {
            if (index < Items.Length)
            {

                if (Items[index] is BankResponseMessageSetV1)
                {
                    BankResponseMessageSetV1 bank = (BankResponseMessageSetV1)Items[index];
                    if (iSTMTTRNRS < bank.Items.Length)
                    {
                        StatementTransactionResponse strans = (StatementTransactionResponse)bank.Items[iSTMTTRNRS];
                        return strans.STMTRS.BANKACCTFROM.BRANCHID;
                    }
                    else return "";
                }
                if (Items[index] is CreditcardResponseMessageSetV1)
                {
                    return "";
                }
            }
            else return "";
            return "";
        }
        /// <summary>
        /// Unlike the two methods above, credit card sets give an account id, read from CCACCTFROM.
        /// Out-of-range indexes and sign-on sets give "".
        /// </summary>
        public string GetAcctId(int index, int iSTMTTRNRS)
        {
            if (index < Items.Length)
            {

                if (Items[index] is BankResponseMessageSetV1)
                {
                    BankResponseMessageSetV1 bank = (BankResponseMessageSetV1)Items[index];
                    if (iSTMTTRNRS < bank.Items.Length)
                    {
                        StatementTransactionResponse strans = (StatementTransactionResponse)bank.Items[iSTMTTRNRS];
                        return strans.STMTRS.BANKACCTFROM.ACCTID;
                    }
                    else return "";
                }
                if (Items[index] is CreditcardResponseMessageSetV1)
                {
                    CreditcardResponseMessageSetV1 cc = (CreditcardResponseMessageSetV1)Items[index];
                    if (iSTMTTRNRS < cc.Items.Length)
                    {
                        CreditCardStatementTransactionResponse strans = (CreditCardStatementTransactionResponse)cc.Items[iSTMTTRNRS];
                        return strans.CCSTMTRS.CCACCTFROM.ACCTID;
                    }
                    else return "";
                }
            }
            else return "";
            return "";
        }
        /// <summary>
        /// Counts the responses of one set, giving 0 for a null Items array, a sign-on set or an
        /// index past the end. The loops in WriteArchive and Normalize rely on this to skip those
        /// sets.
        /// </summary>
        public int GetStmtrsLength(int index)
        {
            if (index < Items.Length)
            {
                if (Items[index] is BankResponseMessageSetV1)
                {
                    BankResponseMessageSetV1 bank = (BankResponseMessageSetV1)Items[index];
                    if (bank.Items!=null)
                        return bank.Items.Length;
                    else return 0;
                }
                if (Items[index] is CreditcardResponseMessageSetV1)
                {
                    CreditcardResponseMessageSetV1 cc = (CreditcardResponseMessageSetV1)Items[index];
                    if (cc.Items!=null)
                        return cc.Items.Length;
                    else return 0;
                }
            }
            else
                return 0;
            return 0;
        }

        /// <summary>
        /// Only creates the connection, using the Jet 4.0 OLE DB provider with the file name
        /// appended to the connection string; the connection is not opened here.
        /// </summary>
        public void DbConnection(string filename)
        {
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename;
            OfxDbConnection = new OleDbConnection(connectionString);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ZalveVex.OfxConfig.CONFIG Config
        {
            get
            {
                return this.configField;
            }
            set
            {
                this.configField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SIGNONMSGSRSV1", typeof(SignonResponseMessageSetV1))]
        [System.Xml.Serialization.XmlElementAttribute("BANKMSGSRSV1", typeof(BankResponseMessageSetV1))]
        [System.Xml.Serialization.XmlElementAttribute("CREDITCARDMSGSRSV1", typeof(CreditcardResponseMessageSetV1))]
        public AbstractTopLevelMessageSet[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }


        public OfxProtocole()
        {
            // Config.xml is looked for beside the executing assembly, not in the working
            // directory.
            string exeDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The separator is added only when missing, so the concatenations below form a single
            // path.
            if (!exeDir.EndsWith("\\"))
            {
                exeDir += "\\";
            }
            // Without the file, Config stays null, and Normalize then does nothing.
            if (File.Exists(exeDir + "Config.xml"))
            {
                configField = ZalveVex.OfxConfig.Tools.LoadConfig(exeDir + "Config.xml");
            }
            WriteDb = true;
            WriteMny = true;
        }

        /// <summary>
        /// Each transaction of each list receives this object plus the bank id, branch id and
        /// account id of its statement; for credit card statements the first two are empty strings.
        /// </summary>
        public void Normalize()
        {
            if (Config != null)
            {
                for (int i = 0; i < Items.Length; i++)
                {
                    for (int j = 0; j < GetStmtrsLength(i); j++)
                    {
                        BankTransactionList btl = GetBankTransactionList(i, j);
                        // A null list, such as one for an out-of-range response index, is skipped.
                        if (btl != null)
                        {
                            foreach (StatementTransaction trn in btl.STMTTRN)
                            {
                                trn.Normalize(this, GetBankId(i, j), GetBranchId(i, j), GetAcctId(i, j));
                            }
                        }
                    }
                }
            }
        }
        // Serialize to a text writer
        public void Serialize(TextWriter sw)
        {
            // Config, the connection and the two flags are marked XmlIgnore, so only Items is
            // written, each set under the element name mapped to its type.
            XmlSerializer serializer = new XmlSerializer(typeof(OfxProtocole));

            serializer.Serialize(sw, this);
        }
        public void Serialize2M2005(TextWriter tw)
        {
            // serialize to a temporary file first, then copy it with the OFX header and a root element without xmlns attributes
            string tempPath = Tools.FileTempPath("xml");
            TextWriter tempo = new StreamWriter(tempPath);
            Serialize(tempo);
            tempo.Flush();
            tempo.Close();

            TextReader tr = new StreamReader(tempPath);
            string lines = "";
            lines = tr.ReadLine();
            // The first line of the temporary file is copied unless it is empty, ahead of the OFX
            // processing instructions.
            if (!lines.Equals(""))
            {
                tw.WriteLine(lines);
            }
            tw.WriteLine("<?OFX OFXHEADER=\"200\" VERSION=\"201\" SECURITY=\"NONE\" OLDFILEUID=\"NONE\" NEWFILEUID=\"NONE\"?>");
            tw.WriteLine("<?xml-stylesheet type=\"text/xsl\" href=\"ofx.xsl\"?>");
            // The second line is read and dropped; the bare <OFX> written next stands in for it.
            lines = tr.ReadLine();
            tw.WriteLine("<OFX>");
            lines = tr.ReadLine();
            // The copy runs to the closing tag alone on its own line, or to the end of the file.
            while (lines != null && !lines.Equals("</OFX>"))
            {
                tw.WriteLine(lines);
                lines = tr.ReadLine();
            }
            // Written once after the loop, which stops before copying a closing tag, so the output
            // ends with exactly one.
            tw.WriteLine("</OFX>");
            tw.Flush();
            // The reader is closed before File.Delete, because Windows will not delete a file that
            // is still open for reading.
            tr.Close();
            File.Delete(tempPath);

        }



    }
}
