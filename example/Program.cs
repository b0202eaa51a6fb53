/*
 * Reads the schema map named by the first argument and prints each target with its source and
 * target databases, which it finds by Id through FindDatabase. It then loads and prints the
 * transformers file that the map names. Next it logs every target and searches the log for the
 * table named by the second argument. A third argument makes it save the map to that path.
 */
using System;
using System.IO;
using Sage.Business.Transportation;

/// <summary>
/// Loads a schema map and its transformers, records each target in the synchronization log,
/// searches the log for a source table, and writes the map back out when asked.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 2)
		{
			Console.Error.WriteLine("usage: <map file> <source table> [<output map file>]");
			return 1;
		}
		string mapFile = args[0];
		Targets map = SchemaMapManager.Read(mapFile);

		Console.WriteLine("Targets:");
		foreach (Target target in map.TargetCollection)
		{
			Console.WriteLine("  {0}: {1} -> {2}, table {3}", target.Name,
				map.FindDatabase(target.SourceDatabase).DatabaseName,
				map.FindDatabase(target.TargetDatabase).DatabaseName, target.Table);
		}

		// The transformers file name is resolved against the map file's own folder, not the
		// working directory, so it works wherever the program is started from.
		string transformerFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(mapFile)), map.TransformerFile);
		Console.WriteLine("Transformers:");
		foreach (Transformer transformer in TransformerReader.Read(transformerFile).TransformerCollection)
		{
			Console.WriteLine("  {0} {1}", transformer.TypeAndAssembly, transformer.Parameters);
		}

		foreach (Target target in map.TargetCollection)
		{
			// Every target is logged before ReadLog below, so the search also sees these new
			// entries.
			SyncLog.UpdateSyncLog(target, map, mapFile);
		}

		SyncLog log = SyncLog.ReadLog();
		Console.WriteLine("Log entries for source table {0}:", args[1]);
		// Entries match on source database name as well as table, so the search is repeated once
		// for each database in the map.
		foreach (Database database in map.DatabaseCollection)
		{
			foreach (SyncLogEntry entry in log.FindEntriesBySourceTableAndSourceDatabase(args[1], database.DatabaseName))
			{
				Console.WriteLine("  {0}: target table {1}, map file {2}", database.DatabaseName, entry.TargetTable, entry.MapFile);
			}
		}

		if (args.Length > 2)
		{
			SchemaMapManager.Write(args[2], map);
			Console.WriteLine("Map written to {0}", args[2]);
		}
		return 0;
	}
}
