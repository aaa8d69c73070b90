/*
 * Maps one row of the Emails table onto nine indexed slots kept by the Common.Entity base class,
 * and exposes each slot as a typed property that reads 0 or an empty string when the slot is null.
 * Init gives the base class the slot count, the table name and the key column. Proc_Insert and
 * Proc_Update pack the nine properties into SqlParameters in slot order and run stored procedures
 * through Common.TDataAccess. Insert reads the new key back from the first parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Entity
{

    /// <summary>
    /// 实体类Emails (属性说明自动提取数据库字段的描述信息)
    /// </summary> 
    [Serializable]
    public class Emails:Common.Entity
    {
		#region Contructure
	  
		  public Emails()
		  {
		  }

		  public Emails(object KeyValue):base(KeyValue)
		  {
		  }

		  /// <summary>
		  /// Lets deserialization rebuild the object through the base class's matching constructor.
		  /// </summary>
		  protected Emails(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		#endregion
	 
		#region Attribute
	  
		  protected override void Init()
		  {
			  // The base Init runs first, and then the Emails-specific settings are applied over
			  // it.
			  base.Init();
			  // This must match the slots the properties use, which are indices 0 through 8.
			  FieldCount = 9;
			  TableName = "Emails";
			  KeyFieldName = "EmailID";  
		  }

		  #region ModelAttribute
	 
		  /// <summary>
		/// EmailID
		/// </summary>
        public int EmailID
        {
            // The cast is direct, so a slot holding another numeric type, such as a long, throws
            // InvalidCastException instead of converting.
            get { if (IsNull(0)) return 0; else return (int)this[0];}
            set{ this[0] =  value;}
        } 
		
		
		  /// <summary>
		/// Content
		/// </summary>
        public string Content
        {
            // A null reads as an empty string, so callers can't tell null from empty here.
            get { if (IsNull(1)) return ""; else return (string)this[1];}
            set{ this[1] =  value;}
        } 
		
		
		  /// <summary>
		/// Title
		/// </summary>
        public string Title
        {
            get { if (IsNull(2)) return ""; else return (string)this[2];}
            set{ this[2] =  value;}
        } 
		
		
		  /// <summary>
		/// EmplID
		/// </summary>
        public int EmplID
        {
            get { if (IsNull(3)) return 0; else return (int)this[3];}
            set{ this[3] =  value;}
        } 
		
		
		  /// <summary>
		/// CreateDate
		/// </summary>
        public DateTime CreateDate
        {
            // A null date reads as DateTime.MinValue; the procedures are sent DBNull for it.
            get { if (IsNull(4)) return DateTime.MinValue; else return (DateTime)this[4];}
            set{ this[4] =  value;}
        } 
		
		
		  /// <summary>
		/// Source
		/// </summary>
        public string Source
        {
            get { if (IsNull(5)) return ""; else return (string)this[5];}
            set{ this[5] =  value;}
        } 
		
		
		  /// <summary>
		/// Keys
		/// </summary>
        public string Keys
        {
            get { if (IsNull(6)) return ""; else return (string)this[6];}
            set{ this[6] =  value;}
        } 
		
		
		  /// <summary>
		/// Uri
		/// </summary>
        public string Uri
        {
            get { if (IsNull(7)) return ""; else return (string)this[7];}
            set{ this[7] =  value;}
        } 
		
		
		  /// <summary>
		/// State
		/// </summary>
        public int State
        {
            get { if (IsNull(8)) return 0; else return (int)this[8];}
            set{ this[8] =  value;}
        } 
		
	   #endregion
	   
	   #endregion

	   #region PROC Operate
	  
		  protected override object Proc_Insert()
		  {
              SqlParameter[] parameters = new SqlParameter[9];
			  
			  // An unset key slot gets 0 written into it so the slot is no longer null; the value
			  // sent is 0 either way.
			  if(IsNull(0))EmailID = 0;
              parameters[0] = new SqlParameter("@EmailID",EmailID);
              // InputOutput lets the procedure write the generated key back into
              // parameters[0].Value.
              parameters[0].Direction = ParameterDirection.InputOutput;
              // The string properties never return null, so the procedures receive empty strings
              // instead of DBNull for unset text fields.
              parameters[1] = new SqlParameter("@Content",Content);
              parameters[2] = new SqlParameter("@Title",Title);
              parameters[3] = new SqlParameter("@EmplID",EmplID);
              parameters[4] = new SqlParameter("@CreateDate",IsNull(4)?(object)DBNull.Value:CreateDate);
              parameters[5] = new SqlParameter("@Source",Source);
              parameters[6] = new SqlParameter("@Keys",Keys);
              parameters[7] = new SqlParameter("@Uri",Uri);
              parameters[8] = new SqlParameter("@State",State);
              int Result = Common.TDataAccess.ExecuteNonQuery_Proc("esp_Emails_Insert",parameters);
              // If the result is 0 or less, null is returned and the key is not read back.
              if(Result > 0)
              {
	            // If the procedure leaves DBNull in the output, this cast throws
	            // InvalidCastException.
	            EmailID = (int)parameters[0].Value;
	            return EmailID;
              }
              else
                return null;
		  }

		  protected override bool Proc_Update(object KeyValue)
		  {
              SqlParameter[] parameters = new SqlParameter[9];
			  // The key is parsed from its string form, so both 42 and "42" give 42. A null key
			  // throws NullReferenceException and non-numeric text throws FormatException. The
			  // parsed value replaces the entity's own EmailID.
			  EmailID =int.Parse(KeyValue.ToString());
              parameters[0] = new SqlParameter("@EmailID",EmailID);
              parameters[1] = new SqlParameter("@Content",Content);
              parameters[2] = new SqlParameter("@Title",Title);
              parameters[3] = new SqlParameter("@EmplID",EmplID);
              parameters[4] = new SqlParameter("@CreateDate",IsNull(4)?(object)DBNull.Value:CreateDate);
              parameters[5] = new SqlParameter("@Source",Source);
              parameters[6] = new SqlParameter("@Keys",Keys);
              parameters[7] = new SqlParameter("@Uri",Uri);
              parameters[8] = new SqlParameter("@State",State);
              int Result = Common.TDataAccess.ExecuteNonQuery_Proc("esp_Emails_Update",parameters);
              // Success needs a result of at least 1; 0 or a negative result returns false.
              return Result >= 1;
		  }
	  #endregion        
    }
}
