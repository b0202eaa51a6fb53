using System.Xml.Serialization;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// A POCO for a source table;
	/// </summary>
	public class SourceTable
	{
		/// <summary>
		/// With no initializer, an element without a Name attribute leaves this null.
		/// </summary>
		private string _name;

		/// <summary>
		/// The qualified name of a source table
		/// </summary>
		[XmlAttribute]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

	}
}
