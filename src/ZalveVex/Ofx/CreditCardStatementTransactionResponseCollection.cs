/*
 * Typed list over CollectionBase for CreditCardStatementTransactionResponse items, kept in the
 * order Add is called.
 */
using System;

namespace ZalveVex.Ofx
{
	public class CreditCardStatementTransactionResponseCollection : System.Collections.CollectionBase
	{
		virtual public void Add(CreditCardStatementTransactionResponse NewCreditCardStatementTransactionResponse)
		{
			List.Add(NewCreditCardStatementTransactionResponse);
		}

		virtual public CreditCardStatementTransactionResponse this[int Index]
		{
			get
			{
				// The index must be from 0 to Count-1, or the underlying list throws
				// ArgumentOutOfRangeException.
				return ((CreditCardStatementTransactionResponse)(List[Index]));
			}
		}
	}
}
