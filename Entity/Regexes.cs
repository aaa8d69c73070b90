/*
 * Maps the Regexes table, keyed by RegexID, onto four indexed slots of the Common.Entity base: a
 * pattern string, a type string and a state number besides the key. Proc_Insert and Proc_Update
 * send the four slots, in slot order, to esp_Regexes_Insert or esp_Regexes_Update. Insert copies
 * the new key back from @RegexID.
 */
using System;
using Common;
using System.Data;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Entity
{
	/// <summary>
	/// Regexes 的摘要说明。
	/// </summary>
	[Serializable]
	public class Regexes:Common.Entity
	{
		public Regexes()
		{
		}

		public Regexes(object KeyValue):base(KeyValue)
		{
		}

		protected Regexes(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

		protected override void Init()
		{
			base.Init ();
			// The four slots, 0 to 3, are used by the four properties and the four parameters
			// alike.
			this.FieldCount = 4;
			this.TableName = "Regexes";
			this.KeyFieldName = "RegexID";
		}

		#region 表中字段列表

		public int RegexID
		{
			get {return IsNull(0)?0:(int)this[0];}
			set {this[0]=value;}
		}

		public string Regex
		{
			get {return IsNull(1)?"":(string)this[1];}
			set {this[1]=value;}
		}

		public string Type
		{
			get {return IsNull(2)?"":(string)this[2];}
			set {this[2]=value;}
		}

		public int State
		{
			get {return IsNull(3)?0:(int)this[3];}
			set {this[3]=value;}
		}
		#endregion

		/// <summary>
		/// Regexes 的Insert
		/// </summary>
		protected override object Proc_Insert()
		{
			if(IsNull(0))
			{
				RegexID=0;
			}
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@RegexID", this.RegexID),
				new SqlParameter("@Regex", this.Regex),
				new SqlParameter("@Type", this.Type),
				new SqlParameter("@State", this.State)};
            
            

			// 在Sql中获取Identity
			parameters[0].Direction = ParameterDirection.InputOutput;

			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Regexes_Insert",
				parameters);
			// Only a ret above zero reads @RegexID back; otherwise RegexID keeps the value that
			// was sent and null is returned.
			if(ret>0)
			{
				RegexID=(int)parameters[0].Value;
				return RegexID;
			}
			else
            {
                return null;
            }
        }

        /// <summary>
        /// Regexes 的Update
        /// </summary>
        protected override bool Proc_Update(object KeyValue)
		{
			// The argument sets RegexID: 3 or "3" gives 3, and a null argument throws on ToString.
			RegexID=int.Parse(KeyValue.ToString());

			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@RegexID", this.RegexID),
				new SqlParameter("@Regex", this.Regex),
				new SqlParameter("@Type", this.Type),
				new SqlParameter("@State", this.State)};


			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Regexes_Update",
				parameters);
			return(ret>=1);
		}
	}
}
