using System.Xml.Serialization;
using System.Xml;

namespace Sage.Business.Transportation {
	/// <summary>
	/// Utility class for reading Transformer XML.
	/// </summary>
	public static class TransformerReader 
	{
		/// <summary>
		/// Reads a transformers XML file and returns a new Transformers object.
		/// </summary>
		/// <param name="filename">A transformer XML file to read</param>
		public static Transformers Read(string filename) {
			// Unlike SchemaMapManager.Read, this accepts only a path and has no fallback to raw
			// XML text.
			XmlSerializer s = 
				new XmlSerializer(typeof(Transformers));
			XmlTextReader textReader =
				new XmlTextReader(filename);
			// Clearing the resolver keeps external DTDs and entities from being fetched.
			textReader.XmlResolver = null;
			Transformers t;
			try
			{
				t = s.Deserialize(textReader) as Transformers;
			}
			finally
			{
				textReader.Close();
			}
			return t;
		}

	}
}
