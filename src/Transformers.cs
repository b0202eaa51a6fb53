using System.Xml.Serialization;
using System.Collections.Generic;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// POCO that represents a set of transformers.
	/// </summary>
	public sealed class Transformers
	{
		/// <summary>
		/// This has no setter, so XmlSerializer adds items to this instance when reading.
		/// </summary>
		private List<Transformer> _transformers = new List<Transformer>();

		/// <summary>
		/// The collection of Transformer objects
		/// </summary>
		public List<Transformer> TransformerCollection
		{
			get { return _transformers; }
		}
	}
}
