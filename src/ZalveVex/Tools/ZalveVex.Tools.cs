/*
 * Collects MsgListItem entries, keeps the highest severity seen and raises NewMessage for each
 * single item added. Listeners receive the item through MsgEventArgs after it is already in the
 * list.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace ZalveVex.Tools

{
	/// <summary>
	/// Description résumée de MsgCollection.
	/// </summary>
	public class MsgCollection: System.Collections.CollectionBase
	{ private MsgSeverityEnum _severity;

	   [XmlElement("SEVERITY", typeof(MsgSeverityEnum))]
	   public MsgSeverityEnum Severity
	   {	get { return _severity; }
	   }  // fin get  Severity

	   public MsgCollection()
		{   _severity = MsgSeverityEnum.INFO;	 }  // fin MsgCollection()
	
	   // Evènement declaration
	   public event MsgEventHandler NewMessage;
	
	   protected virtual void OnNewMessage(MsgEventArgs e)
	   {
		// Moves the running severity only upward, comparing the enum's underlying values, so it
		// never drops back once a higher level is recorded.
		if (e.Message.Severity > _severity)
		{_severity = e.Message.Severity;}

		// Checks for subscribers first, since invoking an event with none attached would throw.
		if (NewMessage!= null)
		{	NewMessage(this, e);	}
	   }

	   public virtual void Add(MsgListItem NewMsgListItem)
	   {
		List.Add(NewMsgListItem);
			MsgEventArgs EA = new MsgEventArgs(NewMsgListItem);
			OnNewMessage(EA);
	   }
	   public virtual void Add(MsgCollection NewMsgListCol)
	   {
		// Appending a whole collection neither raises NewMessage nor updates Severity.
		foreach (MsgListItem MI in NewMsgListCol)
		{
		   List.Add(MI);
		}
		}

	   public virtual MsgListItem this[int Index]
	   {
		get { return (MsgListItem)List[Index]; }
	   }  // fin [int Index]

	   public void Serialize(StreamWriter sw)
	   {
		XmlSerializer serializer = new XmlSerializer(typeof(MsgCollection));
		serializer.Serialize(sw, this);
	   }	   
	}
	public delegate void MsgEventHandler(
		object sender, MsgEventArgs e);

	public class MsgEventArgs : EventArgs
	{
		private MsgListItem _message;
		public MsgListItem Message
		{
			get { return _message; }
		}
	
		public MsgEventArgs(MsgListItem message)
		{
			_message = message;
		}
	  
	}   
}
