/*
 * Tests the synchronization log kept under the shared configuration folder. Each test's
 * constructor points SHARED_CONFIG_LOCATION at a new temporary folder, and Dispose removes it, so
 * every test starts with no log file. Entries come from logging the sample map's single target
 * with a changed Query. The tests check the names copied from the map's databases, the table names
 * taken from the query, and the write and read round trip. SyncLogSearchTests builds its log in
 * memory and uses no files.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Sage.Business.Transportation.Tests
{
	/// <summary>
	/// The synchronization log on disk. SHARED_CONFIG_LOCATION points at a fresh folder for
	/// each test; the tests of this class run one at a time.
	/// </summary>
	public class SyncLogTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own random folder and
		/// its own parsed map.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly Targets _map = SchemaMapManager.ReadFromXml(SchemaMapTests.MapXml);

		public SyncLogTests()
		{
			Directory.CreateDirectory(_folder);
			// The log folder is built beside this location, so it lands inside the fresh folder.
			Environment.SetEnvironmentVariable("SHARED_CONFIG_LOCATION", Path.Combine(_folder, "config"));
		}

		public void Dispose()
		{
			// The variable is cleared first, so later code falls back to the common application
			// data folder. The recursive delete also removes the log.
			Environment.SetEnvironmentVariable("SHARED_CONFIG_LOCATION", null);
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// This overwrites the target's Query, logs it under the name "map.xml", reads the log back
		/// from disk and returns the last entry, which is the one just added.
		/// </summary>
		private SyncLogEntry LogQuery(string query)
		{
			Target target = _map.TargetCollection[0];
			target.Query = query;
			SyncLog.UpdateSyncLog(target, _map, "map.xml");
			return SyncLog.ReadLog().SyncLogEntries.Last();
		}

		[Fact]
		public void UpdateSyncLog_AppendsAnEntryWithNamesAndSourceTables()
		{
			LogQuery("SELECT a FROM Customers");
			// Lowercase keywords and a spaced comma still give Customers and Orders. Two calls
			// leave two entries, which shows that entries are appended.
			SyncLogEntry entry = LogQuery("select a from Customers , Orders");

			Assert.Equal(2, SyncLog.ReadLog().SyncLogEntries.Count);
			// The entry holds each database's DatabaseName and DatabaseType, together with the raw
			// Ids src and dst.
			Assert.Equal("Legacy", entry.SourceDatabase);
			Assert.Equal("SqlServer", entry.SourceDatabaseType);
			Assert.Equal("Crm", entry.TargetDatabase);
			Assert.Equal("Oracle", entry.TargetDatabaseType);
			Assert.Equal("src", entry.SourceId);
			Assert.Equal("dst", entry.TargetId);
			Assert.Equal("Account", entry.TargetTable);
			Assert.Equal("map.xml", entry.MapFile);
			Assert.Equal(new[] { "Customers", "Orders" }, entry.SourceTables.Select(t => t.Name));
		}

		[Fact]
		public void UpdateSyncLog_StopsTheTableListAtWhere()
		{
			// The table list ends at WHERE, and the search then finds t2 under the Legacy
			// database.
			SyncLogEntry entry = LogQuery("SELECT a FROM t1, t2 WHERE x");

			Assert.Equal(new[] { "t1", "t2" }, entry.SourceTables.Select(t => t.Name));
			Assert.Single(SyncLog.ReadLog().FindEntriesBySourceTableAndSourceDatabase("t2", "Legacy"));
		}

		[Fact]
		public void UpdateSyncLog_LogsAJoinWithNoSourceTables()
		{
			// A join gives an empty table list, but the entry is still written with its databases.
			SyncLogEntry entry = LogQuery("SELECT a FROM t1 INNER JOIN t2 ON t1.id = t2.id");

			Assert.Equal("Legacy", entry.SourceDatabase);
			Assert.Empty(entry.SourceTables);
		}

		[Fact]
		public void WriteLog_IsReadBackByReadLog()
		{
			SyncLog log = new SyncLog();
			SyncLogEntry entry = new SyncLogEntry();
			entry.SourceDatabase = "Legacy";
			entry.SourceTables.Add(new SourceTable { Name = "Customers" });
			log.SyncLogEntries.Add(entry);

			SyncLog.WriteLog(log);

			SyncLogEntry read = Assert.Single(SyncLog.ReadLog().SyncLogEntries);
			Assert.Equal("Legacy", read.SourceDatabase);
			Assert.Equal("Customers", Assert.Single(read.SourceTables).Name);
		}

		[Fact]
		public void ReadLog_WithNoLogFileGivesAnEmptyLog()
		{
			// The new folder holds no log file, so ReadLog returns a log with no entries.
			Assert.Empty(SyncLog.ReadLog().SyncLogEntries);
		}
	}

	/// <summary>
	/// Searching the log's entries.
	/// </summary>
	public class SyncLogSearchTests
	{
		/// <summary>
		/// Both entries have the source table Customers but different databases, so a match on the
		/// table alone would return two.
		/// </summary>
		private static SyncLog Log()
		{
			SyncLog log = new SyncLog();
			foreach (string database in new[] { "Legacy", "Crm" })
			{
				SyncLogEntry entry = new SyncLogEntry();
				entry.SourceDatabase = database;
				entry.TargetTable = database + "Target";
				entry.SourceTables.Add(new SourceTable { Name = "Customers" });
				log.SyncLogEntries.Add(entry);
			}
			return log;
		}

		[Fact]
		public void FindEntries_GivesTheEntriesOfThatTableAndDatabase()
		{
			SyncLogEntry found = Assert.Single(Log().FindEntriesBySourceTableAndSourceDatabase("Customers", "Crm"));
			Assert.Equal("CrmTarget", found.TargetTable);
		}

		[Fact]
		public void FindEntries_ComparesTheDatabaseWithoutCaseAndTheTableWithCase()
		{
			// "LEGACY" still matches Legacy, but "customers" matches nothing.
			Assert.Single(Log().FindEntriesBySourceTableAndSourceDatabase("Customers", "LEGACY"));
			Assert.Empty(Log().FindEntriesBySourceTableAndSourceDatabase("customers", "Legacy"));
		}
	}
}
