using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ZalveVex.Ofx
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CreditCardStatementResponse
	{
		private CurrencyEnum cURDEFField;

		private CreditCardAccount cCACCTFROMField;

		private BankTransactionList bANKTRANLISTField;

		private LedgerBalance lEDGERBALField;

		private AvailableBalance aVAILBALField;

		/// <remarks/>
		public CurrencyEnum CURDEF {
			get {
				return this.cURDEFField;
			}
			set {
				this.cURDEFField = value;
			}
		}

		/// <remarks/>
		public CreditCardAccount CCACCTFROM {
			get {
				return this.cCACCTFROMField;
			}
			set {
				this.cCACCTFROMField = value;
			}
		}

		/// <remarks/>
		public BankTransactionList BANKTRANLIST {
			get {
				return this.bANKTRANLISTField;
			}
			set {
				this.bANKTRANLISTField = value;
			}
		}

		/// <remarks/>
		public LedgerBalance LEDGERBAL {
			get {
				return this.lEDGERBALField;
			}
			set {
				this.lEDGERBALField = value;
			}
		}

		/// <remarks/>
		public AvailableBalance AVAILBAL {
			get {
				return this.aVAILBALField;
			}
			set {
				this.aVAILBALField = value;
			}
		}

		#region Methodes
		//Methode permettant de lire un objet de type CreditCardStatementResponse depuis un fichier OFX
		public void ReadOfx(TextReader rstr)
		{
			Boolean Fin = false;

			string line;
			Match match;

			if (this.AVAILBAL == null)
				this.AVAILBAL = new AvailableBalance();
			if (this.CCACCTFROM == null)
				this.CCACCTFROM = new CreditCardAccount();
			if (this.BANKTRANLIST == null)
				this.BANKTRANLIST = new BankTransactionList();
			if (this.LEDGERBAL == null)
				this.LEDGERBAL = new LedgerBalance();

			while ((rstr.Peek() != -1) && !Fin)
			{
				line = rstr.ReadLine().Trim();
				match = Tools.rx.Match(line);
				if (match.Success)
				{
					switch (match.Groups["code"].Value)
					{
						case "/CCSTMTRS":
							Fin = true;
							break;
						case "AVAILBAL":
							this.AVAILBAL.ReadOfx(rstr);
							break;
						case "CCACCTFROM":
							this.CCACCTFROM.ReadOfx(rstr);
							break;
						case "BANKTRANLIST":
							this.BANKTRANLIST.ReadOfx(rstr);
							break;
						case "CURDEF":
							this.CURDEF = Tools.StringToCurrEnum(match.Groups["value"].Value);
							break;
						case "LEDGERBAL":
							this.LEDGERBAL.ReadOfx(rstr);
							break;
					}
				}
			}

		}

		//Methode permettant d'écrire un objet depuis un fichier OFX dans une base de données.
		public void WriteArchive(OleDbConnection OfxDbConnection)
		{

			OleDbDataReader OleDbDataReader;
			int BankAcctFrom;

			OfxDbConnection.Open();

			OleDbCommand OleDbCommand = new OleDbCommand("SELECT Count(*) AS NBENREG FROM BANKACCTFROM WHERE (((BANKACCTFROM.ACCTID)=@ACCTID));", OfxDbConnection);
			OleDbCommand.Parameters.Add(new OleDbParameter("@ACCTID", this.CCACCTFROM.ACCTID ?? ""));

			try
			{
				if ((int)OleDbCommand.ExecuteScalar() == 0)
				{
					OleDbCommand = new OleDbCommand("insert into BANKACCTFROM (BANKID, BRANCHID, ACCTID, ACCTTYPE, LEDGERBAL, AVAILBAL, CURDEF) " +
													"VALUES (@BANKID, @BRANCHID, @ACCTID, @ACCTTYPE, @LEDGERBAL, @AVAILBAL, @CURDEF)", OfxDbConnection);
				}
				else
				{
					OleDbCommand = new OleDbCommand("update BANKACCTFROM set BANKID=@BANKID, BRANCHID=@BRANCHID, ACCTID=@ACCTID, ACCTTYPE=@ACCTTYPE, " +
										"LEDGERBAL=@LEDGERBAL, AVAILBAL=@AVAILBAL, CURDEF=@CURDEF " +
										"WHERE (((BANKID)=@BANKID)AND((BRANCHID)=@BRANCHID)AND((ACCTID)=@ACCTID));", OfxDbConnection);
				}


				OleDbCommand.Parameters.Add(new OleDbParameter("@BANKID", ""));
				OleDbCommand.Parameters.Add(new OleDbParameter("@BRANCHID", ""));
				OleDbCommand.Parameters.Add(new OleDbParameter("@ACCTID", this.CCACCTFROM.ACCTID));
				OleDbCommand.Parameters.Add(new OleDbParameter("@ACCTTYPE", 255));
				OleDbCommand.Parameters.Add(new OleDbParameter("@LEDGERBAL", this.LEDGERBAL.GetBalAmt()));
				if ((this.AVAILBAL != null) && (this.AVAILBAL.BALAMT != null))
				{
					OleDbCommand.Parameters.Add(new OleDbParameter("@AVAILBAL", this.AVAILBAL.GetBalAmt()));
				}
				else
				{
					OleDbParameter oleDbParam = new OleDbParameter("@AVAILBAL", System.Data.OleDb.OleDbType.Double);
					oleDbParam.Value = 0;
					OleDbCommand.Parameters.Add(oleDbParam);
				}
				
				OleDbCommand.Parameters.Add(new OleDbParameter("@CURDEF", this.CURDEF));


				try
				{
					OleDbCommand.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					string error;
					error = OleDbCommand.CommandText + "\n";
					error += e.ToString();
					MessageBox.Show(error, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
					OfxDbConnection.Close();
					return;
				}
			}
			catch (Exception e)
			{
				string error;
				error = OleDbCommand.CommandText + "\n";
				error += e.ToString();
				MessageBox.Show(error, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
				OfxDbConnection.Close();
				return;
			}


			BankAcctFrom = 0;
			OleDbCommand = new OleDbCommand("SELECT BANKACCTFROM FROM BANKACCTFROM WHERE (((BANKACCTFROM.ACCTID)=@ACCTID));", OfxDbConnection);
			OleDbCommand.Parameters.Add(new OleDbParameter("@ACCTID", this.CCACCTFROM.ACCTID ?? ""));

			try
			{
				OleDbDataReader = OleDbCommand.ExecuteReader();
				if (OleDbDataReader.Read())
				{
					BankAcctFrom = (int)OleDbDataReader["BANKACCTFROM"];
				}
				OleDbDataReader.Close();
			}

			catch (Exception e)
			{
				string error;
				error = OleDbCommand.CommandText + "\n";
				error += e.ToString();
				MessageBox.Show(error, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error	);
				OfxDbConnection.Close();
				return;
			}


			foreach (StatementTransaction StatementTransaction in this.BANKTRANLIST.STMTTRN)
			{
				OleDbCommand = new OleDbCommand("SELECT Count(*) AS NBENREG FROM STMTTRN WHERE (((STMTTRN.BANKACCTFROM)=@BANKACCTFROM" +
										")AND((STMTTRN.FITID)=@FITID));", OfxDbConnection);
				OleDbCommand.Parameters.Add(new OleDbParameter("@BANKACCTFROM", BankAcctFrom));
				OleDbCommand.Parameters.Add(new OleDbParameter("@FITID", StatementTransaction.FITID ?? ""));
				try
				{
					if ((int)OleDbCommand.ExecuteScalar() > 0)
					{
						OleDbCommand = new OleDbCommand(StatementTransaction.GetQueryUpdate(), OfxDbConnection);
					}
					else
					{
						OleDbCommand = new OleDbCommand(StatementTransaction.GetQueryInsert(), OfxDbConnection);
					}


					StatementTransaction.SetOleDbCommand(OleDbCommand);
					OleDbCommand.Parameters["@BANKACCTFROM"].Value = BankAcctFrom;

					try
					{
						OleDbCommand.ExecuteNonQuery();
					}
					catch (Exception e)
					{
						string error;
						error = OleDbCommand.CommandText + "\n";
						error += e.ToString();
						MessageBox.Show(error, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				catch (Exception e)
				{
					string error;
					error = OleDbCommand.CommandText + "\n";
					error += e.ToString();
					MessageBox.Show(error, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

			}

			OfxDbConnection.Close();
		}
		#endregion
	}
}
