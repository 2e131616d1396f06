using System;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace ZalveVex.Ofx
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StatementTransactionResponse : AbstractTransactionResponse
	{
		private StatementResponse sTMTRSField;

		/// <remarks/>
		public StatementResponse STMTRS {
			get {
				return this.sTMTRSField;
			}
			set {
				this.sTMTRSField = value;
			}
		}

		#region Methodes
		//Methode permettant de lire un objet de type StatementTransactionResponse depuis un fichier
		// OFX au format <xsd:group name="AbstractStmtMsgsRs.Type">
		public void ReadOfx(TextReader rstr)
		{

			Boolean Fin = false;

			string line;
			Match match;
			if (this.STATUS == null)
				this.STATUS = new Status();
			if (this.STMTRS == null)
				this.STMTRS = new StatementResponse();

			while ((rstr.Peek() != -1) && !Fin)
			{
				line = rstr.ReadLine().Trim();
				match = Tools.rx.Match(line);
				if (match.Success)
				{
					switch (match.Groups["code"].Value)
					{
						case "/STMTTRNRS":
							Fin = true;
							break;
						case "STATUS":
							this.STATUS.ReadOfx(rstr);
							break;
						case "STMTRS":
							this.STMTRS.ReadOfx(rstr);
							break;
						case "TRNUID":
							this.TRNUID = match.Groups["value"].Value;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Methode permettant de lire un objet de type StatementTransactionResponse
		/// depuis un fichier OFC au format <xsd:group name="AbstractStmtMsgsRs.Type">
		/// </summary>
		public void ReadOfc(TextReader rstr)
		{

			Boolean Fin = false;

			string line;
			Match match;
			if (this.STATUS == null)
				this.STATUS = new Status();
			if (this.STMTRS == null)
				this.STMTRS = new StatementResponse();

			while ((rstr.Peek() != -1) && !Fin)
			{
				line = rstr.ReadLine().Trim();
				match = Tools.rx.Match(line);
				if (match.Success)
				{
					switch (match.Groups["code"].Value)
					{
						case "/ACCTSTMT":
							Fin = true;
							break;
						case "STATUS":
							this.STATUS.ReadOfx(rstr);
							break;
						case "STMTRS":
							this.STMTRS.ReadOfx(rstr);
							break;
						case "TRNUID":
							this.TRNUID = match.Groups["value"].Value;
							break;
					}
				}
			}
		}
		#endregion
	}
}
