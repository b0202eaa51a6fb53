using System;
using System.Collections.ObjectModel;
using Sage.Configuration;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Text.RegularExpressions;

namespace Sage.Business.Transportation
{
	/// <summary>
	/// POCO for the SchemaMap SyncLog
	/// </summary>
	public class SyncLog
	{
		/// <summary>
		/// A new log starts with an empty collection, so a log with no entries still enumerates
		/// safely.
		/// </summary>
		private Collection<SyncLogEntry> _syncLogEntries = new Collection<SyncLogEntry>();

		/// <summary>
		/// Collection of SyncLogEntry objects for this Synclog
		/// </summary>
		public Collection<SyncLogEntry> SyncLogEntries
		{
			get
			{
				return _syncLogEntries;
			}
			set
			{
				_syncLogEntries = value;
			}
		}

		/// <summary>
		/// Finds the synclog entries that correspond to the given source
		/// table and source database.
		/// </summary>
		/// <param name="sourcetable">Name of the source table to look for</param>
		/// <param name="sourcedatabase">Name of the source database to look for</param>
		/// <returns>A Collection of SyncLogEntry objects</returns>
		public Collection<SyncLogEntry> FindEntriesBySourceTableAndSourceDatabase(string sourcetable, string sourcedatabase)
		{
			Collection<SyncLogEntry> entries = new Collection<SyncLogEntry>();

			// Every entry is scanned, so cost grows with the size of the whole log file.
			foreach (SyncLogEntry current in this.SyncLogEntries)
			{
				// The database name is compared ignoring case.
				if (string.Compare(current.SourceDatabase, sourcedatabase, true) == 0)
				{
					// database found
					foreach (SourceTable currentTable in current.SourceTables)
					{
						// Table names are compared with case, unlike the database name above.
						if (currentTable.Name == sourcetable)
						{
							// source table found
							entries.Add(current);
							// Stopping at the first match adds each entry at most once, even when
							// it lists the table twice.
							break;
						}
					}
				}
			}
			return entries;
		}


		/// <summary>
		/// Given a Target object, parent Targets object, and a string containing
		/// the schema map XML, this function parses the string and target and
		/// fills out a new SyncLogEntry object, and adds this new entry to the
		/// SynchronizationLog on disk.
		/// </summary>
		/// <param name="target">Target of the synchronization</param>
		/// <param name="parent">Targets (root) object of the synchronization</param>
		/// <param name="mapFile">Path to the schemamap file</param>
		public static void UpdateSyncLog(Target target, Targets parent, string mapFile)
		{
			// The whole log is read, appended to and rewritten each time, so runs updating it at
			// the same moment can lose entries.
			SyncLog log = ReadLog();
			SyncLogEntry entry = new SyncLogEntry();
			// FindDatabase returns null for an unknown id, and the dereferences below then throw.
			Database sourceDatabase = parent.FindDatabase(target.SourceDatabase);
			Database targetDatabase = parent.FindDatabase(target.TargetDatabase);

			entry.TargetDatabase = targetDatabase.DatabaseName;
			entry.TargetDatabaseType = targetDatabase.DatabaseType;
			entry.SourceDatabase = sourceDatabase.DatabaseName;
			entry.SourceDatabaseType = sourceDatabase.DatabaseType;
			entry.SyncQuery = target.SynchronizationQuery;
			entry.TargetId = target.TargetDatabase;
			entry.SourceId = target.SourceDatabase;
			entry.MapFile = mapFile;
			entry.TargetTable = target.Table;

			// Captures the comma-separated table list after FROM, either at the end of the query
			// or before " WHERE". A query of "SELECT a FROM t1, t2 WHERE x" yields "t1" and "t2".
			// Joins and other characters end or fail the match.
			Regex r = new Regex(@"(?i)[ ]+FROM[ ]+(?'tables'[a-zA-Z0-9_/'\| ,]*) WHERE|[ ]+FROM[ ]+(?'tables'[a-zA-Z0-9_/'\| ,]*)\Z");
			Match match = r.Match(target.Query);

			// With no match, the entry is still logged, with no source tables.
			if (match.Success)
			{
				string tables = match.Groups["tables"].Value;
				string[] tableArray = tables.Split(new char[] { ',' });
				foreach (string tab in tableArray)
				{
					SourceTable sourceTable = new SourceTable();
					// Trimming removes the spaces the pattern allows around each comma.
					sourceTable.Name = tab.Trim();
					entry.SourceTables.Add(sourceTable);
				}
			}
			log.SyncLogEntries.Add(entry);
			WriteLog(log);
		}
		/// <summary>
		/// Read in the SyncLog from disk and return a SyncLog object
		/// </summary>
		/// <returns>Newly created SyncLog object containing all of the entries
		/// from the SyncLog on disk.</returns>
		public static SyncLog ReadLog()
		{
			string synclogPath = string.Format(System.Globalization.CultureInfo.CurrentCulture,
												"{0}\\CRE\\Synchronization",
												LibraryManager.SharedConfigLocation);
			string xmlPath = Path.Combine(synclogPath, "SyncLog.xml");
			// ReadLog and WriteLog build the same path, and both create the folder if it is
			// missing.
			if (!Directory.Exists(synclogPath))
				Directory.CreateDirectory(synclogPath);

			SyncLog log = new SyncLog();

			if (File.Exists(xmlPath))
			{
				XmlSerializer s = new XmlSerializer(typeof(SyncLog));
				XmlTextReader textReader = new XmlTextReader(xmlPath);
				textReader.XmlResolver = null;
				try
				{
					// A file that does not deserialize as SyncLog yields null here.
					log = s.Deserialize(textReader) as SyncLog;
				}
				finally
				{
					textReader.Close();
				}
			}
			return log;
		}

		/// <summary>
		/// Writes a SyncLog object to disk
		/// </summary>
		/// <param name="log">SyncLog object to write to disk</param>
		public static void WriteLog(SyncLog log)
		{
			string synclogPath = string.Format(System.Globalization.CultureInfo.CurrentCulture,
												"{0}\\CRE\\Synchronization",
												LibraryManager.SharedConfigLocation);
			string xmlPath = Path.Combine(synclogPath, "SyncLog.xml");
			if (!Directory.Exists(synclogPath))
				Directory.CreateDirectory(synclogPath);

			XmlSerializer s =
				new XmlSerializer(typeof(SyncLog));
			XmlTextWriter textWriter =
				new XmlTextWriter(xmlPath, System.Text.Encoding.Default);
			s.Serialize(textWriter, log);
			textWriter.Close();
		}
	}
}
