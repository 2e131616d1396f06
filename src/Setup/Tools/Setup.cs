/*
 * Groups static helpers for per-user registry keys, file-type registration, assembly name and
 * version, and reading embedded resources as files, streams or XML readers. IsValidXml gives an
 * XML file and an embedded schema to XmlValidator, which records validation messages instead of
 * throwing them. CmdArgs splits command-line arguments into plain file names and slash- or
 * dash-prefixed switches, stored as Param entries in a ParamCollection that can be searched by
 * key.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
namespace Setup.Tools
{
	#region Setup

	public class Setup
	{
		#region registry

		/// <summary>
		/// Creates or opens HKEY_CURRENT_USER\Software\&lt;fixed author subkey&gt;\&lt;softname&gt;
		/// and returns it open for writing; the caller must close it.
		/// </summary>
		public static RegistryKey SetRegKey(string softname)
		{
			RegistryKey rk=Microsoft.Win32.Registry.CurrentUser;
			RegistryKey sk1=rk.OpenSubKey("Software",true);
			RegistryKey skdev=sk1.CreateSubKey("Sample Author");
			RegistryKey sk=skdev.CreateSubKey (softname);
			skdev.Close();
			sk1.Close();
			return sk;
		}
	
		/// <summary>
		/// Returns the product key opened read-only, or null when either the author subkey or the
		/// product subkey is missing.
		/// </summary>
		public static RegistryKey GetRegKey(string softname)
		{
			RegistryKey rk=Microsoft.Win32.Registry.CurrentUser;
			RegistryKey sk1=rk.OpenSubKey("Software",true);
			RegistryKey skdev=sk1.OpenSubKey("Sample Author");
			sk1.Close();
			if (skdev == null) return null;
			foreach (string sname in skdev.GetSubKeyNames())
			{
				// Names are matched with an exact, case-sensitive comparison, so a subkey
				// differing only in case is reported as missing.
				if (sname.Equals(softname)) {RegistryKey sk=skdev.OpenSubKey(softname); skdev.Close(); return sk;}
			}
			skdev.Close();
			return null;
		}
		#endregion

		#region file shell

		/// <summary>
		/// Registers an extension in HKEY_CLASSES_ROOT. For ext abc, .abc points to abc.Document
		/// with content type text/abc, whose icon is the first one in this assembly and whose Open
		/// command starts this assembly with the file.
		/// </summary>
		public static void AssignExt(string ext)
		{
			string appl=System.Reflection.Assembly.GetExecutingAssembly().Location;
			RegistryKey rk=Microsoft.Win32.Registry.ClassesRoot;
			RegistryKey etype=rk.CreateSubKey("."+ext);
			etype.SetValue("", ext+".Document");
			etype.SetValue("Content Type", "text/"+ext);
			etype.Close();
			RegistryKey ddoc=rk.CreateSubKey(ext+".Document");

			RegistryKey dicon=ddoc.CreateSubKey("DefaultIcon");
			dicon.SetValue("","\""+appl+"\",0");
			dicon.Close();

			RegistryKey shell=ddoc.CreateSubKey("Shell");

			RegistryKey myopen=shell.CreateSubKey("Open");
			RegistryKey mycmd=myopen.CreateSubKey("Command");
			// The quotes keep the paths with spaces intact, and %1 passes the opened file as the
			// first argument.
			mycmd.SetValue("","\""+appl+"\" \"%1\"");
			mycmd.Close();
			myopen.Close();
			shell.Close();
			ddoc.Close();
		}
		#endregion

		public static string GetProductName()
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
		}

		public static string GetProductVersion()
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}
		#region resource file
		/// <summary>
		/// Copies a text resource to a file line by line, so line endings become the platform
		/// default and a final newline is always written.
		/// </summary>
		public static void Res2File(string resname, string resfile, string filename)
		{
			MemoryStream ms = Res2MemoryStream(resname, resfile);
			StreamReader sr=new StreamReader(ms);
			TextWriter tw = new StreamWriter(filename);
			while (sr.Peek() != -1)
			{
				tw.WriteLine(sr.ReadLine());
			}
			sr.Close();
			tw.Close();
		}
		#endregion
		#region ressource memorystream
		/// <summary>
		/// The resource must be stored as a byte array; the cast fails for any other type.
		/// </summary>
		public static MemoryStream Res2MemoryStream(string resname, string resfile)
		{
			ResourceManager resman = new ResourceManager(resname, Assembly.GetExecutingAssembly());
			return new MemoryStream((byte[])(resman.GetObject(resfile)));
		}
		#endregion
		#region ressource Xsd
		public static XmlTextReader Res2XmlTextReader(string resname, string resfile)
		{
			MemoryStream ms = Res2MemoryStream(resname, resfile);
			return new XmlTextReader(ms);
		}
		#endregion
		#region xml validator
		/// <summary>
		/// True only if the file parses and produced no schema validation message; the messages
		/// themselves are not returned here.
		/// </summary>
		public static bool IsValidXml(string filename, string resname, string resfile)
		{
			XmlTextReader rxml=new XmlTextReader(filename);
			XmlTextReader rxsd=Res2XmlTextReader(resname, resfile);
			
			XmlValidator xmlvalid=new XmlValidator(rxml, rxsd);
			return xmlvalid.IsValid;
		}
		#endregion
	
	}
	#endregion

	#region XmlValidator
	public class XmlValidator
	{
		#region property
		private bool isValid;
		private string message;
		public bool IsValid
		{
			get { return isValid; }
		}
		public string Message
		{
			get { return message; }
		}
		#endregion
		#region constructor
		/// <summary>
		/// Validation runs entirely in the constructor, so IsValid and Message are final once it
		/// returns.
		/// </summary>
		public XmlValidator(XmlTextReader rxml, XmlTextReader rxsd)
		{
			isValid=true;
			message="";
			System.Xml.XmlValidatingReader reader;
			reader = new XmlValidatingReader(rxml);
			reader.ValidationType = ValidationType.Schema;
			// A null target namespace lets the schema supply its own target namespace.
			reader.Schemas.Add(null, rxsd, null);

			// wire the event handler
			reader.ValidationEventHandler += new ValidationEventHandler(this.MyValidationEventHandler);

			// hit the reader until done
			try
			{
				// Schema errors arrive through the handler and reading continues; a malformed
				// document throws XmlException, which ends reading and is recorded the same way.
				while (reader.Read())
				{
					//doesn't need to do anything, just parse it all
				}
			}
			catch (XmlException e)
			{
				isValid=false;
				message=message+e.Message+" ";
			}
			finally
			{
				reader.Close();
			}
			reader.Close();
		}
		#endregion
		#region delegate
		/// <summary>
		/// Each message is appended with a trailing space, so Message lists all of them in reading
		/// order.
		/// </summary>
		private void MyValidationEventHandler(object sender, ValidationEventArgs args)
		{
			isValid=false;
			message=message+args.Message+" ";
		}
		#endregion
	}
	#endregion

	#region CmdArgs
	public class CmdArgs
	{
		#region property
			private string[] files;
			private ParamCollection parms;

			public string[] Files
			{
				get {return files;}
				set {files=value;}
			}
			public ParamCollection Parms
			{
				get {return parms;}
				set {parms=value;}
			}
		#endregion
		#region constructor
			/// <summary>
			/// Two passes: the first parses switches and counts file names so the array can be
			/// sized, the second copies the file names in their original order.
			/// </summary>
			public CmdArgs (string[] args) 
			{
				parms=new ParamCollection();
				int nbf=0;
				for (int i = 0; i < args.Length; i++)
				{
					if (args[i].StartsWith("/") || args[i].StartsWith("-"))
					{
						// Splits at the first colon, so /out:C:\x gives key OUT and value C:\x;
						// the key is upper-cased but the value keeps its case.
						if (args[i].IndexOf(':')>0)
						{
							int colon = args[i].IndexOf(':');
							parms.Add(new Param (args[i].Substring(1,colon-1).ToUpper(), args[i].Substring(colon + 1)));
						}
						else
						{
							// A switch without a colon, such as -v, gets key V and the value set
							// by the one-argument Param constructor.
							parms.Add(new Param(args[i].Substring(1).ToUpper()));
						}
					}
					else
					{
						nbf++;
					}
				}
				files=new string[nbf];
				nbf=0;
				for (int i = 0; i < args.Length; i++)
				{
					if (!args[i].StartsWith("/") && !args[i].StartsWith("-"))
					{
						files[nbf]=args[i];
						nbf++;
					}
				}
		}
		#endregion
	}
	#endregion

	#region Param
	/// <summary>
	/// Summary description for Param.
	/// </summary>
	public class Param
	{
		#region param
			private string pkey;
			private string pvalue;

			public string PKey
			{
				get {return pkey;}
				set {pkey = value;}
			}
			public string PValue
			{
				get {return pvalue;}
				set {pvalue = value;}
			}
			public Param (string skey, string svalue)
			{
				pkey = skey;
				pvalue = svalue;
			}
			/// <summary>
			/// A switch without a value stores the text null, not a null reference.
			/// </summary>
			public Param (string skey)
			{
				pkey = skey;
				pvalue="null";
			}
		#endregion
	}
	#endregion

	#region ParamCollection
	/// <summary>
	/// Summary description for ParamCollection.
	/// </summary>
	public class ParamCollection : System.Collections.CollectionBase
	{
		public virtual void Add(Param NewParam)
		{
			base.List.Add(NewParam);
		}
		public virtual Param this [int Index] 
		{
			get {return (Param)base.List[Index];}
		}
		/// <summary>
		/// Linear search with a case-sensitive match returning the first entry with that key, or
		/// null; keys from CmdArgs are upper-case, so look them up in upper case.
		/// </summary>
		public virtual Param this [string Index] 
		{
			get 
			{
				for (int i=0 ; i < base.Count ; i++)
					if (this[i].PKey.Equals(Index)) return (Param)base.List[i];
				return null;
			}
		}
	}
	#endregion
}
