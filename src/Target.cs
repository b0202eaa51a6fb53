using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// A POCO representing the targets (or rather a target) as it exists in
	/// the schema map xml.
	/// </summary>
	public sealed class Target
	{
		/// <summary>
		/// Enumeration of ways this conflict can resolve
		/// </summary>
		public enum ConflictResolution
		{
			/// <summary>
			/// Don't check for conflicts, just blindly put data into target.
			/// </summary>
			DontCheckForConflicts = 0,

			/// <summary>
			/// Update targetDB with newer data when conflicts occur.
			/// </summary>
			UpdateConflictingData,

			/// <summary>
			/// Leave targetDB data alone when conflicts occur.
			/// </summary>
			LeaveTargetAlone
		}
		/// <summary>
		/// Enumeration for the way this target (and map file) should
		/// be handled
		/// </summary>
		public enum MigrationType
		{
			///<summary>
			/// A non-repeatable migration process. This is the default
			/// and historical value used in schema map files.
			///</summary>
			MigrateData = 0,
			///<summary>
			/// A possibly repeatable synchronization 
			///</summary>
			SynchronizeData,
		}

		/// <summary>
		/// String fields default to "", so absent attributes read back as empty rather than null.
		/// </summary>
		private string _name = "";
		private string _targetDatabase = "";
		private string _sourceDatabase = "";
		private string _table = "";
		private string _query = "";
		private string _syncQuery = "";
		private string _conflictQuery = "";
		private string _rowCheckerTypeAndAssembly = "";
		/// <summary>
		/// No setter exists, so XmlSerializer adds fields to this instance when reading.
		/// </summary>
		private Collection<TargetField> _fields = new Collection<TargetField>();
		private MigrationType _migrationType;
		private ConflictResolution _conflictResolution;

		/// <summary>
		/// The collection of target fields that exist under this target
		/// </summary>
		public Collection<TargetField> FieldCollection
		{
			// The collection is returned directly, so callers' changes affect this target and what
			// is written back.
			get { return _fields; }
		}

		/// <summary>
		/// A row checker type: if a target comes in with this identifier,
		/// then an IRowChecker interface will be instantiated.
		/// IRowChecker determines whether a row processed by this target
		/// is necessary to be run against the schema map. For instance,
		/// a par_cd of "CNTRAH_MIGRATION" would be skipped by this check
		/// since that type of data migration is not performed here.
		/// </summary>
		[XmlAttribute]
		public string RowChecker
		{
			get { return _rowCheckerTypeAndAssembly; }
			set { _rowCheckerTypeAndAssembly = value; }
		}

		/// <summary>
		/// An identifier for this target/table editor
		/// </summary>
		[XmlAttribute]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Target database identifier, indicating the destination schema for this particular
		/// target
		/// </summary>
		[XmlAttribute]
		public string TargetDatabase
		{
			// This is matched against Database.Id through Targets.FindDatabase, not against a
			// database name.
			get { return _targetDatabase; }
			set { _targetDatabase = value; }
		}

		/// <summary>
		/// Source database identifier, indicating the source schema for this
		/// particular target
		/// </summary>
		[XmlAttribute]
		public string SourceDatabase
		{
			// This is also a Database.Id, resolved through Targets.FindDatabase.
			get { return _sourceDatabase; }
			set { _sourceDatabase = value; }
		}

		/// <summary>
		/// Table that this target field maps to
		/// </summary>
		[XmlAttribute]
		public string Table
		{
			get { return _table; }
			set { _table = value; }
		}

		/// <summary>
		/// The first query run when this target is processed to retrieve 
		/// the source data.
		/// </summary>
		[XmlAttribute]
		public string Query
		{
			// SyncLog scans this text for a FROM clause to record the source tables. Queries that
			// do not fit that pattern log no tables.
			get { return _query; }
			set { _query = value; }
		}

		/// <summary>
		/// This query is run when there exists data in the source AND target,
		/// and propagates data from the source database into targets marked as
		/// such. For instance: when synchronizing financial services, we don't
		/// want to blindly put account information into 50 different systems and
		/// need to overwrite previously entered data - we want to selectively update
		/// from a source data base to a target.
		/// </summary>
		[XmlAttribute]
		public string SynchronizationQuery
		{
			get { return _syncQuery; }
			set { _syncQuery = value; }
		}

		/// <summary>
		/// The query run when conflicts exist between two tables; both the 
		/// ConflictResolutionChoice flag AND data existing in targets are checked for
		/// when running data references against ConflictQuery values.
		/// </summary>
		[XmlAttribute]
		public string ConflictQuery
		{
			get { return _conflictQuery; }
			set { _conflictQuery = value; }
		}

		/// <summary>
		/// Enumeration that determines how the schemamap should be applied when running
		/// bulk updates - MigrateData (original value) indicates a non-repeatable and
		/// data destructive data migration, while SynchronizeData indicates that the
		/// target will be updated if data exists in the source (and if target data is older,
		/// IF the ConflictResolutionChoice value is set correctly).
		/// </summary>
		[XmlAttribute]
		public MigrationType TypeOfMigration
		{
			// The enum is serialized by member name, so renaming a member breaks existing map
			// files.
			get { return _migrationType; }
			set { _migrationType = value; }
		}

		/// <summary>
		/// Enumeration that determines how conflicts should be handled if using the
		/// MigrationType of SynchronizeData.
		/// TimeStamp column is checked in both rows to determine which data is
		/// more recent (or if there is a true conflict), and based on the 3 above
		/// described ways this data may be processed, an instruction will be provided
		/// back to the Migration service to act on.
		/// </summary>
		[XmlAttribute]
		public ConflictResolution ConflictResolutionChoice
		{
			get
			{
				// The enum is stored in the XML by member name, so renaming a member breaks
				// existing files.
				return _conflictResolution;
			}
			set
			{
				_conflictResolution = value;
			}
		}
	}
}
