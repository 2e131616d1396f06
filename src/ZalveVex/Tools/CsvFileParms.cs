using System;
using System.IO;
using System.Xml.Serialization;

namespace ZalveVex.Tools

{
	/// <summary>
	/// Description résumée de CsvFileParms.
	/// </summary>
	public class CsvFileParms
	{private char _separator;
	 private long _firstLine;

		public char Separator
		{  get
		   {  return _separator;}
		}
		public long FirstLine
		{  get
		   {  return _firstLine;}
		}

		/// <summary>
		/// Reads the whole stream and counts the fields per line for tab, comma and semicolon. The
		/// separator giving the most fields wins. Example: "a;b;c" gives 3 for ';' and 1 for the
		/// others, so ';' is chosen.
		/// </summary>
		public CsvFileParms(StreamReader rstr)
		{	int    maxSep   = 0;
			int    maxCom   = 0;
			int    maxPvrg  = 0;
			int    maxSepk  = 0;
			string inLine   = "";
			int    nbField  = 0;
			long   startPos = rstr.BaseStream.Position;

			while (rstr.Peek()!= -1)
			{inLine   = rstr.ReadLine();
			 nbField  = inLine.Split('\t').Length;
			 if (nbField > maxSep ) {maxSep  = nbField;}  // fin if 
			 nbField  = inLine.Split(',').Length;
			 if (nbField > maxCom) {maxCom  = nbField;}
			 nbField  = inLine.Split(';').Length;
			 if (nbField > maxPvrg) {maxPvrg  = nbField;}
			}  // fin while
			// Restores the position of the underlying stream, and drops the reader's buffer, so
			// the caller can read again from where detection started.
			rstr.BaseStream.Position = startPos;
			rstr.DiscardBufferedData();

			// Ties favour tab, then semicolon. An empty stream leaves all counts at 0, so tab is
			// kept.
			_separator = '\t';
			maxSepk    = maxSep;
			if (maxPvrg > maxSep)
			{ _separator = ';';
			 maxSepk    = maxPvrg;
			}  // fin maxPvrg    if
			if ((maxCom > maxSep)&(maxCom > maxPvrg))
			{ _separator = ',';
			 maxSepk    = maxCom;
			}  // fin maxCom    if
			
			_firstLine= startPos;
			// Stops at the first line that reaches the winning field count; FirstLine counts the
			// lines before it, from the start position (0 when read from the start).
			while (rstr.Peek()!= -1)
			{  inLine   = rstr.ReadLine();
			   nbField  = inLine.Split(_separator).Length;
			   if (nbField == maxSepk) {break;}   //	Found !!!
				_firstLine++;
			}  // fin while
			rstr.BaseStream.Position = startPos;
			rstr.DiscardBufferedData();
		}  // fin CsvFileParms
	}  // fin Class CsvFileParms


	/// <summary>
	/// Description résumée de CsvSplit.
	/// </summary>
	public class CsvSplit
	{	private char _separator;

		public char Separator
		{  get
		   {  return _separator;}
		   set
		   {  _separator = value;}
		}           
		/// <summary>
		/// The separator as a one-character string, for APIs that take strings.
		/// </summary>
		public string SSep
		{  get
		   {  return _separator.ToString();}
		}
		
		public CsvSplit(char separator)
		{_separator = separator;}
	}  // fin class CsvSplit
}
