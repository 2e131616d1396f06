/*
 * Holds OFX response data as XML-serializable classes and fills them from a line-oriented text
 * reader, where each trimmed line is matched with Tools.rx and dispatched on the match's 'code'
 * group until the matching closing tag or the end of the stream. SignonResponse hands the same
 * reader to Status when it meets STATUS, so the nested block is consumed before the outer loop
 * resumes. ReadOfcOfx fills a StatementTransaction. AfNorm and Normalize rewrite that transaction:
 * they apply mapping rules to CHECKNUM, MEMO, NAME_PAYEE and TRNTYPE, and they build a FITID when
 * the current one is missing or not in their own generated form. SetOleDbCommand binds the
 * transaction's fields to the parameters named in the SQL text from GetQueryInsert or
 * GetQueryUpdate.
 */
using System;
using System.Xml.Serialization;
using ZalveVex.Ofx;

namespace ZalveVex.Ofx
{
    /// <summary>
    /// Root of the message-set hierarchy; the XmlInclude attribute tells XmlSerializer about the
    /// derived response type, so a member typed as this base can be written and read as that
    /// subclass.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AbstractResponseMessageSet))]
    public abstract class AbstractTopLevelMessageSet
    {
        protected AbstractTopLevelMessageSet()
        {
        }
    }

    /// <summary>
    /// Intermediate base whose XmlInclude list registers the three concrete response message sets
    /// with XmlSerializer, which needs them to handle members declared with a base type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CreditcardResponseMessageSetV1))]
    [XmlInclude(typeof(SignonResponseMessageSetV1))]
    [XmlInclude(typeof(BankResponseMessageSetV1))]
    public abstract class AbstractResponseMessageSet : AbstractTopLevelMessageSet
    {
        protected AbstractResponseMessageSet()
        {
        }
    }

    /// <summary>
    /// Wraps one SignonResponse under the SONRS element name.
    /// </summary>
    [Serializable]
    public class SignonResponseMessageSetV1 : AbstractResponseMessageSet
    {
        private SignonResponse sONRSField;

        /// <remarks/>
        public SignonResponse SONRS
        {
            get
            {
                return this.sONRSField;
            }
            set
            {
                this.sONRSField = value;
            }
        }

        /// <summary>
        /// Creates the SignonResponse up front, so SONRS on a new instance is not null unless a
        /// caller assigns null.
        /// </summary>
        public SignonResponseMessageSetV1()
        {
            this.sONRSField = new SignonResponse();
        }
    }


    /// <summary>
    /// Signon reply fields kept as raw strings, except the converted LANGUAGE and the nested
    /// STATUS; ReadOfx fills them from text.
    /// </summary>
    [Serializable]
    public class SignonResponse
    {
        /// <summary>
        /// Stays null until a STATUS tag is read or a caller assigns one; ReadOfx creates it on
        /// demand.
        /// </summary>
        private Status sTATUSField;
        private string dTSERVERField;
        private LanguageEnum lANGUAGEField;
        private string dTPROFUPField;
        private string dTACCTUPField;

        /// <remarks/>
        public Status STATUS
        {
            get
            {
                return this.sTATUSField;
            }
            set
            {
                this.sTATUSField = value;
            }
        }

        /// <remarks/>
        public string DTSERVER
        {
            get
            {
                return this.dTSERVERField;
            }
            set
            {
                this.dTSERVERField = value;
            }
        }

        /// <remarks/>
        public LanguageEnum LANGUAGE
        {
            get
            {
                return this.lANGUAGEField;
            }
            set
            {
                this.lANGUAGEField = value;
            }
        }

        /// <remarks/>
        public string DTPROFUP
        {
            get
            {
                return this.dTPROFUPField;
            }
            set
            {
                this.dTPROFUPField = value;
            }
        }

        /// <remarks/>
        public string DTACCTUP
        {
            get
            {
                return this.dTACCTUPField;
            }
            set
            {
                this.dTACCTUPField = value;
            }
        }

