using System;
using System.Xml.Serialization;

namespace ZalveVex.Ofx	
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractTransactionResponse))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CreditCardStatementTransactionResponse))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(StatementTransactionResponse))]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlType(Namespace="http://ofx.net/types/2003/04")]
	public abstract class AbstractResponse
	{
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public abstract class AbstractTransactionResponse : AbstractResponse
	{
		private string tRNUIDField;

		private Status sTATUSField;

		/// <remarks/>
		public string TRNUID {
			get {
				return this.tRNUIDField;
			}
			set {
				this.tRNUIDField = value;
			}
		}

		/// <remarks/>
		public Status STATUS {
			get {
				return this.sTATUSField;
			}
			set {
				this.sTATUSField = value;
			}
		}
	}
}
