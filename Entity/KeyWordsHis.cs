/*
 * Maps the KeyWordsHis table, keyed by KeyID, onto eight indexed slots of the Common.Entity base.
 * Besides the key, these hold keywords, a sentence, the LessOne and Besides strings, a creation
 * date, a search-engine string and an employee ID. Proc_Insert and Proc_Update send all eight, in
 * slot order, to esp_KeyWordsHis_Insert or esp_KeyWordsHis_Update, turning an empty date slot into
 * DBNull inline. Insert copies the key back from @KeyID.
 */
using System;
using Common;
using System.Data;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Entity
{
	/// <summary>
	/// KeyWordsHis 的摘要说明。
	/// </summary>
	[Serializable]
	public class KeyWordsHis:Common.Entity
	{
		public KeyWordsHis()
		{
		}

		public KeyWordsHis(object KeyValue):base(KeyValue)
		{
		}

		protected KeyWordsHis(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

		protected override void Init()
		{
			base.Init ();
			// There are eight slots, 0 to 7, one for each property below.
			this.FieldCount = 8;
			this.TableName = "KeyWordsHis";
			this.KeyFieldName = "KeyID";
		}

		#region 表中字段列表

		public int KeyID
		{
			get {return IsNull(0)?0:(int)this[0];}
			set {this[0]=value;}
		}

		public string KeyWords
		{
			get {return IsNull(1)?"":(string)this[1];}
			set {this[1]=value;}
		}

		public string Sentence
		{
			get {return IsNull(2)?"":(string)this[2];}
			set {this[2]=value;}
		}

		public string LessOne
		{
			get {return IsNull(3)?"":(string)this[3];}
			set {this[3]=value;}
		}

		public string Besides
		{
			get {return IsNull(4)?"":(string)this[4];}
			set {this[4]=value;}
		}

		public DateTime CreateDate
		{
			// An empty slot reads as DateTime.MinValue, so the Proc methods test IsNull(5) rather
			// than this value.
			get {return IsNull(5)?DateTime.MinValue:(DateTime)this[5];}
			set {this[5]=value;}
		}

		public string SearchEngines
		{
			get {return IsNull(6)?"":(string)this[6];}
			set {this[6]=value;}
		}

		public int EmplID
		{
			get {return IsNull(7)?0:(int)this[7];}
			set {this[7]=value;}
		}
		#endregion

		/// <summary>
		/// KeyWordsHis 的Insert
		/// </summary>
		protected override object Proc_Insert()
		{
			if(IsNull(0))
			{
				KeyID=0;
			}
			// The (object) cast lets the conditional compile, since DBNull and DateTime have no
			// other common type. An empty slot 5 goes out as DBNull and a set one as its date.
			// Strings and ints get no such check and go out as an empty string or 0.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@KeyID", this.KeyID),
				new SqlParameter("@KeyWords", this.KeyWords),
				new SqlParameter("@Sentence", this.Sentence),
				new SqlParameter("@LessOne", this.LessOne),
				new SqlParameter("@Besides", this.Besides),
				new SqlParameter("@CreateDate", IsNull(5)?(object)DBNull.Value:this.CreateDate),
				new SqlParameter("@SearchEngines", this.SearchEngines),
				new SqlParameter("@EmplID", this.EmplID)};
            
            

			// 在Sql中获取Identity
			parameters[0].Direction = ParameterDirection.InputOutput;

			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_KeyWordsHis_Insert",
				parameters);
			if(ret>0)
			{
				KeyID=(int)parameters[0].Value;
				return KeyID;
			}
			else
            {
                return null;
            }
        }

        /// <summary>
        /// KeyWordsHis 的Update
        /// </summary>
        protected override bool Proc_Update(object KeyValue)
		{
			// KeyID is overwritten from the argument via ToString and int.Parse, so 12 and "12"
			// both give 12, and a non-numeric value throws before the procedure runs.
			KeyID=int.Parse(KeyValue.ToString());

			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@KeyID", this.KeyID),
				new SqlParameter("@KeyWords", this.KeyWords),
				new SqlParameter("@Sentence", this.Sentence),
				new SqlParameter("@LessOne", this.LessOne),
				new SqlParameter("@Besides", this.Besides),
				new SqlParameter("@CreateDate", IsNull(5)?(object)DBNull.Value:this.CreateDate),
				new SqlParameter("@SearchEngines", this.SearchEngines),
				new SqlParameter("@EmplID", this.EmplID)};


			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_KeyWordsHis_Update",
				parameters);
			return(ret>=1);
		}
	}
}
