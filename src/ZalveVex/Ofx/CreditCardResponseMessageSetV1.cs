using System;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;

namespace ZalveVex.Ofx
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CreditcardResponseMessageSetV1 : AbstractResponseMessageSet
	{
		private AbstractTransactionResponse[] itemsField;

		/// <remarks/>
		[XmlElementAttribute("CCSTMTTRNRS", typeof(CreditCardStatementTransactionResponse))]
		public AbstractTransactionResponse[] Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}

		// Methode permettant de lire un OFX
		public void ReadOfx(TextReader rstr)
		{
			
			Boolean Fin = false;
			AbstractTransactionResponseCollection CreditCardStatementTransactionResponseC = new AbstractTransactionResponseCollection();

			string line;
			Match match;
			CreditCardStatementTransactionResponse CreditCardStatementTransactionResponse;
			while ((rstr.Peek() != -1) && !Fin)
			{
				line = rstr.ReadLine().Trim();
				match = Tools.rx.Match(line);
				if (match.Success)
				{
					switch (match.Groups["code"].Value)
					{
						case "/CREDITCARDMSGSRSV1":
							Fin = true;
							break;

						case "CCSTMTTRNRS":
							CreditCardStatementTransactionResponse = new CreditCardStatementTransactionResponse();
							CreditCardStatementTransactionResponse.ReadOfx(rstr);

							CreditCardStatementTransactionResponseC.Add(CreditCardStatementTransactionResponse);
							break;
					}
				}
			}

			this.Items = new AbstractTransactionResponse[CreditCardStatementTransactionResponseC.Count];

			for (int i = 0; i < CreditCardStatementTransactionResponseC.Count; i++)
			{
				this.Items[i] = CreditCardStatementTransactionResponseC[i];
			}
		}

	}
}
