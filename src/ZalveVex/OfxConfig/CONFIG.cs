/*
 * Holds a configuration document that XmlSerializer maps to and from an unqualified root element
 * with a VERSION value and an ACCOUNTS list of ACCOUNT entries. Callers find an entry in one of
 * two ways. GetIndex matches bank, branch and account identifiers. GetCsv finds the first entry
 * with column settings. Both return an index into ACCOUNTS, not the entry itself, and -1 when
 * nothing matches.
 */
using System.Xml.Serialization;
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
namespace ZalveVex.OfxConfig
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class CONFIG
    {

        private string vERSIONField;

        private CONFIGACCOUNT[] aCCOUNTSField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VERSION
        {
            get
            {
                return this.vERSIONField;
            }
            set
            {
                this.vERSIONField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ACCOUNT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public CONFIGACCOUNT[] ACCOUNTS
        {
            get
            {
                return this.aCCOUNTSField;
            }
            set
            {
                this.aCCOUNTSField = value;
            }
        }

        /// <summary>
        /// Written as the schema-instance noNamespaceSchemaLocation attribute on the root, so each
        /// saved file names its schema file; every new instance starts with the default shown.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("noNamespaceSchemaLocation", Namespace="http://www.w3.org/2001/XMLSchema-instance")]
        public string noNamespaceSchemaLocation = "Config.xsd";

        /// <summary>
        /// Scans entries in array order and returns the first one that fits any of the six patterns
        /// below, with %DEFAULT% acting as a wildcard, so an early wildcard entry wins over a later
        /// exact one. Example: entries [(B1,%DEFAULT%,%DEFAULT%),(B1,R1,A1)] with (B1,R1,A1)
        /// returns 0. Combinations not listed, such as a given branch with a wildcard account,
        /// never match.
        /// </summary>
        public int GetIndex(string bankid, string branchid, string acctid)
        {

            for(int i=0;i<ACCOUNTS.Length;i++)
            {
                CONFIGACCOUNT itm = ACCOUNTS[i];
                if (itm.BANKID == "%DEFAULT%" && itm.BRANCHID == "%DEFAULT%" && itm.ACCTID == "%DEFAULT%")
                {
                    return i;
                }
                if(itm.BANKID=="%DEFAULT%" && itm.BRANCHID=="%DEFAULT%" && itm.ACCTID==acctid)
                {
                    return i;
                }
                if (itm.BANKID == bankid && itm.BRANCHID == "%DEFAULT%" && itm.ACCTID == "%DEFAULT%")
                {
                    return i;
                }
                if (itm.BANKID == "%DEFAULT%" && itm.BRANCHID == branchid && itm.ACCTID == acctid)
                {
                    return i;
                }
                if (itm.BANKID == bankid && itm.BRANCHID=="%DEFAULT%" && itm.ACCTID == acctid)
                {
                    return i;
                }
                if (itm.BANKID == bankid && itm.BRANCHID == branchid && itm.ACCTID == acctid)
                {
                    return i;
                }

            }
            return -1;


        }
        /// <summary>
        /// Returns the index of the first entry whose COLS is set, or -1 when no entry has one.
        /// </summary>
        public int GetCsv()
        {

            for (int i = 0; i < ACCOUNTS.Length; i++)
            {
                CONFIGACCOUNT itm = ACCOUNTS[i];
                if (itm.COLS != null)
                {
                    return i;
                }

            }
            return -1;


        }
    }
}
