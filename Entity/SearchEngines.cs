/*
 * Maps the SearchEngines table, keyed by EngineID, onto eight indexed slots of the Common.Entity
 * base. Besides the key, these hold an engine name, a parameter URL, a URL, an area, a memo, a
 * parent ID and a state number. Both Proc methods pass all eight in slot order to
 * esp_SearchEngines_Insert or esp_SearchEngines_Update. Insert reads the new key back from
 * @EngineID, and update sets it from the argument first.
 */
using System;
using Common;
using System.Data;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Entity
{
	/// <summary>
	/// SearchEngines 的摘要说明。
	/// </summary>
	[Serializable]
	public class SearchEngines:Common.Entity
	{
		public SearchEngines()
		{
		}

		public SearchEngines(object KeyValue):base(KeyValue)
		{
		}

		protected SearchEngines(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

		protected override void Init()
		{
			base.Init ();
			// There are eight slots, 0 to 7, one for each property below.
			this.FieldCount = 8;
			this.TableName = "SearchEngines";
			this.KeyFieldName = "EngineID";
		}

		#region 表中字段列表

		public int EngineID
		{
			get {return IsNull(0)?0:(int)this[0];}
			set {this[0]=value;}
		}

		public string EngineName
		{
			get {return IsNull(1)?"":(string)this[1];}
			set {this[1]=value;}
		}

		public string ParameterUrl
		{
			get {return IsNull(2)?"":(string)this[2];}
			set {this[2]=value;}
		}

		public string Url
		{
			get {return IsNull(3)?"":(string)this[3];}
			set {this[3]=value;}
		}

		public string Area
		{
			get {return IsNull(4)?"":(string)this[4];}
			set {this[4]=value;}
		}

		public string Memo
		{
			get {return IsNull(5)?"":(string)this[5];}
			set {this[5]=value;}
		}

		public int ParentID
		{
			// An empty slot reads as 0, so a ParentID of 0 and an unset one look the same, and
			// both are sent as 0.
			get {return IsNull(6)?0:(int)this[6];}
			set {this[6]=value;}
		}

		public int State
		{
			get {return IsNull(7)?0:(int)this[7];}
			set {this[7]=value;}
		}
		#endregion

		/// <summary>
		/// SearchEngines 的Insert
		/// </summary>
		protected override object Proc_Insert()
		{
			if(IsNull(0))
			{
				EngineID=0;
			}
			// No slot here is a date, so nothing goes out as DBNull: empty strings and ints are
			// sent as "" and 0.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@EngineID", this.EngineID),
				new SqlParameter("@EngineName", this.EngineName),
				new SqlParameter("@ParameterUrl", this.ParameterUrl),
				new SqlParameter("@Url", this.Url),
				new SqlParameter("@Area", this.Area),
				new SqlParameter("@Memo", this.Memo),
				new SqlParameter("@ParentID", this.ParentID),
				new SqlParameter("@State", this.State)};
            
            

			// 在Sql中获取Identity
			parameters[0].Direction = ParameterDirection.InputOutput;

			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_SearchEngines_Insert",
				parameters);
			if(ret>0)
			{
				// This is reached only when ret is above zero, and the cast needs @EngineID to
				// have come back as an int.
				EngineID=(int)parameters[0].Value;
				return EngineID;
			}
			else
            {
                return null;
            }
        }

        /// <summary>
        /// SearchEngines 的Update
        /// </summary>
        protected override bool Proc_Update(object KeyValue)
		{
			// The argument is parsed through ToString, so 9 and "9" both give EngineID 9, and a
			// non-numeric value throws FormatException.
			EngineID=int.Parse(KeyValue.ToString());

			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@EngineID", this.EngineID),
				new SqlParameter("@EngineName", this.EngineName),
				new SqlParameter("@ParameterUrl", this.ParameterUrl),
				new SqlParameter("@Url", this.Url),
				new SqlParameter("@Area", this.Area),
				new SqlParameter("@Memo", this.Memo),
				new SqlParameter("@ParentID", this.ParentID),
				new SqlParameter("@State", this.State)};


			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_SearchEngines_Update",
				parameters);
			return(ret>=1);
		}
	}
}
