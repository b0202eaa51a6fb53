using System.Xml.Serialization;
using System.Collections.ObjectModel;


namespace Sage.Business.Transportation
{
	/// <summary>
	/// A POCO that represents a target field in the Schema Map XML
	/// </summary>
	public sealed class TargetField
	{
		private string _name = "";
		private string _transformer = "";
		private string _transformerParams = "";
		/// <summary>
		/// Having no setter, this collection is filled in place by XmlSerializer. Replacing the
		/// field breaks deserialization.
		/// </summary>
		private Collection<SourceField> _sources = new Collection<SourceField>();
		private bool _mapped = false;
		/// <summary>
		/// All string fields default to "", so attributes left out of the XML read back as empty,
		/// not null.
		/// </summary>
		private string _atAGlance = "";

		/// <summary>
		/// A string containing user-friendly data for display for this 
		/// target field, such as '5 of 20 fields are mapped'.
		/// </summary>
		[XmlAttribute]
		public string AtAGlance
		{
			get
			{
				return _atAGlance;
			}
			set
			{
				_atAGlance = value;
			}
		}

		/// <summary>
		/// The collection of source fields that map to this target
		/// </summary>
		public Collection<SourceField> SourceCollection
		{
			get { return _sources; }
		}
		/// <summary>
		/// Is this node mapped?
		/// </summary>
		[XmlAttribute]
		public bool Mapped
		{
			get
			{
				// This defaults to false when the attribute is absent.
				return _mapped;
			}
			set
			{
				_mapped = value;
			}
		}

		/// <summary>
		/// The name of the target field
		/// </summary>
		[XmlAttribute]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// The transformer for the target, of the form:
		/// Sage.Business.Data.Transforms.SQLServerToSQLServerTransformers+MyTransformer, Sage.Business.Data
		/// <seealso cref="TargetField#TransformerParams" />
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
			get { return _transformerParams; }
			set { _transformerParams = value; }
		}		
	}
}
