using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// POCO for a SyncLogEntry.
	/// </summary>
	public class SyncLogEntry
	{
		/// <summary>
		/// Fields have no initializers, so attributes missing from the log file stay null.
		/// </summary>
		private string _sourceDatabase;
		private string _targetTable;
		private string _targetDatabase;
		private string _sourceDatabaseType;
		private string _targetDatabaseType;
		private string _syncQuery;
		private string _mapFile;
		private string _targetId;
		private string _sourceId;

		/// <summary>
		/// SourceTables has only a getter. XmlSerializer fills the existing collection on read, so
		/// the field must stay initialized.
		/// </summary>
		private Collection<SourceTable> _sourceTables = new Collection<SourceTable>();

		/// <summary>
		/// The location of the mapfile used
		/// </summary>
		[XmlAttribute]
		public string MapFile
		{
			get { return _mapFile; }
			set { _mapFile = value; }
		}

		/// <summary>
		/// Name of the source database
		/// </summary>
		[XmlAttribute]
		public string SourceDatabase
		{
			get { return _sourceDatabase; }
			set { _sourceDatabase = value; }
		}

		/// <summary>
		/// Name of the target database
		/// </summary>
		[XmlAttribute]
		public string TargetDatabase
		{
			get { return _targetDatabase; }
			set { _targetDatabase = value; }
		}

		/// <summary>
		/// Source database type
		/// </summary>
		[XmlAttribute]
		public string SourceDatabaseType
		{
			get { return _sourceDatabaseType; }
			set { _sourceDatabaseType = value; }
		}

		/// <summary>
		/// Target database type
		/// </summary>
		[XmlAttribute]
		public string TargetDatabaseType
		{
			get { return _targetDatabaseType; }
			set { _targetDatabaseType = value; }
		}

		/// <summary>
		/// One or more target tables
		/// </summary>
		[XmlAttribute]
		public string TargetTable
		{
			// UpdateSyncLog copies Target.Table into this value unchanged.
			get { return _targetTable; }
			set { _targetTable = value; }
		}
		/// <summary>
		/// The query used to synchronize data
		/// </summary>
		[XmlAttribute]
		public string SyncQuery
		{
			get { return _syncQuery; }
			set { _syncQuery = value; }
		}

		/// <summary>
		/// Target identifier from the map file
		/// </summary>
		[XmlAttribute]
		public string TargetId
		{
			// This holds the map-file database id, whereas TargetDatabase holds the resolved
			// DatabaseName.
			get { return _targetId; }
			set { _targetId = value; }
		}

		/// <summary>
		/// Source identifier from the mapfile
		/// </summary>
		[XmlAttribute]
		public string SourceId
		{
			// This holds the map-file id of the source database, whereas SourceDatabase holds its
			// resolved name.
			get { return _sourceId; }
			set { _sourceId = value; }
		}

		/// <summary>
		/// Collection of source tables
		/// </summary>
		public Collection<SourceTable> SourceTables
		{
			get { return _sourceTables; }
		}
	}
}
