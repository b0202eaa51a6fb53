using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// A POCO representing the SchemaMapManager, which reads and writes XML to
	/// a file for the purpose of migrating data from one schema to another.
	/// </summary>
	public static class SchemaMapManager
	{
		/// <summary>
		/// Reads an XML file and returns a Targets object loaded with
		/// everything from the XML file.
		/// </summary>
		/// <param name="filename">A source XML file</param>
		public static Targets Read(string filename)
		{
			// A string that is not the path of an existing file is treated as the XML text itself.
			if (File.Exists(filename))
			{
				// read from a file
				XmlSerializer s =
					new XmlSerializer(typeof(Targets));
				XmlTextReader textReader =
					new XmlTextReader(filename);
				// Clearing the resolver stops the reader from fetching external DTDs or entities
				// named in the file.
				textReader.XmlResolver = null;
				Targets t;
				try
				{
					// The "as" cast gives null rather than throwing if the root does not deserialize
					// to Targets.
					t = s.Deserialize(textReader) as Targets;
				}
				finally
				{
					textReader.Close();
				}
				return t;
			}
			else
				return ReadFromXml(filename);
		}

		/// <summary>
		/// Reads an XML string and returns a Targets object loaded with
		/// everything from the XML string.
		/// </summary>
		/// <param name="xml">XML string to use in reading in the schema
		/// map.</param>
		public static Targets ReadFromXml(string xml)
		{
			MemoryStream s = new MemoryStream();
			// StreamWriter uses UTF-8 here, so the stream bytes and any XML encoding declaration
			// must agree.
			StreamWriter sw = new StreamWriter(s);
			sw.Write(xml);
			sw.Flush();
			// The stream must be rewound after writing, or the reader starts at the end and finds
			// no document.
			s.Seek(0, SeekOrigin.Begin);
			XmlSerializer ser = new XmlSerializer(typeof(Targets));
			XmlTextReader textReader = new XmlTextReader(s);
			textReader.XmlResolver = null;
			Targets t = ser.Deserialize(textReader) as Targets;
			textReader.Close();
			return t;
		}

		/// <summary>
		/// Writes a Targets object as a XML file.
		/// </summary>
		/// <param name="filename">Name of the file to write</param>
		/// <param name="t">The Targets object to write</param>
		public static void Write(string filename, Targets t)
		{			
			XmlSerializer s = 
				new XmlSerializer(typeof(Targets));
			XmlTextWriter textWriter =
				new XmlTextWriter(filename, System.Text.Encoding.Default);
			s.Serialize(textWriter, t);
			textWriter.Close();
		}

		/// <summary>
		/// Write a Targets object as an XML string.
		/// </summary>
		/// <param name="t">A Targets object to convert into an XML
		/// string</param>
		/// <returns>A new XML string representing the targets object</returns>
		public static string Write(Targets t) 
		{
			string output = "";
			MemoryStream s = new MemoryStream();
			XmlSerializer ser = new XmlSerializer(typeof(Targets));
			XmlTextWriter textWriter =
				new XmlTextWriter(s, System.Text.Encoding.UTF8);
			ser.Serialize(textWriter, t);
			// Rewinding without flushing the writer first can leave buffered output out of the
			// returned string.
			s.Seek(0, SeekOrigin.Begin);
			StreamReader reader = new StreamReader(s);
			output = reader.ReadToEnd();
			textWriter.Close();
			return output;
		}
	}
}
