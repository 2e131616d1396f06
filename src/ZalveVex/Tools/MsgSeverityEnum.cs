/*
 * Three message severity levels, XML-serialized under a fixed type namespace.
 */
using System;

namespace ZalveVex.Tools
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace = "http://ofx.net/types/2003/04")]
	public enum MsgSeverityEnum
	{

		/// <summary>
		/// Implicit values are 0, 1 and 2, so reordering changes them.
		/// </summary>
		INFO,

		WARN,

		ERROR,
	}
}
