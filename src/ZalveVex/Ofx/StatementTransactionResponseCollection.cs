/*
 * Typed list over CollectionBase for StatementTransactionResponse items; Add appends and the
 * indexer casts each stored object back to that type.
 */
using System;

namespace ZalveVex.Ofx
{
	public class StatementTransactionResponseCollection : System.Collections.CollectionBase
	{
		virtual public void Add(StatementTransactionResponse NewStatementTransactionResponse)
		{
			List.Add(NewStatementTransactionResponse);
		}

		virtual public StatementTransactionResponse this[int Index]
		{
			get
			{
				return ((StatementTransactionResponse)(List[Index]));
			}
		}
	}
}
