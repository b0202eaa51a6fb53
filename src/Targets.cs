using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Sage.Business.Transportation 
{
	/// <summary>
	/// The POCO for the root node of the schema Map XML file. This root node
	/// contains a collection of database nodes and a collection of target
	/// nodes.
	/// </summary>
	public sealed class Targets
	{
		/// <summary>
		/// Targets are held in a List, while databases use a Collection. XmlSerializer fills both
		/// through their getters.
		/// </summary>
		private List<Target> _targets = new List<Target>();
		private Collection<Database> _databases = new Collection<Database>();
		private string _transformerFile = "";

		/// <summary>
		/// The collection of target nodes
		/// </summary>
		public List<Target> TargetCollection
		{
			get { return _targets; }
		}

		/// <summary>
		/// The collection of database nodes
		/// </summary>
		public Collection<Database> DatabaseCollection
		{
			// Ids here should be unique, since FindDatabase returns only the first match.
			get { return _databases; }
		}		

		/// <summary>
		/// The path to the transformer file (XML) as an attribute of the
		/// targets node.
		/// </summary>
		[XmlAttribute]
		public string TransformerFile
		{
			// Defaults to "" when the attribute is absent.
			get { return _transformerFile; }
			set { _transformerFile = value; }
		}

		/// <summary>
		/// Finds a database by the database id.
		/// </summary>
		/// <param name="databaseId">The database to locate.</param>
		/// <returns>The database with the id given, or null if no database
		/// with the given id is found.</returns>
		public Database FindDatabase(string databaseId)
		{
			// The result stays null when nothing matches, including when the collection is empty.
			Database db = null;

			foreach (Database current in this.DatabaseCollection)
			{
				// The match is case-sensitive and exact. The first match wins, so duplicate ids
				// hide the later entries.
				if (current.Id == databaseId)
				{
					db = current;
					break;
				}
			}
			return db;
		}
	}
}
