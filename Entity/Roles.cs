/*
 * Maps the Roles table, keyed by RoleID, onto four indexed slots of the Common.Entity base: an
 * employee ID, a power string and a state number besides the key. Both Proc methods pass the slots
 * in order to esp_Roles_Insert or esp_Roles_Update. Insert reads the new key back from @RoleID.
 */
using System;
using Common;
using System.Data;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Entity
{
	/// <summary>
	/// Roles 的摘要说明。
	/// </summary>
	[Serializable]
	public class Roles:Common.Entity
	{
		public Roles()
		{
		}

		public Roles(object KeyValue):base(KeyValue)
		{
		}

		protected Roles(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

		protected override void Init()
		{
			base.Init ();
			// There are four slots, 0 to 3, and the indices in the properties and parameter arrays
			// must match them.
			this.FieldCount = 4;
			this.TableName = "Roles";
			this.KeyFieldName = "RoleID";
		}

		#region 表中字段列表

		public int RoleID
		{
			get {return IsNull(0)?0:(int)this[0];}
			set {this[0]=value;}
		}

		public int EmplID
		{
			get {return IsNull(1)?0:(int)this[1];}
			set {this[1]=value;}
		}

		public string EmplPower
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
		/// Roles 的Insert
		/// </summary>
		protected override object Proc_Insert()
		{
			if(IsNull(0))
			{
				RoleID=0;
			}
			// Empty slots are sent as the getters' defaults, 0 or an empty string, not as NULL.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@RoleID", this.RoleID),
				new SqlParameter("@EmplID", this.EmplID),
				new SqlParameter("@EmplPower", this.EmplPower),
				new SqlParameter("@State", this.State)};
            
            

			// 在Sql中获取Identity
			parameters[0].Direction = ParameterDirection.InputOutput;

			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Roles_Insert",
				parameters);
			if(ret>0)
			{
				RoleID=(int)parameters[0].Value;
				return RoleID;
			}
			else
            {
                return null;
            }
        }

        /// <summary>
        /// Roles 的Update
        /// </summary>
        protected override bool Proc_Update(object KeyValue)
		{
			// RoleID is replaced by the parsed argument, so the update uses that key even if
			// another RoleID was set before.
			RoleID=int.Parse(KeyValue.ToString());

			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@RoleID", this.RoleID),
				new SqlParameter("@EmplID", this.EmplID),
				new SqlParameter("@EmplPower", this.EmplPower),
				new SqlParameter("@State", this.State)};


			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Roles_Update",
				parameters);
			return(ret>=1);
		}
	}
}
