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
	public class BankResponseMessageSetV1 : AbstractResponseMessageSet
	{
		private AbstractResponse[] itemsField;



		/// <remarks/>
		[XmlElementAttribute("STMTTRNRS", typeof(StatementTransactionResponse))]
		public AbstractResponse[] Items {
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
			AbstractTransactionResponseCollection StatementTransactionResponseC = new AbstractTransactionResponseCollection();

			string line;
			Match match;
			StatementTransactionResponse StatementTransactionResponse;
			while ((rstr.Peek() != -1) && !Fin)
			{
				line = rstr.ReadLine().Trim();
				match = Tools.rx.Match(line);
				if (match.Success)
				{
					switch (match.Groups["code"].Value)
					{
						case "/BANKMSGSRSV1":
							Fin = true;
							break;

						case "STMTTRNRS":
							StatementTransactionResponse = new StatementTransactionResponse();
							StatementTransactionResponse.ReadOfx(rstr);

							StatementTransactionResponseC.Add(StatementTransactionResponse);
							break;
					}
				}
			}

			this.Items = new AbstractTransactionResponse[StatementTransactionResponseC.Count];

			for (int i = 0; i < StatementTransactionResponseC.Count; i++)
			{
				this.Items[i] = StatementTransactionResponseC[i];
			}
		}
	}
}
