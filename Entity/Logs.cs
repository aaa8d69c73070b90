/*
 * Maps the Logs table, keyed by LogID, onto five indexed slots of the Common.Entity base: an
 * employee ID, a URL, a creation date and a keyword ID besides the key. Both Proc methods build
 * the parameters in slot order and fill the date parameter afterwards, so that an empty date goes
 * out as DBNull. They then call esp_Logs_Insert or esp_Logs_Update.
 */
using System;
using Common;
using System.Data;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Entity
{
	/// <summary>
	/// Logs 的摘要说明。
	/// </summary>
	[Serializable]
	public class Logs:Common.Entity
	{
		public Logs()
		{
		}

		public Logs(object KeyValue):base(KeyValue)
		{
		}

		protected Logs(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

		protected override void Init()
		{
			base.Init ();
			this.FieldCount = 5;
			this.TableName = "Logs";
			this.KeyFieldName = "LogID";
		}

		#region 表中字段列表

		public int LogID
		{
			get {return IsNull(0)?0:(int)this[0];}
			set {this[0]=value;}
		}

		public int EmplID
		{
			get {return IsNull(1)?0:(int)this[1];}
			set {this[1]=value;}
		}

		public string Url
		{
			get {return IsNull(2)?"":(string)this[2];}
			set {this[2]=value;}
		}

		public DateTime CreateDate
		{
			get {return IsNull(3)?DateTime.MinValue:(DateTime)this[3];}
			set {this[3]=value;}
		}

		public int KeyWordsID
		{
			get {return IsNull(4)?0:(int)this[4];}
			set {this[4]=value;}
		}
		#endregion

		/// <summary>
		/// Logs 的Insert
		/// </summary>
		protected override object Proc_Insert()
		{
			if(IsNull(0))
			{
				LogID=0;
			}
			// The null at position 3 is the @CreateDate parameter, which is filled just below;
			// each position must stay equal to its slot number.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@LogID", this.LogID),
				new SqlParameter("@EmplID", this.EmplID),
				new SqlParameter("@Url", this.Url),
				null,
				new SqlParameter("@KeyWordsID", this.KeyWordsID)};
			// An empty slot would read as DateTime.MinValue, so the slot itself is tested and
			// DBNull.Value is sent instead.
			if(!IsNull(3))
			{
				parameters[3]=new SqlParameter("@CreateDate", this.CreateDate);
			}
			else
			{
				parameters[3]=new SqlParameter("@CreateDate", DBNull.Value);
			}
            
            

			// 在Sql中获取Identity
			parameters[0].Direction = ParameterDirection.InputOutput;

			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Logs_Insert",
				parameters);
			if(ret>0)
			{
				// The cast needs @LogID to come back as an int; the key is then both stored and
				// returned.
				LogID=(int)parameters[0].Value;
				return LogID;
			}
			else
            {
                return null;
            }
        }

        /// <summary>
        /// Logs 的Update
        /// </summary>
        protected override bool Proc_Update(object KeyValue)
		{
			// LogID comes from the argument, not from the current slot: 5 or "5" gives 5, and a
			// non-numeric value throws FormatException.
			LogID=int.Parse(KeyValue.ToString());

			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@LogID", this.LogID),
				new SqlParameter("@EmplID", this.EmplID),
				new SqlParameter("@Url", this.Url),
				null,
				new SqlParameter("@KeyWordsID", this.KeyWordsID)};
			if(!IsNull(3))
			{
				parameters[3]=new SqlParameter("@CreateDate", this.CreateDate);
			}
			else
			{
				parameters[3]=new SqlParameter("@CreateDate", DBNull.Value);
			}


			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Logs_Update",
				parameters);
			return(ret>=1);
		}
	}
}
