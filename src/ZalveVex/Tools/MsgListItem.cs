/*
 * Holds one log message with its creation time, severity, numeric code and text, mapped to the XML
 * elements TIME, SEVERITY, CODE and MESSAGE for XmlSerializer, and formats it as one tab-separated
 * line.
 */
using System;
using System.Xml.Serialization;

namespace ZalveVex.Tools

{	/// <summary>
	/// Description résumée de Message.
	/// </summary>
	
	[Serializable()]
	[XmlInclude(typeof(MsgListItem))] 
	public class MsgListItem
	{  private DateTime _timeStamp;
	   private MsgSeverityEnum _severity;
	   private int _code;
	   private string _message;

	   [XmlElement("TIME", typeof(System.DateTime))]
	   public DateTime TimeStamp
	   {get { return _timeStamp; }
	    set { _timeStamp = value; }
	   }  // fin get / set TimeStamp

	   [XmlElement("SEVERITY", typeof(MsgSeverityEnum))]
	   public MsgSeverityEnum Severity
	   {get { return _severity; }
	    set { _severity = value; }
	   }  // fin get / set Severity

	   [XmlElement("CODE", typeof(int))]
	   public int Code
	   {get { return _code; }
	    set { _code = value; }
	   }  // fin get / set Code

	   [XmlElement("MESSAGE", typeof(string))]
	   public string Message
	   {get { return _message; }
	    set { _message = value; }
	   }

	   /// <summary>
	   /// Parameterless constructor, which XmlSerializer needs; defaults to the current local time,
	   /// INFO severity, code 0 and an empty message.
	   /// </summary>
	   public MsgListItem()
	   {
		_timeStamp = System.DateTime.Now;
		_severity  = MsgSeverityEnum.INFO;
		_code      = 0;
		_message   = String.Empty;	 
	   }
	   public MsgListItem(string message):this()
	   {
		_message = message;
	   }

	   public MsgListItem(MsgSeverityEnum severity,int code, string message)
	   {
		_timeStamp   = System.DateTime.Now;
		_severity    = severity;
		_code        = code;
		Message      = message;
	   }

	   public string ToSring()
	   {
		string temp;
		// Writes the date as yyyy/MM/dd, then a space, then the time as HHmmss with no separators,
		// followed by severity, code and message, all joined by tabs.
		temp = String.Format("{0:yyyy/MM/dd HHmmss}\t{1}\t{2}\t{3}",
					_timeStamp, _severity, _code, _message);
		return temp;
	   }
	}
}
