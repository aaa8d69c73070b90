/*
 * Tests the Common library one piece at a time: string encryption, the connection string chosen by
 * Config.DataLayerMode, XmlConfig reading and writing an appSettings file, serializing, copying
 * and compressing records, moving records to and from DataRows, logging of failed procedure calls,
 * and Internet mode keeping the user in the ASP.NET session. Tests that change
 * Config.DataLayerMode set it back to Local, the mode the database tests expect.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Common;
using Entity;
using Xunit;

// Config keeps its settings in static fields, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class CommonTests
	{
		[Fact]
		public void EncryptedStringDecryptsToTheSameText()
		{
			// Spaces and a non-ASCII letter are included so the round trip also covers text beyond
			// plain ASCII.
			string encrypted = Config.EncryptString("pass wört 123");
			Assert.NotEqual("pass wört 123", encrypted);
			Assert.Equal("pass wört 123", Config.DecryptString(encrypted));
		}

		[Fact]
		public void ConnectionStringFollowsTheDataLayerMode()
		{
			Config.DataLayerMode = DataLayerMode.Local;
			// Parsing the string with SqlConnectionStringBuilder checks each key's value, whatever
			// order or spelling the keys have in the text.
			SqlConnectionStringBuilder local = new SqlConnectionStringBuilder(Config.GetConStr());
			Assert.Equal("localhost", local.DataSource);
			Assert.Equal("backend", local.InitialCatalog);
			Assert.Equal("backend", local.UserID);
			Assert.Equal("backend_pw", local.Password);

			// OffLine is expected to use integrated security against the same server and catalog,
			// with no user name or password checked.
			Config.DataLayerMode = DataLayerMode.OffLine;
			SqlConnectionStringBuilder offLine = new SqlConnectionStringBuilder(Config.GetConStr());
			Assert.True(offLine.IntegratedSecurity);
			Assert.Equal("localhost", offLine.DataSource);
			Assert.Equal("backend", offLine.InitialCatalog);

			Config.DataLayerMode = DataLayerMode.Internet;
			Assert.Equal(ConfigurationManager.AppSettings["ConnectionString"], Config.GetConStr());
			// The mode is static, so it is put back to Local for the tests that follow.
			Config.DataLayerMode = DataLayerMode.Local;
		}

		[Fact]
		public void XmlConfigChangesAndAddsKeysInTheNamedFile()
		{
			// GetTempFileName creates an empty file, which the next line replaces with a minimal
			// configuration.
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "<configuration><appSettings><add key=\"Version\" value=\"1.0\" /></appSettings></configuration>");

			XmlConfig config = new XmlConfig(file);
			Assert.Equal("1.0", config["Version"]);
			// A key that is not in the file reads as an empty string, not null.
			Assert.Equal("", config["Missing"]);
			config["Version"] = "1.1";
			config["DbVersion"] = "7";

			// A second XmlConfig over the same file shows that each indexer assignment was written
			// to disk, for both a changed key and an added one.
			XmlConfig reread = new XmlConfig(file);
			Assert.Equal("1.1", reread["Version"]);
			Assert.Equal("7", reread["DbVersion"]);

			// An appSettings section that holds only a comment checks adding a key when the
			// section has no add element yet.
			File.WriteAllText(file, "<configuration><appSettings><!-- settings --></appSettings></configuration>");
			new XmlConfig(file)["Version"] = "2.0";
			Assert.Equal("2.0", new XmlConfig(file)["Version"]);
		}

		[Fact]
		public void SerializedRecordComesBackAndCopies()
		{
			Employees employee = new Employees { EmplID = 3, UserName = "Li Lei", RegDate = new DateTime(2026, 1, 2) };
			string file = Path.GetTempFileName();
			employee.Serialize(file);

			Employees back = (Employees)Common.Entity.Deserialize(file);
			Employees copy = new Employees();
			back.Copy(copy);
			Assert.Equal(3, copy.EmplID);
			Assert.Equal("Li Lei", copy.UserName);
			Assert.Equal(new DateTime(2026, 1, 2), copy.RegDate);
			// Email was never set, so the copy is expected to hold an empty string for it.
			Assert.Equal("", copy.Email);

			Config.DataLayerMode = DataLayerMode.Local;
			object key = new Configs { SystemName = "loaded" }.Save();
			MemoryStream stream = new MemoryStream();
			new Configs(key).Serialize(stream);
			// The stream is rewound because Serialize leaves its position at the end, where
			// Deserialize would find nothing to read.
			stream.Position = 0;
			Configs loaded = (Configs)Common.Entity.Deserialize(stream);
			loaded.SystemName = "changed";
			// A record that came back from a stream is still expected to save over its own key,
			// and the reload shows the change was stored.
			Assert.Equal(key, loaded.Save());
			Assert.Equal("changed", new Configs(key).SystemName);
			Assert.Equal(1, loaded.Del(key));
		}

		/// <summary>
		/// Subclass that lets the test call Compress and Decompress through public methods.
		/// </summary>
		class PackedConfigs : Configs
		{
			public byte[] Pack(byte[] buffer) { return Compress(buffer); }
			public byte[] Unpack(byte[] buffer) { return Decompress(buffer); }
		}

		[Fact]
		public void SmallSerializedRecordCompressesAndComesBack()
		{
			MemoryStream stream = new MemoryStream();
			new Configs { SystemName = "s" }.Serialize(stream);
			// The record stays under 512 bytes, so compression is tested on a small buffer.
			Assert.True(stream.Length < 512);

			PackedConfigs packer = new PackedConfigs();
			byte[] packed = packer.Pack(stream.ToArray());
			Configs back = (Configs)Common.Entity.Deserialize(new MemoryStream(packer.Unpack(packed)));
			Assert.Equal("s", back.SystemName);
		}

		[Fact]
		public void TableRowLoadsIntoANewRecord()
		{
			Logs log = new Logs { LogID = 4, Url = "http://localhost/a", CreateDate = new DateTime(2026, 3, 4) };
			DataTable table = log.ToTable();

			Logs loaded = new Logs();
			// ToTable gives a one-row table built from the record; loading that row fills every
			// property, and the unset EmplID comes back as 0.
			Assert.Equal(DataLayerResult.Success, loaded.Load(table.Rows[0]));
			Assert.Equal(4, loaded.LogID);
			Assert.Equal("http://localhost/a", loaded.Url);
			Assert.Equal(new DateTime(2026, 3, 4), loaded.CreateDate);
			Assert.Equal(0, loaded.EmplID);
		}

		[Fact]
		public void RecordWithUnsetFieldsSavesIntoANewRow()
		{
			Employees employee = new Employees { EmplID = 7, UserName = "Han Meimei" };
			DataTable table = employee.ToTable();
			DataRow row = table.NewRow();

			Assert.True(employee.SaveToDataRow(row));
			// The table holds the row from ToTable, so a count of 2 shows SaveToDataRow also added
			// the new row to the table.
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal(7, row["EmplID"]);
			Assert.Equal("Han Meimei", row["UserName"]);
			Assert.Equal(DBNull.Value, row["Email"]);
			Assert.Equal(DBNull.Value, row["RegDate"]);
		}

		[Fact]
		public void FailedProcedureCallIsLogged()
		{
			Config.DataLayerMode = DataLayerMode.Local;
			// Neither procedure exists; the calls are expected to return null and -1 rather than
			// throw, and both names must appear in the appended Error.log.
			Assert.Null(TDataAccess.GetTable_Proc("esp_Missing_Select"));
			Assert.Equal(-1, TDataAccess.ExecuteNonQuery_Proc("esp_Missing_Delete"));

			string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Error.log"));
			Assert.Contains("esp_Missing_Select", log);
			Assert.Contains("esp_Missing_Delete", log);
		}

		/// <summary>
		/// Request whose remote address is fixed so that Config.IP can be checked; page output goes
		/// to a StringWriter that is discarded.
		/// </summary>
		class WebRequest : SimpleWorkerRequest
		{
			public WebRequest() : base("/", AppDomain.CurrentDomain.BaseDirectory, "default.aspx", "", new StringWriter())
			{
			}

			public override string GetRemoteAddress()
			{
				return "127.0.0.9";
			}
		}

		/// <summary>
		/// Builds a context with an in-process session of the given id, makes it
		/// HttpContext.Current and returns it.
		/// </summary>
		static HttpContext NewSession(string id)
		{
			HttpContext context = new HttpContext(new WebRequest());
			SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(id,
				new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
				HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
			return HttpContext.Current = context;
		}

		[Fact]
		public void InternetModeKeepsTheUserInTheSessionAndTakesTheIPFromTheRequest()
		{
			HttpContext context = NewSession("session");
			try
			{
				Config.DataLayerMode = DataLayerMode.Internet;
				Config.UserID = 42;
				Config.LoginName = "lilei";
				// In Internet mode UserID is kept in the session under the key "UserID".
				Assert.Equal(42, context.Session["UserID"]);
				Assert.Equal(42, Config.UserID);
				Assert.Equal("lilei", Config.LoginName);
				Assert.Equal("127.0.0.9", Config.IP);

				// A session with another id replaces the current context, so the values kept in
				// the first session are no longer seen.
				NewSession("other session");
				Assert.Null(Config.UserID);
				Assert.Equal("", Config.LoginName);
			}
			finally
			{
				// Clearing the context keeps later tests from reading this session.
				HttpContext.Current = null;
				Config.DataLayerMode = DataLayerMode.Local;
			}
		}
	}
}
