/*
 * Runs each record class through its stored procedures: save as new, load by key, change, save
 * again, find in GetTable and delete, comparing the public properties each class declares. Some
 * tests also check that an unset date is stored as NULL and reads back as DateTime.MinValue. The
 * last test calls the general procedure helpers directly.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Common;
using Entity;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The record classes through the stored procedures of db/schema.sql, on the database that
	/// stubs/mariadb.sh starts.
	/// </summary>
	public class RecordTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts in Local mode.
		/// </summary>
		public RecordTests()
		{
			Config.DataLayerMode = DataLayerMode.Local;
		}

		static SqlParameter[] ByKey(object key)
		{
			return new SqlParameter[] { new SqlParameter("@KeyValue", key) };
		}

		/// <summary>
		/// DeclaredOnly leaves out properties inherited from Common.Entity, so only the record's
		/// own fields are compared.
		/// </summary>
		static object[] Fields(Common.Entity record)
		{
			return record.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				.Select(p => p.GetValue(record, null)).ToArray();
		}

		/// <summary>
		/// Saves a new record, loads it by key, changes it and saves it again, finds it in
		/// GetTable and deletes it; returns the record as loaded and changed.
		/// </summary>
		static T SaveLoadChangeDelete<T>(T record, Action<T> change) where T : Common.Entity, new()
		{
			object key = record.Save();
			// A new record's key is expected to be an int.
			Assert.IsType<int>(key);
			T loaded = new T();
			Assert.Equal(DataLayerResult.Success, loaded.Load(key));
			Assert.Equal(Fields(record), Fields(loaded));

			change(loaded);
			Assert.Equal(key, loaded.Save());
			T changed = new T();
			changed.Load(key);
			Assert.Equal(Fields(loaded), Fields(changed));
			// This fails if the change did not touch any compared property, which would make the
			// save and reload check prove nothing.
			Assert.NotEqual(Fields(record), Fields(changed));

			// The first column of each GetTable row is taken as the key.
			Assert.Contains(changed.GetTable().Rows.Cast<DataRow>(), row => key.Equals(row[0]));
			Assert.Equal(1, changed.Del(key));
			// Loading a deleted key is expected to return ConnectionFailure.
			Assert.Equal(DataLayerResult.ConnectionFailure, new T().Load(key));
			return loaded;
		}

		[Fact]
		public void Configs()
		{
			SaveLoadChangeDelete(new Configs { SystemName = "Back end" }, r => r.SystemName = "Back end 2");
		}

		/// <summary>
		/// Saves the record as new and then over its key, and after each save reads the stored
		/// date straight from the select procedure.
		/// </summary>
		static void AssertUnsetDateIsStoredAsNull(Common.Entity record)
		{
			// The procedure name is built from the class name, for example Emails gives
			// esp_Emails_Select.
			string select = "esp_" + record.GetType().Name + "_Select";
			object key = record.Save();
			Assert.Equal(DBNull.Value, record.GetTable_Proc(select, ByKey(key)).Rows[0]["CreateDate"]);
			// Saving with the key updates the existing row, so the NULL date is checked on the
			// update path as well as the insert.
			record.Save(key);
			Assert.Equal(DBNull.Value, record.GetTable_Proc(select, ByKey(key)).Rows[0]["CreateDate"]);
			record.Del(key);
		}

		[Fact]
		public void EmailsKeepAnUnsetDateAsNull()
		{
			SaveLoadChangeDelete(new Emails { Content = "Hello", Title = "Hi", EmplID = 1,
				CreateDate = new DateTime(2026, 1, 2, 3, 4, 5), Source = "web", Keys = "a,b", Uri = "http://localhost/", State = 1 },
				r => r.Title = "Hi again");
			AssertUnsetDateIsStoredAsNull(new Emails { Title = "No date" });
		}

		[Fact]
		public void EmployeesKeepUnsetDatesAsNull()
		{
			DateTime regDate = new DateTime(2026, 5, 6, 7, 8, 9);
			Employees loaded = SaveLoadChangeDelete(new Employees { UserName = "Li Lei", LoginName = "lilei", RegDate = regDate },
				r => r.LastLogTime = new DateTime(2026, 6, 7));
			Assert.Equal(regDate, loaded.RegDate);
			// InvalidDate was never set, so the stored NULL is expected to load as
			// DateTime.MinValue.
			Assert.Equal(DateTime.MinValue, loaded.InvalidDate);
		}

		[Fact]
		public void Filter()
		{
			SaveLoadChangeDelete(new Filter { Content = "spam", EmplID = 2, State = 1 }, r => r.State = 0);
		}

		[Fact]
		public void KeyWordsHisKeepAnUnsetDateAsNull()
		{
			SaveLoadChangeDelete(new KeyWordsHis { KeyWords = "data", Sentence = "data access", LessOne = "dat",
				Besides = "layer", CreateDate = new DateTime(2026, 2, 3), SearchEngines = "1,2", EmplID = 3 },
				r => r.KeyWords = "entity");
			AssertUnsetDateIsStoredAsNull(new KeyWordsHis { KeyWords = "no date" });
		}

		[Fact]
		public void LogsKeepAnUnsetDateAsNull()
		{
			Logs loaded = SaveLoadChangeDelete(new Logs { EmplID = 4, Url = "http://localhost/a", KeyWordsID = 5 },
				r => r.Url = "http://localhost/b");
			// CreateDate was not set, so it loads back as DateTime.MinValue.
			Assert.Equal(DateTime.MinValue, loaded.CreateDate);
		}

		[Fact]
		public void Regexes()
		{
			SaveLoadChangeDelete(new Regexes { Regex = "^a+$", Type = "title", State = 1 }, r => r.Regex = "^b+$");
		}

		[Fact]
		public void Roles()
		{
			SaveLoadChangeDelete(new Roles { EmplID = 6, EmplPower = "admin", State = 1 }, r => r.EmplPower = "user");
		}

		[Fact]
		public void SearchEngines()
		{
			SaveLoadChangeDelete(new SearchEngines { EngineName = "Local", ParameterUrl = "?q=", Url = "http://localhost/",
				Area = "cn", Memo = "test", ParentID = 0, State = 1 }, r => r.ParentID = 7);
		}

		[Fact]
		public void GeneralProcedureCallsRunTheRecordProcedures()
		{
			Roles role = new Roles { EmplID = 8, EmplPower = "admin", State = 1 };
			object key = role.Save();

			// GetValue_Proc is expected to return the first column of the first row, which is the
			// key.
			Assert.Equal(key, role.GetValue_Proc("esp_Roles_Select", ByKey(key)));
			Assert.Equal("admin", role.GetTable_Proc("esp_Roles_Select", ByKey(key)).Rows[0]["EmplPower"]);
			Assert.Single(role.GetDataSet_Proc("esp_Roles_Select", ByKey(key)).Tables[0].Rows);
			ArrayList row = TDataAccess.GetDataRow_Proc("esp_Roles_Select", ByKey(key));
			// The row's values come back in column order: key, EmplID, EmplPower, State.
			Assert.Equal(new object[] { key, 8, "admin", 1 }, row.ToArray());

			Assert.Equal(1, role.ExecuteNonQuery_Proc("esp_Roles_Delete", ByKey(key)));
			// After the delete, both the value and the row calls are expected to return null.
			Assert.Null(role.GetValue_Proc("esp_Roles_Select", ByKey(key)));
			Assert.Null(TDataAccess.GetDataRow_Proc("esp_Roles_Select", ByKey(key)));
		}
	}
}
