/*
 * Checks that a schema map comes through each way in and out unchanged: read from a file, read
 * from the XML text itself, and written to a file or a string and read back. Each of these paths
 * ends in the same AssertSampleMap checks. It also checks database lookup and reading a
 * transformers file. SyncLogTests reuses MapXml.
 */
using System.IO;
using Xunit;

namespace Sage.Business.Transportation.Tests
{
	/// <summary>
	/// Loading, saving and searching schema maps, and loading transformers files.
	/// </summary>
	public class SchemaMapTests
	{
		/// <summary>
		/// One target maps the database with Id "src" to the one with Id "dst". Targets refer to
		/// databases by Id, not by DatabaseName. The Query names one table, Customers.
		/// </summary>
		internal const string MapXml =
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
			"<Targets TransformerFile=\"Transformers.xml\">" +
			"<DatabaseCollection>" +
			"<Database Id=\"src\" DatabaseName=\"Legacy\" DatabaseType=\"SqlServer\" />" +
			"<Database Id=\"dst\" DatabaseName=\"Crm\" DatabaseType=\"Oracle\" />" +
			"</DatabaseCollection>" +
			"<TargetCollection>" +
			"<Target Name=\"Accounts\" SourceDatabase=\"src\" TargetDatabase=\"dst\" Table=\"Account\" " +
			"Query=\"SELECT a FROM Customers\" TypeOfMigration=\"SynchronizeData\">" +
			"<FieldCollection><TargetField Name=\"AccountName\" Mapped=\"true\">" +
			"<SourceCollection><SourceField Name=\"name\" Transformer=\"T+Trim, T\" /></SourceCollection>" +
			"</TargetField></FieldCollection>" +
			"</Target>" +
			"</TargetCollection>" +
			"</Targets>";

		/// <summary>
		/// It checks a value at each level of the XML: the root attribute, the database list, the
		/// target, its field and the source field. A round trip that drops any level fails.
		/// Assert.Single checks that there is exactly one element and returns it.
		/// </summary>
		private static void AssertSampleMap(Targets map)
		{
			Assert.Equal("Transformers.xml", map.TransformerFile);
			Assert.Equal(2, map.DatabaseCollection.Count);
			Target target = Assert.Single(map.TargetCollection);
			Assert.Equal("Account", target.Table);
			Assert.Equal(Target.MigrationType.SynchronizeData, target.TypeOfMigration);
			TargetField field = Assert.Single(target.FieldCollection);
			Assert.True(field.Mapped);
			Assert.Equal("T+Trim, T", Assert.Single(field.SourceCollection).Transformer);
		}

		[Fact]
		public void Read_LoadsTheMapFromAFile()
		{
			// GetTempFileName creates an empty file, and the sample text overwrites it. The
			// finally block deletes it even when an assertion throws.
			string path = Path.GetTempFileName();
			File.WriteAllText(path, MapXml);
			try
			{
				AssertSampleMap(SchemaMapManager.Read(path));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void Read_TakesTextThatIsNoFilePathAsTheXml()
		{
			AssertSampleMap(SchemaMapManager.Read(MapXml));
		}

		[Fact]
		public void Write_ToAFile_ReadsBackTheSameMap()
		{
			string path = Path.GetTempFileName();
			try
			{
				// The map comes from ReadFromXml, so the only file read here is the one Write
				// produced.
				SchemaMapManager.Write(path, SchemaMapManager.ReadFromXml(MapXml));
				AssertSampleMap(SchemaMapManager.Read(path));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void Write_ToAString_ReadsBackTheSameMap()
		{
			// This Write overload takes only a map and returns the XML as text, which ReadFromXml
			// parses again.
			string xml = SchemaMapManager.Write(SchemaMapManager.ReadFromXml(MapXml));
			AssertSampleMap(SchemaMapManager.ReadFromXml(xml));
		}

		[Fact]
		public void FindDatabase_FindsByIdAndGivesNullForAnUnknownId()
		{
			Targets map = SchemaMapManager.ReadFromXml(MapXml);
			// "dst" is an Id and gives the database named Crm. An Id with no match gives null
			// instead of throwing.
			Assert.Equal("Crm", map.FindDatabase("dst").DatabaseName);
			Assert.Null(map.FindDatabase("missing"));
		}

		[Fact]
		public void TransformerReader_Read_LoadsEachTransformer()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path,
				"<Transformers><TransformerCollection>" +
				"<Transformer TypeAndAssembly=\"T+Trim, T\" Parameters=\"{ side:both }\" />" +
				"<Transformer TypeAndAssembly=\"T+Lower, T\" />" +
				"</TransformerCollection></Transformers>");
			try
			{
				Transformers transformers = TransformerReader.Read(path);
				Assert.Equal(2, transformers.TransformerCollection.Count);
				// The collection keeps the file's order. The second transformer has no Parameters
				// attribute.
				Assert.Equal("T+Trim, T", transformers.TransformerCollection[0].TypeAndAssembly);
				Assert.Equal("{ side:both }", transformers.TransformerCollection[0].Parameters);
				Assert.Equal("T+Lower, T", transformers.TransformerCollection[1].TypeAndAssembly);
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