        /// <summary>
        /// Reads the SONRS lines until "/SONRS" or the end of the stream.
        /// </summary>
        public void ReadOfx(System.IO.TextReader rstr)
        {
            bool end = false;
            string line;

            // Checking Peek before ReadLine stops the loop at end of stream, where ReadLine would
            // return null and the Trim call could not run, so a missing /SONRS simply ends the
            // read.
            while (rstr.Peek() != -1 && !end)
            {
                line = rstr.ReadLine().Trim();
                System.Text.RegularExpressions.Match m = Tools.rx.Match(line);
                // Lines that do not match are skipped without error.
                if (m.Success == true)
                {
                    switch (m.Groups["code"].Value)
                    {
                        case "/SONRS": end = true;
                            break;
                        case "STATUS":
                            // A repeated STATUS block updates the same Status object rather than
                            // replacing it, so fields absent from the later block keep their
                            // earlier values.
                            if (STATUS == null)
                                STATUS = new Status();
                            // Status.ReadOfx reads from this same reader up to /STATUS, so the
                            // nested block's lines are consumed before this loop continues.
                            STATUS.ReadOfx(rstr);
                            break;
                        case "DTSERVER": DTSERVER = m.Groups["value"].Value;
                            break;
                        // The LANGUAGE text is converted by Tools.StringToLanEnum, while the three
                        // date fields here are kept as the unparsed tag text.
                        case "LANGUAGE": LANGUAGE = Tools.StringToLanEnum(m.Groups["value"].Value);
                            break;
                        case "DTPROFUP": DTPROFUP = m.Groups["value"].Value;
                            break;
                        case "DTACCTUP": DTACCTUP = m.Groups["value"].Value;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Status block of a response: a numeric code, a severity and an optional message.
    /// </summary>
    [Serializable]
    public class Status
    {
        private int cODEField;
        private SeverityEnum sEVERITYField;
        private string mESSAGEField;

        /// <remarks/>
        public int CODE
        {
            get
            {
                return this.cODEField;
            }
            set
            {
                this.cODEField = value;
            }
        }

        /// <remarks/>
        public SeverityEnum SEVERITY
        {
            get
            {
                return this.sEVERITYField;
            }
            set
            {
                this.sEVERITYField = value;
            }
        }

        /// <remarks/>
        public string MESSAGE
        {
            get
            {
                return this.mESSAGEField;
            }
            set
            {
                this.mESSAGEField = value;
            }
        }


        /// <summary>
        /// Defaults to CODE 0 with INFO severity; these values remain when a block lacks those
        /// tags.
        /// </summary>
        public Status()
        {
            this.cODEField = 0;
            this.sEVERITYField = SeverityEnum.INFO;
        }
        /// <summary>
        /// Same loop pattern as SignonResponse.ReadOfx, ending at /STATUS or at end of stream.
        /// </summary>
        public void ReadOfx(System.IO.TextReader rstr)
        {
            bool end = false;
            string line;

            while (rstr.Peek() != -1 && !end)
            {
                line = rstr.ReadLine().Trim();
                System.Text.RegularExpressions.Match m = Tools.rx.Match(line);
                if (m.Success == true)
                {
                    switch (m.Groups["code"].Value)
                    {
                        case "/STATUS": end = true;
                            break;
                        // Convert.ToInt16 limits CODE to -32768..32767 even though the property is
                        // an int; the value text has to be an integer in that range for Convert to
                        // accept it.
                        case "CODE": CODE = Convert.ToInt16(m.Groups["value"].Value);
                            break;
                        case "MESSAGE": MESSAGE = m.Groups["value"].Value;
                            break;
                        case "SEVERITY": SEVERITY = Tools.StringToSevEnum(m.Groups["value"].Value);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// One statement transaction. Most fields hold the raw tag text, and typed values come from the
    /// Get helpers when they are needed.
    /// </summary>
    [Serializable]
    public class StatementTransaction
    {
        private TransactionEnum tRNTYPEField;
        private string dTPOSTEDField;
        private string dTUSERField;
        private string dTAVAILField;
        private string tRNAMTField;
        private string fITIDField;
        private string cORRECTFITIDField;
        private CorrectiveActionEnum cORRECTACTIONField;
        private string sRVRTIDField;
        private string cHECKNUMField;
        private string rEFNUMField;
        private string sICField;
        private string pAYEEIDField;
        /// <summary>
        /// Holds a Payee, a string or null; NAME_PAYEE decides how to return it by runtime type.
        /// </summary>
        private object nNamePayeeField;
        private AbstractAccount cCACCTTObANKACCTTOField;
        private string mEMOField;
        private Currency oRIGCURRENCYcURRENCYField;
        /// <summary>
        /// Records which of ORIGCURRENCY or CURRENCY the currency member is written as, through the
        /// XmlChoiceIdentifier on ORIGCURRENCY_CURRENCY.
        /// </summary>
        private ORIGCURRENCY_CURRENCYChoiceType oRIGCURRENCYcURRENCYElementName;


        /// <remarks/>
        public TransactionEnum TRNTYPE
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

        /// <remarks/>
        public string DTPOSTED
        {
            get
            {
                return this.dTPOSTEDField;
            }
            set
            {
                this.dTPOSTEDField = value;
            }
        }

        /// <remarks/>
        public string DTUSER
        {
            get
            {
                return this.dTUSERField;
            }
            set
            {
                this.dTUSERField = value;
            }
        }

        /// <remarks/>
        public string DTAVAIL
        {
            get
            {
                return this.dTAVAILField;
            }
            set
            {
                this.dTAVAILField = value;
            }
        }

        /// <remarks/>
        public string TRNAMT
        {
            get
            {
                return this.tRNAMTField;
            }
            set
            {
                this.tRNAMTField = value;
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        public string CORRECTFITID
        {
            get
            {
                return this.cORRECTFITIDField;
            }
            set
            {
                this.cORRECTFITIDField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public CorrectiveActionEnum CORRECTACTION
        {
            get
            {
                return this.cORRECTACTIONField;
            }
            set
            {
                this.cORRECTACTIONField = value;
            }
        }

        /// <remarks/>
        public string SRVRTID
        {
            get
            {
                return this.sRVRTIDField;
            }
            set
            {
                this.sRVRTIDField = value;
            }
        }

        /// <remarks/>
        public string CHECKNUM
        {
            get
            {
                // Reads are capped at 12 characters while the stored value stays full length, so a
                // stored 123456789012345 reads back as 123456789012. Readers of the property,
                // including SetOleDbCommand and the ID builders, see the capped form.
                if (cHECKNUMField!=null)
                    if (cHECKNUMField.Length > 12)
                        return cHECKNUMField.Substring(0, 12);
                return this.cHECKNUMField;
            }
            set
            {
                this.cHECKNUMField = value;
            }
        }

        /// <remarks/>
        public string REFNUM
        {
            get
            {
                return this.rEFNUMField;
            }
            set
            {
                this.rEFNUMField = value;
            }
        }

        /// <remarks/>
        public string SIC
        {
            get
            {
                return this.sICField;
            }
            set
            {
                this.sICField = value;
            }
        }

        /// <remarks/>
        public string PAYEEID
        {
            get
            {
                return this.pAYEEIDField;
            }
            set
            {
                this.pAYEEIDField = value;
            }
        }

        /// <remarks/>
        [XmlElement("PAYEE", typeof(Payee))]
        [XmlElement("NAME", typeof(string))]
        public object NAME_PAYEE
        {
            // XmlSerializer writes this member as a PAYEE element when it holds a Payee and as
            // NAME when it holds a string, and reads either element back into it.
            get
            {
                // A Payee or null is returned unchanged; any other value is cast to string and
                // capped at 32 characters, so a 40-character name reads back as its first 32.
                // Because of the cast, only a Payee, a string or null can be read back here.
                if (this.nNamePayeeField is Payee)
                    return this.nNamePayeeField;
                if (this.nNamePayeeField==null)
                    return this.nNamePayeeField;
                string n = (string)this.nNamePayeeField;
                if (n.Length > 32)
                    return n.Substring(0, 32);
                return this.nNamePayeeField;
            }
            set
            {
                this.nNamePayeeField = value;
            }
        }

        /// <remarks/>
        [XmlElement("CCACCTTO", typeof(CreditCardAccount))]
        [XmlElement("BANKACCTTO", typeof(BankAccount))]
        public AbstractAccount CCACCTTO_BANKACCTTO
        {
            // The element written is CCACCTTO or BANKACCTTO, according to whether the value is a
            // CreditCardAccount or a BankAccount.
            get
            {
                return this.cCACCTTObANKACCTTOField;
            }
            set
            {
                this.cCACCTTObANKACCTTOField = value;
            }
        }

        /// <remarks/>
        public string MEMO
        {
            get
            {
                return this.mEMOField;
            }
            set
            {
                this.mEMOField = value;
            }
        }

        /// <remarks/>
        [XmlElement("ORIGCURRENCY", typeof(Currency))]
        [XmlElement("CURRENCY", typeof(Currency))]
        [XmlChoiceIdentifier("ORIGCURRENCY_CURRENCYElementName")]
        public Currency ORIGCURRENCY_CURRENCY
        {
            // Both element names map to the same Currency type, so the serializer cannot choose by
            // type; it uses the ORIGCURRENCY_CURRENCYElementName value named by
            // XmlChoiceIdentifier, which has to be set together with this one.
            get
            {
                return this.oRIGCURRENCYcURRENCYField;
            }
            set
            {
                this.oRIGCURRENCYcURRENCYField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public ORIGCURRENCY_CURRENCYChoiceType ORIGCURRENCY_CURRENCYElementName
        {
            // Marked XmlIgnore, so it is not written as an element of its own; it only selects the
            // element name for ORIGCURRENCY_CURRENCY.
            get
            {
                return this.oRIGCURRENCYcURRENCYElementName;
            }
            set
            {
                this.oRIGCURRENCYcURRENCYElementName = value;
            }
        }

        /// <summary>
        /// Converts TRNAMT with Tools.StringToDouble; a missing amount yields 0 instead.
        /// </summary>
        public double GetTrnAmt()
        {
            if (this.TRNAMT != null)
                return Tools.StringToDouble(this.TRNAMT);
            return 0;
        }
        /// <summary>
        /// When DTPOSTED is absent, the current local time is returned, and it is read again on
        /// each call, so two calls can return different values.
        /// </summary>
        public DateTime GetDtPosted()
        {
            if (this.DTPOSTED != null)
                return Tools.StringToDateTime(this.DTPOSTED);
            return  DateTime.Now;
        }

        /// <summary>
        /// Falls back to DateTime.Now in the same way as GetDtPosted when DTAVAIL is missing.
        /// </summary>
        public DateTime GetDtAvail()
        {
            if (this.DTAVAIL != null)
                return Tools.StringToDateTime(this.DTAVAIL);
            return DateTime.Now;
        }

        /// <summary>
        /// SetOleDbCommand checks DTUSER for null itself and binds DBNull, so this DateTime.Now
        /// fallback never reaches that parameter.
        /// </summary>
        public DateTime GetDtUser()
        {
            if (this.DTUSER != null)
                return Tools.StringToDateTime(this.DTUSER);
            return DateTime.Now;
        }
        
        /// <summary>
        /// SQL for a new STMTTRN row; its twelve @ placeholders appear in the same order as the
        /// parameters that SetOleDbCommand adds.
        /// </summary>
        public string GetQueryInsert()
        {
            return "insert into STMTTRN (BANKACCTFROM, FITID, TRNTYPE, DTPOSTED, DTUSER, DTAVAIL, TRNAMT, " +
            "CHECKNUM, SIC, NAME, [MEMO], DTUPD) VALUES (@BANKACCTFROM, @FITID, @TRNTYPE, @DTPOSTED, @DTUSER, " +
            "@DTAVAIL, @TRNAMT, @CHECKNUM, @SIC, @NAME, @MEMO, @DTUPD)";
        }

        public string GetQueryUpdate()
        {
            return "update STMTTRN set BANKACCTFROM=@BANKACCTFROM, FITID=@FITID, TRNTYPE=@TRNTYPE, " + 
            "DTPOSTED=@DTPOSTED, DTUSER=@DTUSER, DTAVAIL=@DTAVAIL, TRNAMT=@TRNAMT, CHECKNUM=@CHECKNUM, " + 
            "SIC=@SIC, NAME=@NAME, [MEMO]=@MEMO, DTUPD=@DTUPD WHERE (((STMTTRN.FITID)=@FITID));";
        }

        /// <summary>
        /// Adds parameters to a command supplied by the caller. It neither sets the command text
        /// nor clears existing parameters, so a second call on the same command adds a second set.
        /// </summary>
        public void SetOleDbCommand(System.Data.OleDb.OleDbCommand myCommand)
        {
            // When FITID is missing, a key is derived from the record, with no separators: the
            // type as an int, DTPOSTED, the amount without '.', the name and at most 100 memo
            // characters. For type value n, DTPOSTED D, TRNAMT -12.50, NAME SHOP and no memo, the
            // key is nD-1250SHOP. TRNAMT has to be set for this branch.
            string _idfit = "";
            if (this.FITID == null)
            {
                _idfit = ((int)this.TRNTYPE).ToString() + this.DTPOSTED + this.TRNAMT.Replace(".", "");
                if (this.NAME_PAYEE != null)
                    _idfit += this.NAME_PAYEE.ToString();
                if (this.MEMO != null)
                    _idfit += (this.MEMO.Length > 100) ? this.MEMO.Substring(0, 100) : this.MEMO;
            }
            else
                _idfit = this.FITID;

                // OLE DB matches parameters to placeholders by position, not by name, so the Add
                // order has to follow the placeholder order in the SQL text; BANKACCTFROM is
                // always bound as 1.
                myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@BANKACCTFROM", 1));
                myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@FITID", _idfit));
                myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@TRNTYPE", this.TRNTYPE));
                // DTPOSTED is always bound; GetDtPosted supplies the current time when the tag was
                // absent, while the optional fields below become DBNull instead.
                myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@DTPOSTED", this.GetDtPosted()));

                // Nullable columns receive System.Convert.DBNull rather than a fallback value, so
                // a missing DTUSER or DTAVAIL is stored as NULL, not as the current time.
                if (this.DTUSER != null)
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@DTUSER", this.GetDtUser()));
                else
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@DTUSER", System.Convert.DBNull));

                if (this.DTAVAIL != null)
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@DTAVAIL", this.GetDtAvail()));
                else
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@DTAVAIL", System.Convert.DBNull));
                
                myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@TRNAMT", this.GetTrnAmt()));

                // CHECKNUM is read through its getter, so at most 12 characters are bound.
                if (this.CHECKNUM != null)
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CHECKNUM", this.CHECKNUM));
                else
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CHECKNUM", System.Convert.DBNull));

                if (this.SIC != null)
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SIC", this.SIC));
                else
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SIC", System.Convert.DBNull));

                // NAME_PAYEE is bound as the object it holds; when that is a string, it is already
                // capped at 32 characters.
                if (this.NAME_PAYEE != null)
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@NAME", this.NAME_PAYEE));
                else
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@NAME", System.Convert.DBNull));

                if (this.MEMO != null)
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@MEMO", this.MEMO));
                else
                    myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@MEMO", System.Convert.DBNull));

                // DTUPD is today's date as ToShortDateString text, whose format follows the
                // current culture.
                myCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@DTUPD", System.DateTime.Now.ToShortDateString())); 
            
        }

        /// <summary>
        /// Substring search used by the name rules. It tries each start position from 0 to
        /// val.Length - info.Length and stops at the first equal slice; for name ABCD and info BC,
        /// positions 0 to 2 are tried and position 1 matches. A null name, or an info longer than
        /// the name, gives false, and NAME_PAYEE has to hold a string for the cast.
        /// </summary>
        private bool NameContains(string info)
        {
            bool find = false;
            if (this.NAME_PAYEE == null)
                return find;
            string val = (string)this.NAME_PAYEE;
            if (val.Length < info.Length)
                return false;
            for (int i = 0; (!find && i <= (val.Length - info.Length)); ++i)
            {
                if (info.Equals(val.Substring(i, info.Length)))
                    find = true;
            }
            return find;
        }

        /// <summary>
        /// Normalises the transaction with the static Tools rule collections. It first rebuilds
        /// FITID if needed, using the values as read. It then fills CHECKNUM and MEMO from
        /// Tools.Fit2ChkCollection and Tools.Name2MemoCollection, turns a name starting with CHQ.
        /// into a check, and finally applies Fit2ChkCollection again, keyed on _id.
        /// </summary>
        public void AfNorm()
        {
            string _id="";
            bool _change = false;
            // FITID is parsed to decide whether it is already in the generated form built below,
            // whose first part equals String2Cs of its second part; such an ID is left alone, so
            // repeated calls keep the same FITID.
            if (FITID != null)
            {
                string[] fitp = FITID.Split(' ');
                // A multi-part FITID that fails the check keeps only its first space-separated
                // part as _id, so ABC 123 gives ABC, while a single-part FITID such as ABC becomes
                // _id whole.
                if (fitp.Length > 1)
                {
                    if (fitp[0] != Tools.String2Cs(fitp[1]))
                    {
                        _change = true;
                        _id = fitp[0];
                    }
                    else
                        _change = false;
                }
                else
                {
                    _change = true;
                    _id = fitp[0];
                }
            }
            else
                _change = true;
            // A null FITID also forces regeneration, with _id left empty here and replaced by
            // 00000000 below.
            if (_change == true)
            {
                if (_id == "")
                    _id = "00000000";
                string _stringid = "";
                // Fields are joined with @ so that empty optional fields keep their positions, and
                // TRNAMT has to be non-null. For _id ABC, type value n, DTPOSTED D, TRNAMT -12.50,
                // NAME SHOP and no other optional field, the joined string is
                // ABC@n@D@-1250@@@@SHOP@.
                _stringid = _id + "@";
                int trnType = (int)this.TRNTYPE;
                _stringid += trnType + "@" + this.DTPOSTED + "@" + this.TRNAMT.Replace(".", "") + "@";
                if (this.CHECKNUM != null)
                    _stringid += this.CHECKNUM;
                _stringid += "@";
                if (this.REFNUM != null)
                     _stringid += this.REFNUM;
                _stringid += "@";
                if (this.PAYEEID != null)
                    _stringid += this.PAYEEID;
                _stringid += "@";
                if (this.NAME_PAYEE != null)
                    _stringid +=  this.NAME_PAYEE;
                _stringid += "@";
                if (this.MEMO != null)
                    _stringid += this.MEMO;
                string checksum = Tools.String2Cs(_stringid);
                // The new FITID has five space-separated parts: String2Cs of the String2Cs result,
                // that result, _id, DTPOSTED and the amount without '.'. The first two parts are
                // what the test above recognises on the next call.
                FITID = Tools.String2Cs(checksum) + " " + checksum + " " + _id + " " + this.DTPOSTED + " " + this.TRNAMT.Replace(".", "");
            }
            // Runs only when no CHECKNUM was read. Each entry whose Code is a prefix of the
            // current FITID sets CHECKNUM, so a later matching entry overrides an earlier one. A
            // %DEFAULT% entry applies only if CHECKNUM is still null when it is reached, so its
            // position matters; a Valuec of %TRNTYPE% stores the type name instead.
            if ((this.CHECKNUM == null) && (Tools.Fit2ChkCollection != null))
            {
                foreach(Tools.Traduction z in Tools.Fit2ChkCollection)
                {
                    if (this.FITID.Substring(0,z.Code.Length).Equals(z.Code))
                    {
                        if (z.Valuec.Equals("%TRNTYPE%"))
                            this.CHECKNUM = this.TRNTYPE.ToString();
                        else
                            this.CHECKNUM = z.Valuec;
                    }
                    else if (z.Code.Equals("%DEFAULT%") && this.CHECKNUM == null)
                    {
                        if (z.Valuec.Equals("%TRNTYPE%"))
                            this.CHECKNUM = this.TRNTYPE.ToString();
                        else
                            this.CHECKNUM = z.Valuec;
                    }
                }
            }
            // Runs only when there is a name and no memo was read. An entry whose Code occurs in
            // the name moves the name into MEMO and puts Valuec into NAME_PAYEE. The loop does not
            // stop there, so later entries test the replaced name. A %DEFAULT% entry fills MEMO
            // only while it is null: %NAME% copies the name, %TRNTYPE% stores the type name, and
            // any other value is stored literally.
            if ((this.MEMO == null) && (this.NAME_PAYEE != null) && (Tools.Name2MemoCollection != null))
            {
                foreach (Tools.Traduction z in Tools.Name2MemoCollection)
                {
                    if (NameContains(z.Code))
                    {
                        this.MEMO = (string)this.NAME_PAYEE;
                        this.NAME_PAYEE = z.Valuec;
                    }
                    else if (z.Code.Equals("%DEFAULT%"))
                    {
                      if (this.MEMO==null)  
                        switch(z.Valuec)
                        {
                            case "%NAME%":
                                this.MEMO = (string)this.NAME_PAYEE;
                                break;
                            case "%TRNTYPE%":
                                this.MEMO = this.TRNTYPE.ToString();
                                break;
                            default:
                                this.MEMO = z.Valuec;
                                break;
                        }

                    }
                }
            }
            
            // A name starting with CHQ. turns the transaction into a CHECK whose number is the
            // rest of the name, so CHQ.1234567 gives CHECKNUM 1234567. The early return skips the
            // second Fit2ChkCollection pass, and since FITID was already built, the ID keeps the
            // earlier type and check number.
            string name = (string)this.NAME_PAYEE;
            if (name != null && name.StartsWith("CHQ."))
            {
                this.CHECKNUM = name.Substring(4, name.Length - 4);
                this.TRNTYPE = Ofx.TransactionEnum.CHECK;
                return;
            }

            // This second pass is keyed on _id rather than on the FITID prefix, and it runs even
            // when CHECKNUM is already set, so a matching entry overwrites it. _id is 00000000
            // after a null FITID and empty when FITID was already in generated form; in the empty
            // case, only an entry with an empty Code or a %DEFAULT% entry can apply.
            if (Tools.Fit2ChkCollection != null)
            {
                foreach (Tools.Traduction z in Tools.Fit2ChkCollection)
                {
                    if (_id.Equals(z.Code))
                    {
                        if (z.Valuec.Equals("%TRNTYPE%"))
                            this.CHECKNUM = this.TRNTYPE.ToString();
                        else
                            this.CHECKNUM = z.Valuec;
                    }
                    else if (z.Code.Equals("%DEFAULT%") && this.CHECKNUM == null)
                    {
                        if (z.Valuec.Equals("%TRNTYPE%"))
                            this.CHECKNUM = this.TRNTYPE.ToString();
                        else
                            this.CHECKNUM = z.Valuec;
                    }
                }
            }
        }

        /// <summary>
        /// Normalises the transaction against the per-account rules in ofx.Config instead of the
        /// static Tools collections. Unlike AfNorm, it applies the rules first and builds FITID
        /// afterwards, so a generated ID reflects the rewritten type, check number, name and memo.
        /// </summary>
        public void Normalize(OfxProtocole ofx, string bankid, string branchid, string acctid)
        {
            string _id = ""; 
            bool _change = false;
            // Same FITID test as in AfNorm. _id is still empty when FITID is null or already
            // generated, and that empty value is what GetFit2Chk receives.
            if (FITID != null)
            {
                string[] fitp = FITID.Split(' ');
                if (fitp.Length > 1)
                {
                    if (fitp[0] != Tools.String2Cs(fitp[1]))
                    {
                        _change = true;
                        _id = fitp[0];
                    }
                    else
                        _change = false;
                }
                else
                {
                    _change = true;
                    _id = fitp[0];
                }
            }
            else
                _change = true;

            // A negative index skips all account rules, leaving only the FITID step.
            int index = ofx.Config.GetIndex(bankid, branchid, acctid);                                            
            if (index >= 0)
            {
                ZalveVex.OfxConfig.CONFIGACCOUNTFit2ChkFIT f2c = ofx.Config.ACCOUNTS[index].GetFit2Chk(_id);
                // When there is a rule for _id, a TRNTYPE other than %TRNTYPE% replaces the type,
                // and CHECKNUM is always overwritten. It becomes the type name, taken after that
                // replacement, when the rule's CHECKNUM is %TRNTYPE%; otherwise it becomes the
                // rule's CHECKNUM text.
                if (f2c != null)
                {
                    //Le type d'operation                    
                    if (f2c.TRNTYPE != "%TRNTYPE%")
                        this.TRNTYPE = Tools.StringToTrnEnum(f2c.TRNTYPE);

                    //Le numero de piece
                    if (f2c.CHECKNUM == "%TRNTYPE%")
                        this.CHECKNUM = TRNTYPE.ToString();
                    else
                        this.CHECKNUM = f2c.CHECKNUM;
                }
                // Only the first Name2Memo entry whose NAME occurs in the transaction name, or
                // whose NAME is %DEFAULT%, is applied, because setting i to the array length ends
                // the loop. Entry order therefore decides precedence, and a %DEFAULT% entry placed
                // early wins over later specific ones.
                if (ofx.Config.ACCOUNTS[index].Name2Memo != null)
                {
                    for (int i = 0; i < ofx.Config.ACCOUNTS[index].Name2Memo.Length; i++)
                    {
                        if (this.NameContains(ofx.Config.ACCOUNTS[index].Name2Memo[i].NAME) || (ofx.Config.ACCOUNTS[index].Name2Memo[i].NAME=="%DEFAULT%"))
                        {
                            //Le memo de operation
                            if (this.MEMO == null)
                            {
                                // MEMO is filled only when it is absent. %NAME% copies the current
                                // name through ToString, which leaves MEMO null when there is no
                                // name; any other value is stored as given.
                                if (ofx.Config.ACCOUNTS[index].Name2Memo[i].MEMO == "%NAME%")
                                {
                                    if (this.NAME_PAYEE != null)
                                        this.MEMO = this.NAME_PAYEE.ToString();
                                }
                                else
                                    this.MEMO = ofx.Config.ACCOUNTS[index].Name2Memo[i].MEMO;
                            }

                            //Le nom du tiers
                            if (ofx.Config.ACCOUNTS[index].Name2Memo[i].NAMENEW != "%NAME%")
                                this.NAME_PAYEE = ofx.Config.ACCOUNTS[index].Name2Memo[i].NAMENEW;

                            // As with NAMENEW just above, %TRNTYPE% keeps the current type, and
                            // any other text is converted by Tools.StringToTrnEnum.
                            if (ofx.Config.ACCOUNTS[index].Name2Memo[i].TRNTYPE != "%TRNTYPE%")
                                this.TRNTYPE = Tools.StringToTrnEnum(ofx.Config.ACCOUNTS[index].Name2Memo[i].TRNTYPE);

                            //Numero de cheque
                            if ((this.CHECKNUM == null) && (this.TRNTYPE == TransactionEnum.CHECK) && (this.MEMO != null) && (this.MEMO.ToUpper().StartsWith(ofx.Config.ACCOUNTS[index].Name2Memo[i].NAME)))
                            {
                                // Takes the memo text after the entry's NAME as the check number
                                // and clears the name. MEMO is upper-cased for the test but NAME
                                // is not, so only an upper-case NAME can match; for NAME CHK and
                                // MEMO chk 0042, the number is ' 0042' with its leading space.
                                this.CHECKNUM = this.MEMO.Substring(ofx.Config.ACCOUNTS[index].Name2Memo[i].NAME.Length);
                                this.NAME_PAYEE = null;
                            }

                            // Ends the for loop after this first matching entry.
                            i = ofx.Config.ACCOUNTS[index].Name2Memo.Length;
                        }
                    }

                }
            }

            // Same ID construction as in AfNorm, now run on the rewritten fields; for example, a
            // name cleared by the check rule drops out of the joined string.
            if (_change == true)
            {
                if (_id == "")
                    _id = "00000000";
                string _stringid = "";
                _stringid = _id + "@";
                int trnType = (int)this.TRNTYPE;
                _stringid += trnType + "@" + this.DTPOSTED + "@" + this.TRNAMT.Replace(".", "") + "@";
                if (this.CHECKNUM != null)
                    _stringid += this.CHECKNUM;
                _stringid += "@";
                if (this.REFNUM != null)
                     _stringid += this.REFNUM;
                _stringid += "@";
                if (this.PAYEEID != null)
                    _stringid += this.PAYEEID;
                _stringid += "@";
                if (this.NAME_PAYEE != null)
                    _stringid +=  this.NAME_PAYEE;
                _stringid += "@";
                if (this.MEMO != null)
                    _stringid += this.MEMO;
                string checksum = Tools.String2Cs(_stringid);
                // Produces the five-part form that the FITID test above recognises on a later
                // call.
                FITID = Tools.String2Cs(checksum) + " " + checksum + " " + _id + " " + this.DTPOSTED + " " + this.TRNAMT.Replace(".", "");
            }
        }

        /// <summary>
        /// Fills this transaction from the lines of one STMTTRN block, stopping at /STMTTRN or at
        /// end of stream. Unlike the signon readers, it maps each tag through a lookup table to an
        /// OfcCode value and switches on that, and it accepts TRNTYPE values either as numeric
        /// codes or as text.
        /// </summary>
        public void ReadOfcOfx(System.IO.TextReader rstr)
        {
            string line;

            // Both lookup tables are static, built on the first call and reused by later calls on
            // any instance; each is tested separately, so either can be built on its own.
            if (OfcTables.TrnTypeCodes == null)
            {
                // Maps the numeric TRNTYPE codes 0 to 12 to their OfcCode members; 28 is the
                // initial capacity and 0.5 the load factor.
                System.Collections.Hashtable trnTypeCodes = new System.Collections.Hashtable(28, 0.5f);

                trnTypeCodes.Add("0", (int)OfcCode.TRNTYPE_Crédito_0);
                trnTypeCodes.Add("1", (int)OfcCode.TRNTYPE_Débito_1);
                trnTypeCodes.Add("2", (int)OfcCode.TRNTYPE_Débito_Ordinário_2);
                trnTypeCodes.Add("3", (int)OfcCode.TRNTYPE_Taxa_3);
                trnTypeCodes.Add("4", (int)OfcCode.TRNTYPE_Taxa_de_Serviço_4);
                trnTypeCodes.Add("5", (int)OfcCode.TRNTYPE_Depósito_Efetivado_5);
                trnTypeCodes.Add("6", (int)OfcCode.TRNTYPE_Saque_6);
                trnTypeCodes.Add("7", (int)OfcCode.TRNTYPE_Transferência_7);
                trnTypeCodes.Add("8", (int)OfcCode.TRNTYPE_Cheque_8);
                trnTypeCodes.Add("9", (int)OfcCode.TRNTYPE_Pagamento_9);
                trnTypeCodes.Add("10", (int)OfcCode.TRNTYPE_Outros_Númerários_Espécie_10);
                trnTypeCodes.Add("11", (int)OfcCode.TRNTYPE_Depósito_Direto_11);
                trnTypeCodes.Add("12", (int)OfcCode.TRNTYPE_Outros_12);
                OfcTables.TrnTypeCodes = trnTypeCodes;
            }

            if (OfcTables.TagCodes == null)
            {
                // Maps tag names to OfcCode members. CHECKNUM and CHKNUM both map to cases that
                // set the CHECKNUM property.
                System.Collections.Hashtable tagCodes = new System.Collections.Hashtable(38, 0.5f);

                tagCodes.Add("/STMTTRN", (int)OfcCode.close_STMTTRN);
                tagCodes.Add("BANKACCTTO", (int)OfcCode.BANKACCTTO);
                tagCodes.Add("CCACCTTO", (int)OfcCode.CCACCTTO);
                tagCodes.Add("CHECKNUM", (int)OfcCode.CHECKNUM);
                tagCodes.Add("CHKNUM", (int)OfcCode.CHKNUM);
                tagCodes.Add("DTPOSTED", (int)OfcCode.DTPOSTED);
                tagCodes.Add("DTUSER", (int)OfcCode.DTUSER);
                tagCodes.Add("FITID", (int)OfcCode.FITID);
                tagCodes.Add("MEMO", (int)OfcCode.MEMO);
                tagCodes.Add("NAME", (int)OfcCode.NAME_PAYEE);
                tagCodes.Add("PAYEE", (int)OfcCode.PAYEE);
                tagCodes.Add("ORIGCURRENCY", (int)OfcCode.ORIGCURRENCY);
                tagCodes.Add("CURRENCY", (int)OfcCode.CURRENCY);
                tagCodes.Add("PAYEEID", (int)OfcCode.PAYEEID);
                tagCodes.Add("REFNUM", (int)OfcCode.REFNUM);
                tagCodes.Add("SIC", (int)OfcCode.SIC);
                tagCodes.Add("SRVRTID", (int)OfcCode.SRVRTID);
                tagCodes.Add("TRNAMT", (int)OfcCode.TRNAMT);
                tagCodes.Add("TRNTYPE", (int)OfcCode.TRNTYPE);
                OfcTables.TagCodes = tagCodes;
            }

            bool end = false;
            while (rstr.Peek() != -1 && !end)
            {
                
                line = rstr.ReadLine().Trim();
                System.Text.RegularExpressions.Match m = Tools.rx.Match(line);
                if (m.Success)
                {
                    // Tags missing from TagCodes are skipped. BANKACCTTO, CCACCTTO, PAYEE,
                    // ORIGCURRENCY and CURRENCY are in the table but fall to the default case, so
                    // they set nothing, and lines inside those blocks are skipped unless their own
                    // tag is in the table.
                    object tag = OfcTables.TagCodes[m.Groups["code"].Value];
                    if (tag == null)
                        continue;
                    switch ((int)tag)
                    {
                        case (int)OfcCode.close_STMTTRN: end=true;
                            break;
                        case (int)OfcCode.CHECKNUM: this.CHECKNUM = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.CHKNUM: this.CHECKNUM = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.DTPOSTED: this.DTPOSTED = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.DTUSER: this.DTUSER = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.FITID: this.FITID = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.MEMO: this.MEMO = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.NAME_PAYEE: this.NAME_PAYEE = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.PAYEEID: this.PAYEEID = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.REFNUM: this.REFNUM = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.SIC: this.SIC = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.SRVRTID: this.SRVRTID = m.Groups["value"].Value;
                            break;
                        case (int)OfcCode.TRNAMT: this.TRNAMT = m.Groups["value"].Value;
                            // Pads a one-decimal amount, so "12.5" becomes "12.50". Without it,
                            // the amount with '.' removed in the IDs would be "125" instead of
                            // "1250" for the same value. An amount without '.' is kept as it is.
                            if (this.tRNAMTField.IndexOf('.') >= 0 && this.tRNAMTField.IndexOf('.') > (this.tRNAMTField.Length - 3))
                                this.tRNAMTField+="0";
                            break;
                        case (int)OfcCode.TRNTYPE:
                            // A numeric code found in TrnTypeCodes selects the enum value
                            // directly; -1 stands for no entry and sends the raw text to
                            // Tools.StringToTrnEnum instead.
                            object trnCode = OfcTables.TrnTypeCodes[m.Groups["value"].Value];
                            switch (trnCode == null ? -1 : (int)trnCode)
                            {
                                case (int)OfcCode.TRNTYPE_Crédito_0: this.TRNTYPE = Ofx.TransactionEnum.CREDIT;
                                    break;
                                case (int)OfcCode.TRNTYPE_Débito_1: this.TRNTYPE = Ofx.TransactionEnum.DEBIT;
                                    break;
                                case (int)OfcCode.TRNTYPE_Débito_Ordinário_2: this.TRNTYPE = Ofx.TransactionEnum.INT;
                                    break;
                                case (int)OfcCode.TRNTYPE_Taxa_3: this.TRNTYPE = Ofx.TransactionEnum.FEE;
                                    break;
                                case (int)OfcCode.TRNTYPE_Taxa_de_Serviço_4: this.TRNTYPE = Ofx.TransactionEnum.SRVCHG;
                                    break;
                                case (int)OfcCode.TRNTYPE_Depósito_Efetivado_5: this.TRNTYPE = Ofx.TransactionEnum.DEP;
                                    break;
                                case (int)OfcCode.TRNTYPE_Saque_6: this.TRNTYPE = Ofx.TransactionEnum.ATM;
                                    break;
                                case (int)OfcCode.TRNTYPE_Transferência_7: this.TRNTYPE = Ofx.TransactionEnum.XFER;
                                    break;
                                case (int)OfcCode.TRNTYPE_Cheque_8: this.TRNTYPE = Ofx.TransactionEnum.CHECK;
                                    break;
                                case (int)OfcCode.TRNTYPE_Pagamento_9: this.TRNTYPE = Ofx.TransactionEnum.PAYMENT;
                                    break;
                                case (int)OfcCode.TRNTYPE_Outros_Númerários_Espécie_10: this.TRNTYPE = Ofx.TransactionEnum.CASH;
                                    break;
                                case (int)OfcCode.TRNTYPE_Depósito_Direto_11: this.TRNTYPE = Ofx.TransactionEnum.DIRECTDEP;
                                    break;
                                case (int)OfcCode.TRNTYPE_Outros_12: this.TRNTYPE = Ofx.TransactionEnum.OTHER;
                                    break;
                                default: this.TRNTYPE = Tools.StringToTrnEnum(m.Groups["value"].Value);
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Nested enum with two ranges: tag codes 0 to 18 and TRNTYPE codes 0 to 12. The numbers
        /// overlap, but the tag switch and the nested TRNTYPE switch each use only their own
        /// members, and their lookups come from separate tables.
        /// </summary>
        enum OfcCode
        {
            close_STMTTRN = 0,
            BANKACCTTO = 1,
            CCACCTTO = 2,
            CHECKNUM = 3,
            CHKNUM = 4,
            DTPOSTED = 5,
            DTUSER = 6,
            FITID = 7,
            MEMO = 8,
            NAME_PAYEE = 9,
            PAYEE = 10,
            ORIGCURRENCY = 11,
            CURRENCY = 12,
            PAYEEID = 13,
            REFNUM = 14,
            SIC = 15,
            SRVRTID = 16,
            TRNAMT = 17,
            TRNTYPE = 18,
            TRNTYPE_Crédito_0 = 0,
            TRNTYPE_Débito_1 = 1,
            TRNTYPE_Débito_Ordinário_2 = 2,
            TRNTYPE_Taxa_3 = 3,
            TRNTYPE_Taxa_de_Serviço_4 = 4,
            TRNTYPE_Depósito_Efetivado_5 = 5,
            TRNTYPE_Saque_6 = 6,
            TRNTYPE_Transferência_7 = 7,
            TRNTYPE_Cheque_8 = 8,
            TRNTYPE_Pagamento_9 = 9,
            TRNTYPE_Outros_Númerários_Espécie_10 = 10,
            TRNTYPE_Depósito_Direto_11 = 11,
            TRNTYPE_Outros_12 = 12
        }

        /// <summary>
        /// Holds the lookup tables shared by all StatementTransaction instances; both start null
        /// and are assigned by ReadOfcOfx on first use.
        /// </summary>
        static class OfcTables
        {
            public static System.Collections.Hashtable TrnTypeCodes;

            public static System.Collections.Hashtable TagCodes;
        }


    }





}
