using System.Xml.Serialization;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// POCO that represents a Transformer as loaded from a XML file.
	/// </summary>
	public sealed class Transformer
	{
		/// <summary>
		/// Both fields default to "", so absent attributes read back as empty.
		/// </summary>
		private string _typeAndAssembly = "";
		private string _parameters = "";

		/// <summary>
		/// The type of assembly for this transform. Example:
		/// Sage.Business.Data.Transforms.SQLServerToSQLServerTransformers+ActualToForecast, Sage.Business.Data
		/// </summary>
		[XmlAttribute]
		public string TypeAndAssembly
		{
			// The value is a type name with its assembly, separated by a comma.
			get { return _typeAndAssembly; }
			set { _typeAndAssembly = value; }
		}

		/// <summary>
		/// Parameters - { key:value, key2:value2 }		
		/// </summary>
		[XmlAttribute]
		public string Parameters
		{
			get { return _parameters; }
			set { _parameters = value; }
		}
	}
}
