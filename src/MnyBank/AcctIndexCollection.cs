using System;
using System.Collections;

namespace MnyBank
{
	/// <summary>
	/// Summary description for AcctIndexCollection.
	/// </summary>
	public class AcctIndexCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Accepts null and duplicates; entries keep insertion order and the indexer casts each
		/// back to AcctIndex.
		/// </summary>
		public virtual void Add(AcctIndex NewAcctIndex)
		{
			base.List.Add(NewAcctIndex);
		}
		/// <summary>
		/// An out-of-range index throws ArgumentOutOfRangeException from the underlying list.
		/// </summary>
		public virtual AcctIndex this [int Index] 
		{
			get {return (AcctIndex)base.List[Index];}
		}

		/// <summary>
		/// Constructor for AcctIndexCollection
		/// </summary>
		public AcctIndexCollection()
		{			
		}
	}
}
