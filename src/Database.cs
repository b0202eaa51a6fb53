using System.Xml.Serialization;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// A database, as loaded from the schema map XML file.
	/// </summary>
	public sealed class Database
	{
		/// <summary>
		/// Fields start as empty strings, so a database element missing an attribute deserializes
		/// to "" rather than null.
		/// </summary>
		private string _id = "";
		private string _database = "";
		private string _databaseType = "";

		/// <summary>
		/// The schema map-specific (but unique) identifier for this database.
		/// </summary>
		[XmlAttribute]
		public string Id
		{
			// Targets.FindDatabase matches on this value with an exact, case-sensitive comparison.
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// The identifier for this database in the database systems area of the
		/// registry. This is what the database actually is named. 
		/// </summary>
		[XmlAttribute]
		public string DatabaseName
		{
			// SyncLog copies this value into each log entry, and searches of the log compare
			// against it.
			get { return _database; }
			set { _database = value; }
		}

		/// <summary>
		/// ID directly corresponding to the database system that you are
		/// actually connecting to. 
		/// </summary>
		[XmlAttribute]
		public string DatabaseType
		{
			get { return _databaseType; }
			set { _databaseType = value; }
		}
	}
}
