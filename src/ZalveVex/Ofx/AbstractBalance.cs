using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ZalveVex.Ofx
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AbstractBalance
	{
		private string bALAMTField;

		private string dTASOFField;

		/// <remarks/>
		public string BALAMT {
			get {
				return this.bALAMTField;
			}
			set {
				this.bALAMTField = value;
			}
		}

		/// <remarks/>
		public string DTASOF {
			get {
				return this.dTASOFField;
			}
			set {
				this.dTASOFField = value;
			}
		}

		#region Methodes
		// Methode qui retourne le montant d'un solde
		public double GetBalAmt()
		{
			if (BALAMT != null)
			{
				return Tools.StringToDouble(BALAMT);
			}
			else
			{
				return 0;
			}
		}

		//Methode permettant de lire un objet de type AbstractBalance depuis un fichier OFX
		public void ReadOfx(TextReader rstr)
		{
			Boolean Fin = false;

			string line;
			Match match;

			while ((rstr.Peek() != -1) && !Fin)
			{
				line = rstr.ReadLine().Trim();
				match = Tools.rx.Match(line);
				if (match.Success)
				{
					switch (match.Groups["code"].Value)
					{
						case "/AVAILBAL":
						case "/LEDGERBAL":
							Fin = true;
							break;
						case "BALAMT":
							this.BALAMT = match.Groups["value"].Value;
							break;
						case "DTASOF":
							this.DTASOF = match.Groups["value"].Value;
							break;
					}
				}
			}
		}
		#endregion
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class LedgerBalance : AbstractBalance
	{
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AvailableBalance : AbstractBalance
	{

	}
}
