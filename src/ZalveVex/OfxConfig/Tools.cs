/*
 * Defines XML-serializable configuration element classes and reads or writes the whole CONFIG tree
 * with XmlSerializer. LoadConfig turns a file into a CONFIG and returns null when the root element
 * does not match. WriteConfig replaces a file with the serialized tree. Every element is marked
 * unqualified, so the child tags carry no namespace prefix.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Net.Mime;

namespace ZalveVex.OfxConfig
{
    #region Config Classes
    /// <summary>
    /// Holds a SEP element and a sequence of COL elements. Because COL names an array with
    /// XmlElement, each entry appears as its own COL tag, with no wrapping element.
    /// </summary>
    [System.SerializableAttribute()]
    public class CONFIGACCOUNTCOLS
    {

        private string sEPField;

        private CONFIGACCOUNTCOLSCOL[] cOLField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SEP
        {
            get
            {
                return this.sEPField;
            }
            set
            {
                this.sEPField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("COL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONFIGACCOUNTCOLSCOL[] COL
        {
            get
            {
                return this.cOLField;
            }
            set
            {
                this.cOLField = value;
            }
        }
    }

    /// <summary>
    /// A row of four string elements; a missing element leaves its property null after
    /// deserialization.
    /// </summary>
    [System.SerializableAttribute()]
    public class CONFIGACCOUNTName2MemoROW
    {

        private string nAMEField;

        private string nAMENEWField;

        private string mEMOField;

        private string tRNTYPEField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NAME
        {
            get
            {
                return this.nAMEField;
            }
            set
            {
                this.nAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NAMENEW
        {
            get
            {
                return this.nAMENEWField;
            }
            set
            {
                this.nAMENEWField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MEMO
        {
            get
            {
                return this.mEMOField;
            }
            set
            {
                this.mEMOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRNTYPE
        {
            get
            {
                return this.tRNTYPEField;
            }
            set
            {
                this.tRNTYPEField = value;
            }
        }
    }


    #endregion

    public class Tools
    {
        public static CONFIG LoadConfig(string filename)
        {
            CONFIG oCONFIG=null;
            // FileMode.Open requires the file to exist, so a missing file throws here, before the
            // try block.
            Stream inStream = new FileStream(filename, FileMode.Open);
            XmlTextReader reader = new XmlTextReader(inStream);
            // A null resolver stops the reader from fetching external DTDs or entities that the
            // file references.
            reader.XmlResolver = null;

            XmlSerializer serializer = new XmlSerializer(typeof(CONFIG));
            // A root element that does not match CONFIG gives null rather than an exception.
            // Callers must test for null before using the result. The file is closed either way.
            try
            {
                if (serializer.CanDeserialize(reader))
                {
                    oCONFIG = (CONFIG)serializer.Deserialize(reader);
                    return oCONFIG;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                inStream.Close();
            }
        }

        public static void WriteConfig(CONFIG oCONFIG,string filename)
        {
            // FileMode.Create truncates an existing file, so if Serialize throws, the file is left
            // empty or only partly written. Closing the writer also closes the stream.
            Stream OutStream=new FileStream(filename, FileMode.Create);
            TextWriter writer = new StreamWriter(OutStream);

            XmlSerializer serializer = new XmlSerializer(typeof(CONFIG));
            try
            {
                serializer.Serialize(writer, oCONFIG);
            }
            finally
            {
                writer.Close();
            }

        }

    }

}
