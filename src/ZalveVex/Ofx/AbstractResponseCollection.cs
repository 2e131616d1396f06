/*
 * Typed list over CollectionBase whose items are themselves AbstractResponseCollection instances,
 * appended by Add and read back by index.
 */
using System;

namespace ZalveVex.Ofx
{
	public class AbstractResponseCollection : System.Collections.CollectionBase
	{
		virtual public void Add(AbstractResponseCollection NewAbstractResponseCollection)
		{
			List.Add(NewAbstractResponseCollection);
		}

		virtual public AbstractResponseCollection this[int Index]
		{
			get
			{
				// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the
				// underlying list.
				return ((AbstractResponseCollection)(List[Index]));
			}
		}
	}
}
