/*
 * Maps the Configs table onto two indexed slots of the Common.Entity base: slot 0 is the integer
 * key ID and slot 1 is the system name. Proc_Insert sends both slots to esp_Configs_Insert and
 * copies the key it gets back into ID. Proc_Update takes the key as an argument and sends the same
 * two values to esp_Configs_Update.
 */
using System;
using Common;
using System.Data;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Entity
{
	/// <summary>
	/// Configs 的摘要说明。
	/// </summary>
	[Serializable]
	public class Configs:Common.Entity
	{
		public Configs()
		{
		}

		public Configs(object KeyValue):base(KeyValue)
		{
		}

		protected Configs(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

		protected override void Init()
		{
			base.Init ();
			// This equals the number of slots the properties use (0 and 1), so a new column needs
			// a slot here and a parameter in both methods.
			this.FieldCount = 2;
			this.TableName = "Configs";
			this.KeyFieldName = "ID";
		}

		#region 表中字段列表

		public int ID
		{
			get {return IsNull(0)?0:(int)this[0];}
			set {this[0]=value;}
		}

		public string SystemName
		{
			get {return IsNull(1)?"":(string)this[1];}
			set {this[1]=value;}
		}
		#endregion

		/// <summary>
		/// Configs 的Insert
		/// </summary>
		protected override object Proc_Insert()
		{
			if(IsNull(0))
			{
				ID=0;
			}
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@ID", this.ID),
				new SqlParameter("@SystemName", this.SystemName)};
            
            

			// 在Sql中获取Identity
			parameters[0].Direction = ParameterDirection.InputOutput;

			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Configs_Insert",
				parameters);
			if(ret>0)
			{
				// The (int) cast needs the procedure to have set @ID to an int. The boxed key is
				// returned here, and null means ret was zero or less.
				ID=(int)parameters[0].Value;
				return ID;
			}
			else
            {
                return null;
            }
        }

        /// <summary>
        /// Configs 的Update
        /// </summary>
        protected override bool Proc_Update(object KeyValue)
		{
			ID=int.Parse(KeyValue.ToString());

			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@ID", this.ID),
				new SqlParameter("@SystemName", this.SystemName)};


			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Configs_Update",
				parameters);
			return(ret>=1);
		}
	}
}
