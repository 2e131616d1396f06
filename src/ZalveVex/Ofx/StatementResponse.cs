/*
 * Models a bank statement response read from line-oriented OFX or OFC text, and stores it in an
 * OLE DB database. Each reader trims a line and matches it against the shared Tools.rx pattern,
 * then switches on the "code" group and takes data from the "value" group. When a code opens a
 * nested block, the parent passes the same TextReader to a child reader, which consumes lines and
 * returns, so the parent resumes after them. StatementResponse is the root: it fills its child
 * objects, and WriteArchive then inserts or updates the account row and each transaction, keyed by
 * account number and FITID. BankTransactionList also copies its transactions to and from a
 * DataTable named STMTTRN.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;

namespace ZalveVex.Ofx
{
	/// <summary>
	/// Holds a currency symbol and its rate; CURRATE is kept as raw text and is never parsed here.
	/// </summary>
	[Serializable()]
	public class Currency
	{
		private string cURRATEField;

		private CurrencyEnum cURSYMField;

		public string CURRATE {
			get {
				return this.cURRATEField;
			}
			set {
				this.cURRATEField = value;
			}
		}
		
		public CurrencyEnum CURSYM {
			get {
				return this.cURSYMField;
			}
			set {
				this.cURSYMField = value;
			}
		}
	}
	
	/// <summary>
	/// Empty base class; the XmlInclude attributes let XmlSerializer write and read either subclass
	/// wherever AbstractAccount is the declared type.
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(BankAccount))]
	[XmlInclude(typeof(CreditCardAccount))]
	public abstract class AbstractAccount
	{
	}
	
	[Serializable()]
	public class CreditCardAccount : AbstractAccount
	{
		
		private string aCCTIDField;
		
		private string aCCTKEYField;
		
		public string ACCTID {
			get {
				return this.aCCTIDField;
			}
			set {
				this.aCCTIDField = value;
			}
		}
		
		public string ACCTKEY {
			get {
				return this.aCCTKEYField;
			}
			set {
				this.aCCTKEYField = value;
			}
		}
		/// <summary>
		/// Expects the caller to have already consumed the opening CCACCTFROM line, since it never
		/// looks for it. Reads until /CCACCTFROM or end of stream, skips unmatched lines and
		/// unknown codes, and keeps the last value when a code repeats.
		/// </summary>
		public void ReadOfx(TextReader rstr)
		{
			bool fin=false;

			// Peek returns -1 at end of stream, so a missing closing tag ends the loop at EOF, and
			// ReadLine is never reached with no line left.
			while (rstr.Peek()!=-1 && (!fin))
			{
				string strLine=rstr.ReadLine().Trim();
				Match m=Tools.rx.Match(strLine);

				if (m.Success)
					switch (m.Groups["code"].Value)
					{
						case("/CCACCTFROM"):
							fin=true;
							break;
						case("ACCTID"):
							ACCTID = m.Groups["value"].Value;
							break;
						case("ACCTKEY"):
							ACCTKEY = m.Groups["value"].Value;
							break;
					}
			}
		}
	}

	[Serializable()]
	public class BankAccount : AbstractAccount
	{
		private string bANKIDField;

		private string bRANCHIDField;

		private string aCCTIDField;

		private AccountEnum aCCTTYPEField;

		public string BANKID {
			get {
				return this.bANKIDField;
			}
			set {
				this.bANKIDField = value;
			}
		}

		public string BRANCHID {
			get {
				return this.bRANCHIDField;
			}
			set {
				this.bRANCHIDField = value;
			}
		}

		public string ACCTID {
			get {
				return this.aCCTIDField;
			}
			set {
				this.aCCTIDField = value;
			}
		}

		public AccountEnum ACCTTYPE {
			get {
				return this.aCCTTYPEField;
			}
			set {
				this.aCCTTYPEField = value;
			}
		}

		/// <summary>
		/// Ends on /BANKACCTFROM and decodes ACCTTYPE from its text form through
		/// Tools.StringToAccEnum.
		/// </summary>
		public void ReadOfx(TextReader rstr)
		{
			Read(rstr, "/BANKACCTFROM", false);
		}

		/// <summary>
		/// Reads the OFC account block, where ACCTTYPE is the number OfcSerializer writes.
		/// </summary>
		public void ReadOfc(TextReader rstr)
		{
			Read(rstr, "/ACCTFROM", true);
		}

		/// <summary>
		/// Shared loop for both formats: endTag picks the closing code, and ofc picks how ACCTTYPE
		/// is decoded. Reading starts at the reader's current position, just after the opening
		/// account line.
		/// </summary>
		private void Read(TextReader rstr, string endTag, bool ofc)
		{
			bool fin=false;

			while (rstr.Peek()!=-1 && (!fin))
			{
				string strLine=rstr.ReadLine().Trim();
				Match m=Tools.rx.Match(strLine);

				if (m.Success)
				{
					string value = m.Groups["value"].Value;
					switch (m.Groups["code"].Value)
					{
						case("BANKID"):
							BANKID = value;
							break;
						case("BRANCHID"):
							BRANCHID = value;
							break;
						case("ACCTID"):
							ACCTID = value;
							break;
						case("ACCTTYPE"):
							// In OFC mode the value is matched as text: "1" gives SAVINGS, "3"
							// MONEYMRKT, "4" CREDITLINE, and anything else falls to CHECKING,
							// including "2", an empty value or " 1".
							if (!ofc)
								ACCTTYPE = Tools.StringToAccEnum(value);
							else if (value == "1")
								ACCTTYPE = AccountEnum.SAVINGS;
							else if (value == "3")
								ACCTTYPE = AccountEnum.MONEYMRKT;
							else if (value == "4")
								ACCTTYPE = AccountEnum.CREDITLINE;
							else
								ACCTTYPE = AccountEnum.CHECKING;
							break;
						default:
							// Every other code is compared with endTag. Once fin becomes true the
							// loop exits, so a later line can't reset it.
							fin = m.Groups["code"].Value == endTag;
							break;
					}
				}
			}
		}
	}

	[Serializable()]
	public class Payee
	{
		
		private string nAMEField;
		
		private string aDDR1Field;
		
		private string aDDR2Field;
		
		private string aDDR3Field;
		
		private string cITYField;
		
		private string sTATEField;
		
		private string pOSTALCODEField;
		
		private string cOUNTRYField;
		
		private string pHONEField;
		
		public string NAME {
			get {
				return this.nAMEField;
			}
			set {
				this.nAMEField = value;
			}
		}
		
		public string ADDR1 {
			get {
				return this.aDDR1Field;
			}
			set {
				this.aDDR1Field = value;
			}
		}
		
		public string ADDR2 {
			get {
				return this.aDDR2Field;
			}
			set {
				this.aDDR2Field = value;
			}
		}
		
		public string ADDR3 {
			get {
				return this.aDDR3Field;
			}
			set {
				this.aDDR3Field = value;
			}
		}
		
		public string CITY {
			get {
				return this.cITYField;
			}
			set {
				this.cITYField = value;
			}
		}
		
		public string STATE {
			get {
				return this.sTATEField;
			}
			set {
				this.sTATEField = value;
			}
		}
		
		public string POSTALCODE {
			get {
				return this.pOSTALCODEField;
			}
			set {
				this.pOSTALCODEField = value;
			}
		}
		
		public string COUNTRY {
			get {
				return this.cOUNTRYField;
			}
			set {
				this.cOUNTRYField = value;
			}
		}
		
		public string PHONE {
			get {
				return this.pHONEField;
			}
			set {
				this.pHONEField = value;
			}
		}
	}

	/// <summary>
	/// Dates are kept as the raw strings found in the file; they are converted only when copied
	/// into a DataTable.
	/// </summary>
	[Serializable()]
	public class BankTransactionList
	{
		private string dTSTARTField;

		private string dTENDField;

		private StatementTransaction[] sTMTTRNField;

		public string DTSTART
		{
			get { return this.dTSTARTField; }
			set	{	this.dTSTARTField = value; }
		}

		public string DTEND
		{
			get { return this.dTENDField; }
			set	{	this.dTENDField = value; }
		}

		/// <summary>
		/// XmlElement makes each transaction serialize as its own STMTTRN element directly under
		/// the list, with no wrapping array element.
		/// </summary>
		[XmlElement("STMTTRN")]
		public StatementTransaction[] STMTTRN
		{
			get{ return this.sTMTTRNField; }
			set { this.sTMTTRNField = value; }
		}

		/// <summary>
		/// DTEND starts at Tools.DefaultDateAAAAMMJJ() so a new list always has an end date, and
		/// the readers overwrite it when a DTEND line appears. DTSTART and STMTTRN stay null.
		/// </summary>
		public BankTransactionList()
		{
			dTENDField = Tools.DefaultDateAAAAMMJJ();
		}

		/// <summary>
		/// Copies the collection's references into a new array of the same length; an empty
		/// collection yields a zero-length array, not null.
		/// </summary>
		public BankTransactionList(StatementTransactionCollection stc)
		{
			dTENDField = Tools.DefaultDateAAAAMMJJ();
			STMTTRN = new StatementTransaction[stc.Count];

			for (int i=0; i < stc.Count; i++)
			{
				STMTTRN[i] = stc[i];
			}
		}
		
		/// <summary>
		/// Reads until /BANKTRANLIST. Each STMTTRN line starts a new transaction, and its
		/// ReadOfcOfx consumes the following lines from the same reader. The collected list then
		/// replaces STMTTRN, which becomes an empty array if no transactions were found.
		/// </summary>
		public void ReadOfx(TextReader rstr)
		{
			bool fin=false;
			StatementTransactionCollection listing= new StatementTransactionCollection();
			StatementTransaction statementTran=null;
			
			while (rstr.Peek()!=-1 && (!fin))
			{
				string strLine = rstr.ReadLine().Trim();
				Match m=Tools.rx.Match(strLine);

				if (m.Success)
					switch (m.Groups["code"].Value)
					{
						case("/BANKTRANLIST"):
							fin=true;
							break;
						case ("DTEND"):
							DTEND = m.Groups["value"].Value;
							break;
						case ("DTSTART"):
							DTSTART = m.Groups["value"].Value;
							break;
						case ("STMTTRN"):
							statementTran = new StatementTransaction();							
							statementTran.ReadOfcOfx(rstr);	
							listing.Add(statementTran);
							break;
					}
			}

			STMTTRN = new StatementTransaction[listing.Count];

			for (int i=0; i<listing.Count; i++)
			{
				STMTTRN[i] = listing[i];
			}
		}

		/// <summary>
		/// Same loop as ReadOfx, but it stops at /STMTRS, so it reads through to the end of the
		/// statement block rather than stopping at the end of the list.
		/// </summary>
		public void ReadOfc(TextReader rstr)
		{
			bool fin=false;
			StatementTransaction statementTran=null;
			StatementTransactionCollection listing= new StatementTransactionCollection();
			
			while (rstr.Peek()!=-1 && (!fin))
			{
				string strLine=rstr.ReadLine().Trim();
				Match m=Tools.rx.Match(strLine);

				if (m.Success)
					switch (m.Groups["code"].Value)
					{
						case("/STMTRS"):
							fin=true;
							break;
						case ("DTEND"):
							DTEND = m.Groups["value"].Value;
							break;
						case ("DTSTART"):
							DTSTART = m.Groups["value"].Value;
							break;
						case ("STMTTRN"):
							statementTran = new StatementTransaction();							
							statementTran.ReadOfcOfx(rstr);	
							listing.Add(statementTran);
							break;
					}
			}

			STMTTRN = new StatementTransaction[listing.Count];

			for (int i=0; i<listing.Count; i++)
			{
				STMTTRN[i] = listing[i];
			}
		}

		/// <summary>
		/// Returns an existing STMTTRN table unchanged, so its columns are never added twice. An
		/// existing table with other columns is also returned as is, and the fill methods then
		/// throw when they index a missing column.
		/// </summary>
		public DataTable TableSTMTTRN(DataSet ds)
		{
			// check existing table
			DataTable tb = ds.Tables["STMTTRN"];

			if (ds.Tables["STMTTRN"]==null)
			{
				// Create table STMTTRN
				tb = ds.Tables.Add("STMTTRN");
				// Create columns
				tb.Columns.Add("TRNTYPE", typeof(TransactionEnum));
				tb.Columns.Add("DTPOSTED", typeof(DateTime));
				tb.Columns.Add("DTUSER", typeof(DateTime));
				tb.Columns.Add("DTAVAIL", typeof(DateTime));
				tb.Columns.Add("TRNAMT", typeof(double));
				tb.Columns.Add("FITID", typeof(string));
				tb.Columns.Add("CHECKNUM", typeof(string));
				tb.Columns.Add("REFNUM", typeof(string));
				tb.Columns.Add("SIC", typeof(string));
				tb.Columns.Add("PAYEEID", typeof(string));
				tb.Columns.Add("NAME", typeof(string));
				tb.Columns.Add("MEMO", typeof(string));
			}

			return tb;
		}

		public void TableSTMTTRNFill(DataTable tb)
		{
			// Clears old rows first, so the table mirrors the array instead of growing. STMTTRN
			// must be non-null; a list made by the default constructor and never read throws here.
			tb.Rows.Clear();

			for (int i=0; i<STMTTRN.Length; i++)
			{
				DataRow dr = tb.NewRow();
				
				dr["TRNTYPE"] = STMTTRN[i].TRNTYPE;
				// Date and amount strings are converted only when non-null; otherwise the new row
				// leaves those columns as DBNull.
				if (STMTTRN[i].DTPOSTED!=null) dr["DTPOSTED"] = Tools.StringToDateTime(STMTTRN[i].DTPOSTED);
				if (STMTTRN[i].DTUSER!=null) dr["DTUSER"] = Tools.StringToDateTime(STMTTRN[i].DTUSER);
				if (STMTTRN[i].DTAVAIL!=null) dr["DTAVAIL"] = Tools.StringToDateTime(STMTTRN[i].DTAVAIL);
				if (STMTTRN[i].TRNAMT!=null) dr["TRNAMT"] = Tools.StringToDouble(STMTTRN[i].TRNAMT);
				dr["FITID"] = STMTTRN[i].FITID;
				dr["CHECKNUM"] = STMTTRN[i].CHECKNUM;
				dr["REFNUM"] = STMTTRN[i].REFNUM;
				dr["SIC"] = STMTTRN[i].SIC;
				dr["PAYEEID"] = STMTTRN[i].PAYEEID;
				// The NAME column holds the payee name from NAME_PAYEE.
				dr["NAME"] = STMTTRN[i].NAME_PAYEE;
				dr["MEMO"] = STMTTRN[i].MEMO;

				tb.Rows.Add(dr);
			}
		}

		public DataTable TableSTMTTRNFill(DataSet ds)
		{
			DataTable dt = TableSTMTTRN(ds);
			TableSTMTTRNFill(dt);
			return dt;
		}

		/// <summary>
		/// Rebuilds the array in row order, discarding earlier transactions. A DBNull column leaves
		/// that property at its default. The casts rely on the column types that TableSTMTTRN
		/// creates; for example, a TRNAMT column holding a decimal would throw InvalidCastException
		/// at the (double) unboxing.
		/// </summary>
		public void Table2STMTTRN(DataTable tb)
		{
			STMTTRN = null;
			STMTTRN = new StatementTransaction[tb.Rows.Count];

			for (int i=0; i<tb.Rows.Count; i++)
			{
				StatementTransaction stmt = new StatementTransaction();
				DataRow row = tb.Rows[i];

				if (!(row["TRNTYPE"] is DBNull)) 
					stmt.TRNTYPE = (TransactionEnum)(row["TRNTYPE"]);

				if (!(row["DTPOSTED"] is DBNull)) 
					stmt.DTPOSTED = Tools.DateTimeToString((DateTime)row["DTPOSTED"]);

				if (!(row["DTUSER"] is DBNull)) 
					stmt.DTUSER = Tools.DateTimeToString((DateTime)row["DTUSER"]);

				if (!(row["DTAVAIL"] is DBNull)) 
					stmt.DTAVAIL = Tools.DateTimeToString((DateTime)row["DTAVAIL"]);

				if (!(row["TRNAMT"] is DBNull)) 
					stmt.TRNAMT = Tools.Double2String((double)row["TRNAMT"]);

				if (!(row ["FITID"] is DBNull)) 
					stmt.FITID = (string)row["FITID"];

				if (!(row ["CHECKNUM"] is DBNull)) 
					stmt.CHECKNUM = (string)row["CHECKNUM"] ;
				
				if (!(row ["REFNUM"] is DBNull)) 
					stmt.REFNUM = (string)row["REFNUM"] ;

				if (!(row ["SIC"] is DBNull)) 
					stmt.SIC = (string)row["SIC"] ;

				if (!(row ["PAYEEID"] is DBNull)) 
					stmt.PAYEEID = (string)row["PAYEEID"] ;

				if (!(row ["NAME"] is DBNull)) 
					stmt.NAME_PAYEE = (string)row["NAME"] ;

				if (!(row ["MEMO"] is DBNull)) 
					stmt.MEMO = (string)row["MEMO"] ;

				STMTTRN[i] = stmt;


			}
		}

		/// <summary>
		/// If the dataset has no STMTTRN table, tb is null and the overload throws when it reads
		/// tb.Rows.
		/// </summary>
		public void Table2STMTTRN(DataSet ds)
		{
			DataTable tb = ds.Tables["STMTTRN"];
			Table2STMTTRN(tb);
		}
	}

	
	[Serializable()]
	public class StatementResponse
	{
		private CurrencyEnum cURDEFField;

		private BankAccount bANKACCTFROMField;

		private BankTransactionList bANKTRANLISTField;

		private LedgerBalance lEDGERBALField;

		private AvailableBalance aVAILBALField;

		public CurrencyEnum CURDEF {
			get {
				return this.cURDEFField;
			}
			set {
				this.cURDEFField = value;
			}
		}
		
		public BankAccount BANKACCTFROM {
			get {
				return this.bANKACCTFROMField;
			}
			set {
				this.bANKACCTFROMField = value;
			}
		}
		
		public BankTransactionList BANKTRANLIST {
			get {
				return this.bANKTRANLISTField;
			}
			set {
				this.bANKTRANLISTField = value;
			}
		}
		
		public LedgerBalance LEDGERBAL {
			get {
				return this.lEDGERBALField;
			}
			set {
				this.lEDGERBALField = value;
			}
		}
		
		public AvailableBalance AVAILBAL {
			get {
				return this.aVAILBALField;
			}
			set {
				this.aVAILBALField = value;
			}
		}
		
		/// <summary>
		/// Creates any missing child objects so each block handler has something to fill. Existing
		/// children are reused, so reading a second statement into the same object merges into
		/// them. Stops at /STMTRS.
		/// </summary>
		public void ReadOfx(TextReader rstr)
		{
			bool fin=false;

			if (AVAILBAL == null) AVAILBAL = new AvailableBalance();
			if (BANKACCTFROM == null) BANKACCTFROM = new BankAccount();
			if (BANKTRANLIST == null) BANKTRANLIST = new BankTransactionList();
			if (LEDGERBAL == null) LEDGERBAL = new LedgerBalance();
			
			while (rstr.Peek()!=-1 && (!fin))
			{
				string strLine=rstr.ReadLine().Trim();
				Match m=Tools.rx.Match(strLine);

				if (m.Success)
					switch (m.Groups["code"].Value)
					{
						case("/STMTRS"):
							fin=true;
							break;
						case("AVAILBAL"):	
							AVAILBAL.ReadOfx(rstr);
							break;
						case("LEDGERBAL"):	
							LEDGERBAL.ReadOfx(rstr);
							break;
						case("BANKACCTFROM"):	
							BANKACCTFROM.ReadOfx(rstr);
							break;
						case("CURDEF"):	
							CURDEF = Tools.StringToCurrEnum(m.Groups["value"].Value);
							break;
						case("BANKTRANLIST"):	
							BANKTRANLIST.ReadOfx(rstr);
							break;
						// Catches a DTEND that appears outside the BANKTRANLIST block; one inside
						// the block is consumed by BANKTRANLIST.ReadOfx instead.
						case("DTEND"):	
							BANKTRANLIST.DTEND=m.Groups["value"].Value;
							break;
					}
			}
		}

		/// <summary>
		/// In OFC the dates, LEDGER and STMTTRN lines are read directly under the statement, so
		/// this method collects transactions itself, and only the ACCTFROM block is delegated.
		/// </summary>
		public void ReadOfc(TextReader rstr)
		{
			bool fin=false;
			StatementTransaction statementTran=null;
			StatementTransactionCollection listing= new StatementTransactionCollection();

			if (AVAILBAL == null) AVAILBAL = new AvailableBalance();
			if (BANKACCTFROM == null) BANKACCTFROM = new BankAccount();
			if (BANKTRANLIST == null) BANKTRANLIST = new BankTransactionList();
			if (LEDGERBAL == null) LEDGERBAL = new LedgerBalance();
			// Set currency to EUR, unless the file gives CURDEF;
			CURDEF = CurrencyEnum.EUR;

			while (rstr.Peek()!=-1 && (!fin))
			{
				string strLine=rstr.ReadLine().Trim();
				Match m=Tools.rx.Match(strLine);

				if (m.Success)
					switch (m.Groups["code"].Value)
					{
						case("/STMTRS"):
							fin=true;
							break;
						case("CURDEF"):	
							CURDEF = Tools.StringToCurrEnum(m.Groups["value"].Value);
							break;
						case("ACCTFROM"):	
							BANKACCTFROM.ReadOfc(rstr);
							break;
						case ("DTSTART"):
							BANKTRANLIST.DTSTART = m.Groups["value"].Value;
							break;
						case ("DTEND"):
							BANKTRANLIST.DTEND = m.Groups["value"].Value;
							break;
						// One LEDGER value fills both the ledger and the available balance, and
						// both are dated with DTEND as read so far. If LEDGER comes before DTEND
						// in the file, DTASOF gets the constructor's default date or an earlier
						// DTEND.
						case ("LEDGER"):
							LEDGERBAL.BALAMT = m.Groups["value"].Value;
							LEDGERBAL.DTASOF = BANKTRANLIST.DTEND;
							AVAILBAL.BALAMT = m.Groups["value"].Value;
							AVAILBAL.DTASOF = BANKTRANLIST.DTEND;
							break;
						case ("STMTTRN"):
							statementTran = new StatementTransaction();							
							statementTran.ReadOfcOfx(rstr);	
							listing.Add(statementTran);
							break;
					}
			}

			// Replaces any earlier transaction array with only those collected in this pass.
			BANKTRANLIST.STMTTRN = new StatementTransaction[listing.Count];

			for (int i=0; i<listing.Count; i++)
			{
				BANKTRANLIST.STMTTRN[i] = listing[i];
			}
		}

		/// <summary>
		/// Opens the connection itself, so the caller must pass it closed. BANKACCTFROM and
		/// LEDGERBAL must be set, as after ReadOfx or ReadOfc. Steps run in this order: count
		/// matching accounts, insert or update the account, fetch its key, then insert or update
		/// each transaction. Database errors are shown in a message box instead of being thrown.
		/// </summary>
		public void WriteArchive(OleDbConnection OfxDbConnection)
		{
			OleDbCommand myCommand;
			OleDbDataReader dr;

			OfxDbConnection.Open();

			// Write Data to DBOLEDB
			string query = "SELECT Count(*) AS NBENREG FROM BANKACCTFROM WHERE (((BANKACCTFROM.BANKID)=?) AND ((BANKACCTFROM.BRANCHID)=?) AND ((BANKACCTFROM.ACCTID)=?));";
			
			// Create Command
			myCommand = new OleDbCommand(query, OfxDbConnection);
			// OleDb binds parameters by position to each ? placeholder, so the order of these Add
			// calls must match the WHERE clause. A null id is sent as an empty string.
			myCommand.Parameters.Add(new OleDbParameter("@BANKID", BANKACCTFROM.BANKID ?? string.Empty));
			myCommand.Parameters.Add(new OleDbParameter("@BRANCHID", BANKACCTFROM.BRANCHID ?? string.Empty));
			myCommand.Parameters.Add(new OleDbParameter("@ACCTID", BANKACCTFROM.ACCTID ?? string.Empty));

			try
			{
				// ExecuteScalar returns object, and the (int) unboxing expects the provider to
				// return the count as Int32.
				int nhits = (int)myCommand.ExecuteScalar();

				// Test if account exists
				if (nhits == 0)
				{
					myCommand = new OleDbCommand("insert into BANKACCTFROM (BANKID, BRANCHID, ACCTID, ACCTTYPE, LEDGERBAL, AVAILBAL, CURDEF) VALUES (@BANKID, @BRANCHID, @ACCTID, @ACCTTYPE, @LEDGERBAL, @AVAILBAL, @CURDEF)", OfxDbConnection);
					myCommand.Parameters.Add(new OleDbParameter("@BANKID", BANKACCTFROM.BANKID ?? string.Empty));
					myCommand.Parameters.Add(new OleDbParameter("@BRANCHID", BANKACCTFROM.BRANCHID ?? string.Empty));
					myCommand.Parameters.Add(new OleDbParameter("@ACCTID", BANKACCTFROM.ACCTID ?? string.Empty));
					myCommand.Parameters.Add(new OleDbParameter("@ACCTTYPE", BANKACCTFROM.ACCTTYPE));
					myCommand.Parameters.Add(new OleDbParameter("@LEDGERBAL", LEDGERBAL.GetBalAmt()));
					// When there is no available balance, a Double 0 is written, so the column
					// always gets a value.
					if (AVAILBAL!=null && AVAILBAL.BALAMT !=null )
						myCommand.Parameters.Add(new OleDbParameter("@AVAILBAL", AVAILBAL.GetBalAmt()));
					else
					{
						OleDbParameter param = new OleDbParameter("@AVAILBAL", OleDbType.Double);
						param.Value = 0;
						myCommand.Parameters.Add(param);
					}
					myCommand.Parameters.Add(new OleDbParameter("@CURDEF", CURDEF));
				}
				else
				{
					myCommand = new OleDbCommand("update BANKACCTFROM " +
						"set BANKID=@BANKID, BRANCHID=@BRANCHID, ACCTID=@ACCTID, ACCTTYPE=@ACCTTYPE, LEDGERBAL=@LEDGERBAL, AVAILBAL=@AVAILBAL, CURDEF=@CURDEF " +
						"WHERE (((BANKID)=@BANKID)AND((BRANCHID)=@BRANCHID)AND((ACCTID)=@ACCTID));",OfxDbConnection);
					myCommand.Parameters.Add(new OleDbParameter("@BANKID", BANKACCTFROM.BANKID ?? string.Empty));
					myCommand.Parameters.Add(new OleDbParameter("@BRANCHID", BANKACCTFROM.BRANCHID ?? string.Empty));
					myCommand.Parameters.Add(new OleDbParameter("@ACCTID", BANKACCTFROM.ACCTID ?? string.Empty));
					myCommand.Parameters.Add(new OleDbParameter("@ACCTTYPE", BANKACCTFROM.ACCTTYPE));
					myCommand.Parameters.Add(new OleDbParameter("@LEDGERBAL", LEDGERBAL.GetBalAmt()));
					if (AVAILBAL!=null && AVAILBAL.BALAMT !=null )
						myCommand.Parameters.Add(new OleDbParameter("@AVAILBAL", AVAILBAL.GetBalAmt()));
					else
					{
						OleDbParameter param = new OleDbParameter("@AVAILBAL", OleDbType.Double);
						param.Value = 0;
						myCommand.Parameters.Add(param);
					}
					myCommand.Parameters.Add(new OleDbParameter("@CURDEF", CURDEF));
				}

				// Execute Command
				try
				{
					myCommand.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					string msg=myCommand.CommandText + "\n";
					msg+=ex.ToString();
					// Account-level failures close the connection and return, so no transactions
					// are written.
					MessageBox.Show(msg ,"Erreur",MessageBoxButtons.OK,MessageBoxIcon.Error);
					OfxDbConnection.Close();
					return;
				}
			}
			catch(Exception ex)
			{
				string msg=myCommand.CommandText + "\n";
				msg+=ex.ToString();
				MessageBox.Show(msg ,"Erreur",MessageBoxButtons.OK,MessageBoxIcon.Error);
				OfxDbConnection.Close();
				return;
			}
			
			// Stays 0 if no account row is read back, and each transaction is then keyed to
			// account 0.
			int numbankacctfrom = 0;
			
			query = "SELECT BANKACCTFROM FROM BANKACCTFROM WHERE (((BANKACCTFROM.BANKID)=?) AND ((BANKACCTFROM.BRANCHID)=?) AND ((BANKACCTFROM.ACCTID)=?));";
				
			// Create Command
			myCommand = new OleDbCommand(query, OfxDbConnection);
			myCommand.Parameters.Add(new OleDbParameter("@BANKID", BANKACCTFROM.BANKID ?? string.Empty));
			myCommand.Parameters.Add(new OleDbParameter("@BRANCHID", BANKACCTFROM.BRANCHID ?? string.Empty));
			myCommand.Parameters.Add(new OleDbParameter("@ACCTID", BANKACCTFROM.ACCTID ?? string.Empty));
			try
			{
				dr = myCommand.ExecuteReader();
				
				if (dr.Read())
				{
					// Unboxes the key as Int32, which requires the BANKACCTFROM column to be an
					// integer type.
					numbankacctfrom = (int)dr["BANKACCTFROM"];
				}
				dr.Close();
			}
			catch(Exception ex)
			{
				string msg=myCommand.CommandText + "\n";
				msg+=ex.ToString();
				MessageBox.Show(msg ,"Erreur",MessageBoxButtons.OK,MessageBoxIcon.Error);
				OfxDbConnection.Close();
				return;
			}
		
			// Write Data BANKTRANLIST
			foreach(StatementTransaction st in BANKTRANLIST?.STMTTRN ?? new StatementTransaction[0])
			{
				query = "SELECT Count(*) AS NBENREG FROM STMTTRN WHERE (((STMTTRN.BANKACCTFROM)=?)AND((STMTTRN.FITID)=?));";
					
				// Create Command
				myCommand = new OleDbCommand(query, OfxDbConnection);
				myCommand.Parameters.Add(new OleDbParameter("@BANKACCTFROM", numbankacctfrom));
				myCommand.Parameters.Add(new OleDbParameter("@FITID", st.FITID ?? string.Empty));
				try
				{
					int cptFitId = (int)myCommand.ExecuteScalar();
					// A FITID already stored under this account selects the update query,
					// otherwise the insert. A null FITID was compared as '', so it matches rows
					// stored with an empty FITID.
					if (cptFitId>0)
					{
						myCommand = new OleDbCommand(st.GetQueryUpdate(), OfxDbConnection);
					}
					else
					{
						myCommand = new OleDbCommand(st.GetQueryInsert(), OfxDbConnection);
					}
					//Affect parameters
					st.SetOleDbCommand(myCommand);
					
					// Requires SetOleDbCommand to have left a parameter named @BANKACCTFROM; if it
					// is absent, the collection indexer throws and the outer catch reports the
					// error.
					myCommand.Parameters["@BANKACCTFROM"].Value = numbankacctfrom;

					//Execute command
					try 
					{
						myCommand.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						string mssgSTMTTRN=myCommand.CommandText + "\n";
						mssgSTMTTRN+=ex.ToString();
						// Transaction-level errors are only reported, and the loop goes on to the
						// next transaction.
						MessageBox.Show(mssgSTMTTRN,"Erreur",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}

				}
				catch(Exception ex)
				{
					string msg=myCommand.CommandText + "\n";
					msg+=ex.ToString();
					MessageBox.Show(msg ,"Erreur",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}

			OfxDbConnection.Close();
		}
	}
}
