/*
 * Typed list of StatementTransaction items backed by CollectionBase, read back by zero-based index
 * in insertion order.
 */
using System;

namespace ZalveVex.Ofx
{
	public class StatementTransactionCollection : System.Collections.CollectionBase
	{
		virtual public void Add(StatementTransaction NewStatementTransaction)
		{
			List.Add(NewStatementTransaction);
		}

		virtual public StatementTransaction this[int Index]
		{
			get
			{
				return ((StatementTransaction)(List[Index]));
			}
		}
	}
}
