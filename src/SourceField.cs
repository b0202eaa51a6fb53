using System.Xml.Serialization;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// POCO that represents the field that corresponds to a target
	/// field in the Schema Map XML.
	/// </summary>
	public sealed class SourceField
	{
		/// <summary>
		/// All fields default to "", so attributes left out of the XML read back as empty.
		/// </summary>
		private string _name = "";
		private string _transformer = "";
		private string _transformerParams = "";

		/// <summary>
		/// The name of the source field
		/// </summary>
		[XmlAttribute]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// The transformer for the source, of the form:
		/// Sage.Business.Data.Transforms.SQLServerToSQLServerTransformers+MyTransformer, Sage.Business.Data
		/// <seealso cref="SourceField#TransformerParams" />
		/// </summary>
		[XmlAttribute]
		public string Transformer
		{
			// The value is a type name with its assembly, separated by a comma.
			get { return _transformer; }
			set { _transformer = value; }
		}

		/// <summary>
		/// Parameters for Transformer object, of the form :
		/// { key:value, key2:value2 }
		/// </summary>
		[XmlAttribute]
		public string TransformerParams
		{
			// This is kept as raw text. Nothing in this file parses it.
			get { return _transformerParams; }
			set { _transformerParams = value; }
		}
	}
}
