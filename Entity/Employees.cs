/*
 * Maps the Employees table, keyed by EmplID, onto twenty indexed slots of the Common.Entity base,
 * with typed properties that turn an empty slot into 0, an empty string or DateTime.MinValue.
 * Proc_Insert and Proc_Update build the same twenty-parameter array in slot order and fill the
 * four date parameters separately, so that empty dates go out as DBNull. They then run
 * esp_Employees_Insert or esp_Employees_Update. Insert reads the new key back from @EmplID, and
 * update sets EmplID from the key it is given before building the array.
 */
using System;
using Common;
using System.Data;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Entity
{
	/// <summary>
	/// Employees 的摘要说明。
	/// </summary>
	[Serializable]
	public class Employees:Common.Entity
	{
		public Employees()
		{
		}

		public Employees(object KeyValue):base(KeyValue)
		{
		}

		protected Employees(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

		protected override void Init()
		{
			base.Init ();
			// There are twenty slots, 0 to 19, and every property and every parameter array below
			// is indexed by the same numbers.
			this.FieldCount = 20;
			this.TableName = "Employees";
			this.KeyFieldName = "EmplID";
		}

		#region 表中字段列表

		public int EmplID
		{
			get {return IsNull(0)?0:(int)this[0];}
			set {this[0]=value;}
		}

		public string UserName
		{
			get {return IsNull(1)?"":(string)this[1];}
			set {this[1]=value;}
		}

		public string LoginName
		{
			get {return IsNull(2)?"":(string)this[2];}
			set {this[2]=value;}
		}

		public string Email
		{
			get {return IsNull(3)?"":(string)this[3];}
			set {this[3]=value;}
		}

		public string Psw
		{
			get {return IsNull(4)?"":(string)this[4];}
			set {this[4]=value;}
		}

		public string QQ
		{
			get {return IsNull(5)?"":(string)this[5];}
			set {this[5]=value;}
		}

		public string MSN
		{
			get {return IsNull(6)?"":(string)this[6];}
			set {this[6]=value;}
		}

		public string Mobile
		{
			get {return IsNull(7)?"":(string)this[7];}
			set {this[7]=value;}
		}

		public string Tel
		{
			get {return IsNull(8)?"":(string)this[8];}
			set {this[8]=value;}
		}

		public string Mac
		{
			get {return IsNull(9)?"":(string)this[9];}
			set {this[9]=value;}
		}

		public string Industry
		{
			get {return IsNull(10)?"":(string)this[10];}
			set {this[10]=value;}
		}

		public string Province
		{
			get {return IsNull(11)?"":(string)this[11];}
			set {this[11]=value;}
		}

		public string City
		{
			get {return IsNull(12)?"":(string)this[12];}
			set {this[12]=value;}
		}

		public string Web
		{
			get {return IsNull(13)?"":(string)this[13];}
			set {this[13]=value;}
		}

		public int LogTimes
		{
			get {return IsNull(14)?0:(int)this[14];}
			set {this[14]=value;}
		}

		public DateTime LastLogTime
		{
			// A null slot reads as DateTime.MinValue, which the two Proc methods do not send; they
			// check IsNull(15) themselves and send DBNull instead.
			get {return IsNull(15)?DateTime.MinValue:(DateTime)this[15];}
			set {this[15]=value;}
		}

		public int IsLogin
		{
			get {return IsNull(16)?0:(int)this[16];}
			set {this[16]=value;}
		}

		public DateTime RegDate
		{
			get {return IsNull(17)?DateTime.MinValue:(DateTime)this[17];}
			set {this[17]=value;}
		}

		public DateTime InvalidDate
		{
			get {return IsNull(18)?DateTime.MinValue:(DateTime)this[18];}
			set {this[18]=value;}
		}

		public DateTime OpenTime
		{
			get {return IsNull(19)?DateTime.MinValue:(DateTime)this[19];}
			set {this[19]=value;}
		}
		#endregion

		/// <summary>
		/// Employees 的Insert
		/// </summary>
		protected override object Proc_Insert()
		{
			// Putting 0 in an empty key slot gives @EmplID a value to send as input. After a
			// successful call it is overwritten from the output value.
			if(IsNull(0))
			{
				EmplID=0;
			}
			// Array position equals slot number, so the nulls at 15, 17, 18 and 19 hold the date
			// parameters set just below, and all four must be filled before the call. Int and
			// string slots are not null-checked, so an empty slot is sent as 0 or an empty string,
			// not as NULL.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@EmplID", this.EmplID),
				new SqlParameter("@UserName", this.UserName),
				new SqlParameter("@LoginName", this.LoginName),
				new SqlParameter("@Email", this.Email),
				new SqlParameter("@Psw", this.Psw),
				new SqlParameter("@QQ", this.QQ),
				new SqlParameter("@MSN", this.MSN),
				new SqlParameter("@Mobile", this.Mobile),
				new SqlParameter("@Tel", this.Tel),
				new SqlParameter("@Mac", this.Mac),
				new SqlParameter("@Industry", this.Industry),
				new SqlParameter("@Province", this.Province),
				new SqlParameter("@City", this.City),
				new SqlParameter("@Web", this.Web),
				new SqlParameter("@LogTimes", this.LogTimes),
				null,
				new SqlParameter("@IsLogin", this.IsLogin),
				null,
				null,
				null};
			// Sending the getter's value for an empty date would pass DateTime.MinValue (year 1),
			// while DBNull.Value sends SQL NULL. The same test is repeated for slots 17, 18 and
			// 19.
			if(!IsNull(15))
			{
				parameters[15]=new SqlParameter("@LastLogTime", this.LastLogTime);
			}
			else
			{
				parameters[15]=new SqlParameter("@LastLogTime", DBNull.Value);
			}
			if(!IsNull(17))
			{
				parameters[17]=new SqlParameter("@RegDate", this.RegDate);
			}
			else
			{
				parameters[17]=new SqlParameter("@RegDate", DBNull.Value);
			}
			if(!IsNull(18))
			{
				parameters[18]=new SqlParameter("@InvalidDate", this.InvalidDate);
			}
			else
			{
				parameters[18]=new SqlParameter("@InvalidDate", DBNull.Value);
			}
			if(!IsNull(19))
			{
				parameters[19]=new SqlParameter("@OpenTime", this.OpenTime);
			}
			else
			{
				parameters[19]=new SqlParameter("@OpenTime", DBNull.Value);
			}
            
            

			// 在Sql中获取Identity
			parameters[0].Direction = ParameterDirection.InputOutput;

			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Employees_Insert",
				parameters);
			if(ret>0)
			{
				// A ret above zero counts as success. The (int) cast throws unless the procedure
				// wrote an int back into @EmplID.
				EmplID=(int)parameters[0].Value;
				return EmplID;
			}
			else
            {
                // Null tells the caller nothing was inserted, and EmplID keeps the value that was
                // sent in.
                return null;
            }
        }

        /// <summary>
        /// Employees 的Update
        /// </summary>
        protected override bool Proc_Update(object KeyValue)
		{
			// The key argument wins over any EmplID already set: KeyValue 42 and "42" both become
			// 42 through ToString. A non-numeric string throws FormatException, and a null
			// KeyValue throws NullReferenceException.
			EmplID=int.Parse(KeyValue.ToString());

			// This uses the same layout and null handling as Proc_Insert, but @EmplID stays a
			// plain input here.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@EmplID", this.EmplID),
				new SqlParameter("@UserName", this.UserName),
				new SqlParameter("@LoginName", this.LoginName),
				new SqlParameter("@Email", this.Email),
				new SqlParameter("@Psw", this.Psw),
				new SqlParameter("@QQ", this.QQ),
				new SqlParameter("@MSN", this.MSN),
				new SqlParameter("@Mobile", this.Mobile),
				new SqlParameter("@Tel", this.Tel),
				new SqlParameter("@Mac", this.Mac),
				new SqlParameter("@Industry", this.Industry),
				new SqlParameter("@Province", this.Province),
				new SqlParameter("@City", this.City),
				new SqlParameter("@Web", this.Web),
				new SqlParameter("@LogTimes", this.LogTimes),
				null,
				new SqlParameter("@IsLogin", this.IsLogin),
				null,
				null,
				null};
			if(!IsNull(15))
			{
				parameters[15]=new SqlParameter("@LastLogTime", this.LastLogTime);
			}
			else
			{
				parameters[15]=new SqlParameter("@LastLogTime", DBNull.Value);
			}
			if(!IsNull(17))
			{
				parameters[17]=new SqlParameter("@RegDate", this.RegDate);
			}
			else
			{
				parameters[17]=new SqlParameter("@RegDate", DBNull.Value);
			}
			if(!IsNull(18))
			{
				parameters[18]=new SqlParameter("@InvalidDate", this.InvalidDate);
			}
			else
			{
				parameters[18]=new SqlParameter("@InvalidDate", DBNull.Value);
			}
			if(!IsNull(19))
			{
				parameters[19]=new SqlParameter("@OpenTime", this.OpenTime);
			}
			else
			{
				parameters[19]=new SqlParameter("@OpenTime", DBNull.Value);
			}


			int ret =TDataAccess.ExecuteNonQuery_Proc(
				"esp_Employees_Update",
				parameters);
			// Any ret of 1 or more counts as success; 0 or less gives false without an exception.
			return(ret>=1);
		}
	}
}
