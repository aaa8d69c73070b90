/*
 * Maps the Filter table, keyed by FilterID, onto four indexed slots of the Common.Entity base:
 * content text, an employee ID and a state number besides the key. Both Proc methods pass the four
 * slots, in slot order, to esp_Filter_Insert or esp_Filter_Update. Insert copies back the key
 * returned in @FilterID.
 */
using System;
using Common;
using System.Data;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Entity
{
	/// <summary>
	/// Filter 的摘要说明。
	/// </summary>
	[Serializable]
	public class Filter:Common.Entity
	{
		public Filter()
		{
		}

		public Filter(object KeyValue):base(KeyValue)
		{
		}

		protected Filter(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

		protected override void Init()
		{
			base.Init ();
			// Four slots, 0 to 3, match the four properties and the four parameters.
			this.FieldCount = 4;
			this.TableName = "Filter";
			this.KeyFieldName = "FilterID";
		}

		#region 表中字段列表

		public int FilterID
		{
			get {return IsNull(0)?0:(int)this[0];}
			set {this[0]=value;}
		}

		public string Content
		{
			get {return IsNull(1)?"":(string)this[1];}
			set {this[1]=value;}
		}

		public int EmplID
		{
			get {return IsNull(2)?0:(int)this[2];}
			set {this[2]=value;}
		}

		public int State
		{
			get {return IsNull(3)?0:(int)this[3];}
			set {this[3]=value;}
		}
		#endregion

		/// <summary>
		/// Filter 的Insert
		/// </summary>
		protected override object Proc_Insert()
		{
			if(IsNull(0))
			{
				FilterID=0;
			}
			// Every value here is an int or a string, so an empty slot is sent as 0 or an empty
			// string, never as NULL.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@FilterID", this.FilterID),
				new SqlParameter("@Content", this.Content),
				new SqlParameter("@EmplID", this.EmplID),
				new SqlParameter("@State", this.State)};
            
            

			// 在Sql中获取Identity
			parameters[0].Direction = ParameterDirection.InputOutput;

			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Filter_Insert",
				parameters);
			if(ret>0)
			{
				FilterID=(int)parameters[0].Value;
				return FilterID;
			}
			else
            {
                return null;
            }
        }

        /// <summary>
        /// Filter 的Update
        /// </summary>
        protected override bool Proc_Update(object KeyValue)
		{
			// FilterID is overwritten from the argument: 7 and "7" both give 7, and a non-numeric
			// value throws before any database call.
			FilterID=int.Parse(KeyValue.ToString());

			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@FilterID", this.FilterID),
				new SqlParameter("@Content", this.Content),
				new SqlParameter("@EmplID", this.EmplID),
				new SqlParameter("@State", this.State)};


			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Filter_Update",
				parameters);
			return(ret>=1);
		}
	}
}
