namespace MnyBank
{
	/// <summary>
	/// Summary description for AcctIndex.
	/// </summary>
	public class AcctIndex
	{
		private int i;
		private int j;

		#region	assessor
		public int I
		{
			get {return i;}
			set {i=value;}
		}
		public int J
		{
			get {return j;}
			set {j=value;}
		}
		#endregion


		/// <summary>
		/// Stores the two indexes exactly as given; no range or sign check is made.
		/// </summary>
		public AcctIndex (int vali, int valj)
		{
			i = vali;
			j = valj;
		}
	}
}
