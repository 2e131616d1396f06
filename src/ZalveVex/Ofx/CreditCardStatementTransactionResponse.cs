using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ZalveVex.Ofx
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CreditCardStatementTransactionResponse : AbstractTransactionResponse
	{
		private CreditCardStatementResponse cCSTMTRSField;

		/// <remarks/>
		public CreditCardStatementResponse CCSTMTRS {
			get {
				return this.cCSTMTRSField;
			}
			set {
				this.cCSTMTRSField = value;
			}
		}

		#region Methodes
		//Methode permettant de lire un objet de type CreditCardStatementTransactionResponse depuis un fichier OFX
		public void ReadOfx(TextReader rstr)
		{

			Boolean Fin = false;

			string line;
			Match match;
			if (this.STATUS == null)
				this.STATUS = new Status();
			if (this.CCSTMTRS == null)
				this.CCSTMTRS = new CreditCardStatementResponse();

			while ((rstr.Peek() != -1) && !Fin)
			{
				line = rstr.ReadLine().Trim();
				match = Tools.rx.Match(line);
				if (match.Success)
				{
					switch (match.Groups["code"].Value)
					{
						case "/CCSTMTTRNRS":
							Fin = true;
							break;
						case "STATUS":
							this.STATUS.ReadOfx(rstr);
							break;
						case "CCSTMTRS":
							this.CCSTMTRS.ReadOfx(rstr);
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
