/*
 * Typed list of AbstractTransactionResponse items; the bank and credit card message-set readers
 * fill it while parsing, then copy it by index into their Items arrays.
 */
using System;

namespace ZalveVex.Ofx
{
	public class AbstractTransactionResponseCollection : System.Collections.CollectionBase
	{
		virtual public void Add(AbstractTransactionResponse NewAbstractTransactionResponse)
		{
			List.Add(NewAbstractTransactionResponse);
		}

		virtual public AbstractTransactionResponse this[int Index]
		{
			get
			{
				return ((AbstractTransactionResponse)(List[Index]));
			}
		}
	}
}
