/*
 * Typed list over CollectionBase holding AbstractResponseMessageSet items; Add appends to the end
 * and the indexer returns them in insertion order.
 */
using System;

namespace ZalveVex.Ofx
{
	public class AbstractResponseMessageSetCollection : System.Collections.CollectionBase
	{
		virtual public void Add(AbstractResponseMessageSet NewAbstractResponseMessageSet)
		{
			List.Add(NewAbstractResponseMessageSet);
		}

		virtual public AbstractResponseMessageSet this[int Index]
		{
			get
			{
				return ((AbstractResponseMessageSet)(List[Index]));
			}
		}
	}
}
