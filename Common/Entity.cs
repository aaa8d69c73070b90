/*
 * Defines a base record type that holds one row's field values in an object array indexed by field
 * position, and maps that row to and from ADO.NET rows, stored procedures and binary streams. All
 * three constructors run Init first, so subclasses set TableName, KeyFieldName and FieldCount
 * there before the arrays are sized. Subclasses expose fields as public properties, and column
 * names are matched to them by reflection. Loading builds an "esp_<TableName>_Select" call through
 * TDataAccess and copies the returned columns onto those properties. Saving calls overridable
 * insert or update hooks, depending on whether a key value is held. Custom ISerializable support
 * carries the value array, the parameter directions and the key across formatter round trips, and
 * deflate helpers handle binary columns.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace Common
{
	/// <summary>
	/// DataLayerMode
	/// The situations in which DataLayer can be run.  These are : <p>
	/// Local       = running a dll on it's local PC connected to a database server.<p>
	/// Lan         = running a dll on a LAN based workstation, this check for license usage<p>
	/// Webservice  = running through the webservice, check for the WebOrderID as well<p>
	/// Internet    = running on the internet,this check for the WebOrderID<p>
	/// None		= this class is not being used at all<p>
	/// </summary>
	public enum DataLayerMode
	{
		Local,
		Lan,
		WebService,
		Internet,
		None,
		OffLine
	}
	/// <summary>
	/// Provides details about the result status of DataLayer operations.
	/// </summary>
	public enum DataLayerResult
	{
		/// <summary>
		/// An operation has not yet been performed.
		/// </summary>
		None,
		/// <summary>
		/// The operation succeeded.
		/// </summary>
		Success,
		/// <summary>
		/// The method call to the webservice failed, check the webservice.
		/// </summary>
		ServiceFailure,
		/// <summary>
		/// An unknown failure occurred.
		/// </summary>
		UnknownFailure,
		/// <summary>
		/// The connection to the server failed.
		/// </summary>
		ConnectionFailure,
		/// <summary>
		/// The authentication of the user/password failed.
		/// </summary>
		AuthenticationFailure,
		/// <summary>
		/// If calling through a webservice, the version must match.
		/// </summary>
		VersionFailure    
	}

    /// <summary>
    /// ToTable and SaveToDataRow pair the i-th property returned by GetProperties with value slot
    /// i, so property order and field index must line up.
    /// </summary>
    [Serializable]
    public class Entity : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Holds one slot per field, sized from FieldCount. The indexer reads and writes this array
        /// directly, so an index outside 0..FieldCount-1 throws IndexOutOfRangeException.
        /// </summary>
        object[] dataValues;
        /// <summary>
        /// Stores one ParameterDirection per field. Every entry starts as Input and is only changed
        /// through SetOutputState.
        /// </summary>
        ParameterDirection[] _outputState;
        protected string TableName = "";
        protected string KeyFieldName = "";

        /// <summary>
        /// Must be set by Init before the default constructor sizes the arrays. With zero, the
        /// arrays are empty and the loops in Copy, ToTable and Load do nothing.
        /// </summary>
        protected int FieldCount;

        /// <summary>
        /// Set by Load, and by SetFieldProperty when the KeyFieldName column is filled. Save reads
        /// it and then clears it. A non-null value makes Save take the update path.
        /// </summary>
        protected object m_KeyValue;

        private PropertyInfo[] m_FieldPArray;

        public Entity()
        {
            // Init must run first, because FieldCount is only known after it.
            Init();
            dataValues = new object[FieldCount];
            _outputState = new ParameterDirection[FieldCount];
            for (int i = 0; i < FieldCount; i++)
            {
                _outputState[i] = ParameterDirection.Input;
            }
        }
        public Entity(object KeyValue)
            : this()
        {
            // The returned DataLayerResult is discarded. A failed load leaves the fields as the
            // default constructor made them, with only m_KeyValue set.
            this.Load(KeyValue);            
        }
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true), System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        protected Entity (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)  
        {
            // TableName and KeyFieldName are not serialized, so Init restores them. FieldCount is
            // then overwritten by the value read from the stream.
            Init();
            dataValues=(object[])info.GetValue("Data",typeof(object[]));   
            _outputState = (ParameterDirection[])info.GetValue("Output", typeof(ParameterDirection[]));
            FieldCount = (int)info.GetValue("FieldCount", typeof(int));
            // The entry is found by enumeration rather than GetValue, so a stream without a
            // "KeyValue" entry leaves m_KeyValue null instead of throwing.
            foreach (SerializationEntry entry in info)
                if (entry.Name == "KeyValue") m_KeyValue = entry.Value;
        }
        
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true), System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context)
        {
            //serialize the data array
            if (dataValues != null)
            {
                // FieldCount is only written alongside a non-null data array.
                info.AddValue("Data", dataValues, typeof(object[]));
                info.AddValue("FieldCount", FieldCount, typeof(int));
            }
            else
            {
                info.AddValue("Data", null, typeof(object[]));
            }
            info.AddValue("KeyValue", m_KeyValue);
            //serialize the output array
            if (_outputState != null)
            {
                info.AddValue("Output", _outputState, typeof(ParameterDirection[]));
            }
            else
            {
                info.AddValue("Output", null, typeof(ParameterDirection[]));
            }
        }

        /// <summary>
        /// 序列化此实体到一个Stream流中
        /// </summary>
        /// <param name="stream"></param>
        public void Serialize(Stream stream)
        {
            // BinaryFormatter is the default when no formatter is given, and it routes through
            // GetObjectData.
            BinaryFormatter fmt=new BinaryFormatter();
            this.Serialize(stream,fmt);
        }

        /// <summary>
        /// 序列化实体到一个Stream流，指定具体的序列化器
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="formatter"></param>
        public void Serialize(Stream stream,  IFormatter formatter)
        {
            formatter.Serialize(stream, this);
        }

        /// <summary>
        /// 序列化到文件，指定具体的序列化器
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="formatter"></param>
        public void Serialize(string filename, IFormatter formatter)
        {
            // FileMode.Create replaces any existing file of that name.
            using (FileStream stream=new FileStream(filename,FileMode.Create))
            {
                this.Serialize(stream,formatter);
            }
        }
        
        /// <summary>
        /// 序列化指定的实体到文件中
        /// </summary>
        /// <param name="filename"></param>
        public void Serialize(string filename)
        {
            BinaryFormatter fmt=new BinaryFormatter();
            this.Serialize(filename,fmt);
        }
         
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Entity Deserialize(string filename)
        {
            // FileMode.Open requires the file to exist, otherwise FileNotFoundException is thrown.
            using (FileStream stream=new FileStream(filename,FileMode.Open))
            {
                return Entity.Deserialize(stream);
            }
        }

        /// <summary>
        /// 反序列化，
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static Entity Deserialize(Stream stream )
        {
            BinaryFormatter fmt=new BinaryFormatter(); 
            return Entity.Deserialize(stream, fmt);

        }
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="filename">序列化数据保存所在的文件名</param>
        /// <param name="formatter">你要使用的序列化器</param>
        /// <returns></returns>
        public static Entity Deserialize(string filename,IFormatter formatter)
        {
            using (FileStream stream=new FileStream(filename, FileMode.Open))
            {
                return Entity.Deserialize(stream,formatter);
            }
        }

        /// <summary>
        ///  反序列化同名静态工厂方法。
        /// </summary>
        /// <param name="stream">序列化的Stream流</param>
        /// <param name="formatter">序列化的格式器</param>
        /// <returns></returns>
        public static Entity Deserialize(Stream stream,IFormatter formatter)
        {
            // The cast throws InvalidCastException if the stream holds a graph whose root is not
            // an Entity.
            return (Entity)formatter.Deserialize(stream);
        }

        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        protected byte[] Decompress(byte[] buffer)
        {
            int l;

            MemoryStream Memo = new MemoryStream(buffer);
            byte[] temp = new byte[1024];
            InflaterInputStream inflater = new InflaterInputStream(Memo);

            MemoryStream outStream = new MemoryStream();

            // Copies in 1024-byte chunks until Read returns 0, which marks the end of the inflated
            // data.
            while ((l = inflater.Read(temp, 0, temp.Length)) > 0)
            {
                outStream.Write(temp, 0, l);
            }
            inflater.Close();


            // ToArray returns the whole contents of outStream regardless of its current position.
            return outStream.ToArray();
        }


        protected byte[] Compress(byte[] buffer)
        {
            MemoryStream mOut = new MemoryStream();
            // The stream buffer is never smaller than 512 bytes. For example, a 100-byte input
            // gets 512, and a 4000-byte input gets 4000.
            DeflaterOutputStream zOut = new DeflaterOutputStream(mOut, new Deflater(Deflater.BEST_COMPRESSION), Math.Max(buffer.Length, 512));

            zOut.Write(buffer, 0, buffer.Length);
            // Finish writes the remaining deflate output without closing mOut, so the following
            // ToArray sees the complete data.
            zOut.Finish();

            return mOut.ToArray();
        }

        /// <summary>
        /// 复制字段值到另外一个实体
        /// </summary>
        /// <param name="entity"></param>
        public void Copy(Entity entity)
        {
            // Copies by index up to this entity's FieldCount, so the target needs at least that
            // many slots.
            for (int i = 0; i < this.FieldCount; i++)
            {
                entity[i] = this[i];
            }
        }
        /// <summary>
        /// 访问数据成员
        /// </summary>
        public object this[int index]
        {
            get { return dataValues[index]; }
            set { dataValues[index] = value; }
        }

        protected bool IsNull(int index)
        {
            // Treats both a C# null and DBNull as empty.
            return this[index] == null || this[index] == System.DBNull.Value;
        }

        protected void SetToNull(int index)
        {
            // Uses DBNull rather than null, so values copied into DataRows are already database
            // nulls.
            this[index] = DBNull.Value;
        }

        protected void SetOutputState(int index, ParameterDirection state)
        {
            _outputState[index] = state;
        }

        protected ParameterDirection GetOutputState(int index)
        {
            return _outputState[index];
        }
        /// <summary>
        /// 取得字段属性集合
        /// </summary>
        protected PropertyInfo[] FieldPArray
        {
            get
            {
                if (m_FieldPArray == null)
                {
                    // Reads the public properties of the runtime subclass once and caches them for
                    // all later lookups.
                    m_FieldPArray = this.GetType().GetProperties();
                }
                return m_FieldPArray;
            }
        }
        /// <summary>
        ///给名为propertyName的字段属性赋值
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="dataValue"></param>
        private void SetFieldProperty(string propertyName, object dataValue)
        {
            // Null and DBNull values are skipped entirely, so the property keeps whatever value it
            // had before.
            if (dataValue != null && dataValue != System.DBNull.Value)
            {
                foreach (PropertyInfo p in FieldPArray)
                {
                    // The match is exact and case-sensitive. Columns without a matching property
                    // are ignored.
                    if (p.Name == propertyName)
                    {
                        Type ft = dataValue.GetType();
                        // Every byte[] value is inflated before assignment, so binary columns must
                        // hold deflate data such as the output of Compress.
                        if (ft == typeof(byte[]))
                        {
                            p.SetValue(this, Decompress((byte[])dataValue), null);
                        }
                        else
                        {
                            p.SetValue(this, dataValue, null);
                        }

                        // The key keeps the raw column value, which is taken before any
                        // decompression.
                        if (propertyName == KeyFieldName)
                            m_KeyValue = dataValue;

                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 从DataTable第一行填充实体字段的值 
        /// </summary>
        /// <param name="dataTable">数据表,必须是实体对应的数据表</param>
        public DataLayerResult Populate(DataTable dataTable)
        {
            // Only the first row is used. A null or empty table is reported as ConnectionFailure.
            if (dataTable != null && dataTable.Rows.Count > 0)
                return Populate(dataTable.Rows[0]);
            else
                return DataLayerResult.ConnectionFailure;
        }

        public DataLayerResult Populate(DataRow dr)
        {
            if (dr != null)
            {
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    // Visits every column of the row's table, not just those the entity has
                    // properties for.
                    SetFieldProperty(dc.ColumnName, dr[dc.ColumnName]);
                }
                return DataLayerResult.Success;
            }
            else
                return DataLayerResult.ConnectionFailure;
        }
        
        protected bool Populate(Hashtable _hashtable)
        {
            if (_hashtable != null)
            {
                // Keys are cast to string by the foreach, so a non-string key throws
                // InvalidCastException.
                foreach (string k in _hashtable.Keys)
                {
                    SetFieldProperty(k, _hashtable[k]);
                }
                return true;
            }
            else
                return false;
        }
        
        /// <summary>
        /// 指定的实体转换为DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable ToTable()
        {
            DataTable dataTable = new DataTable();
            int i;
            for (i = 0; i < FieldCount; i++)
            {
                // Each column takes the name and type of property i.
                dataTable.Columns.Add(FieldPArray[i].Name, FieldPArray[i].PropertyType);
            }
            DataRow dr = dataTable.NewRow();
            for (i = 0; i < FieldCount; i++)
            {
                // Both kinds of null are written as DBNull.
                dr[i] = IsNull(i) ? DBNull.Value : this[i];
            }
            dataTable.Rows.Add(dr);
            return dataTable;
        }

        public object GetValue_Proc(string procName, params SqlParameter[] procParameters)
        {
            DataTable _dataTable = GetTable_Proc(procName,procParameters);
            if (_dataTable != null && _dataTable.Rows.Count > 0)
            {
                // Returns the first cell of the first row. It returns null when the call failed or
                // returned no rows.
                return _dataTable.Rows[0][0];
            }
            else
                return null;
        }
        /// <summary>
        /// Default insert hook returns null. Subclasses override it to insert the row and return
        /// the new key.
        /// </summary>
        protected virtual object Proc_Insert()
        {
            return null;
        }
        /// <summary>
        /// Default update hook does nothing and reports false.
        /// </summary>
        protected virtual bool Proc_Update(object KeyValue)
        {
            return false;
        }
        protected virtual DataLayerResult Proc_SetFieldProperty(object KeyValue)
        {
            // For example, TableName "Order" gives "esp_Order_Select", called with the single
            // parameter @KeyValue.
            string proName = string.Format("esp_{0}_Select", TableName);
            SqlParameter[] proParameters = new SqlParameter[] {
                                new SqlParameter("@KeyValue",KeyValue)};
            DataTable _dataTable = TDataAccess.GetTable_Proc(proName, proParameters);
            // A null table means TDataAccess caught an execution error. An empty result also
            // becomes ConnectionFailure through Populate.
            if (_dataTable != null)
                return Populate(_dataTable);
            else
                return DataLayerResult.ConnectionFailure;
        }
        protected virtual int Proc_Delete(object KeyValue)
        {
            string proName = string.Format("esp_{0}_Delete", TableName);
            SqlParameter[] proParameters = new SqlParameter[] {
                                new SqlParameter("@KeyValue",KeyValue)};
            // Returns the value from TDataAccess, which is -1 when execution throws.
            return TDataAccess.ExecuteNonQuery_Proc(proName, proParameters);
        }

        /// <summary>
        /// Override hook where subclasses set TableName, KeyFieldName and FieldCount.
        /// </summary>
        protected virtual void Init()
        {
        }

        public int ExecuteNonQuery_Proc(string ProcName, params SqlParameter[] ProcParameters)
        {
           return TDataAccess.ExecuteNonQuery_Proc(ProcName, ProcParameters);
        }

        /// <summary>
        /// Does a case-sensitive name check against the cached public properties.
        /// </summary>
        private bool IsTableField(string fieldName)
        {
            foreach (PropertyInfo p in FieldPArray)
            {
                if (fieldName == p.Name)
                    return true;
            }
            return false;
        }

        public DataTable GetTable()
        {
            // Runs the same select procedure as Load, but with no @KeyValue parameter.
            string proName = string.Format("esp_{0}_Select", TableName);
            return TDataAccess.GetTable_Proc(proName);
        }
        public DataTable GetTable_Proc(string procName, params SqlParameter[] procParameters)
        {
            return TDataAccess.GetTable_Proc(procName, procParameters);
        }
        public DataTable GetTable_Proc(string procName)
        {
            return TDataAccess.GetTable_Proc(procName);
        }

        public DataSet GetDataSet_Proc(string procName, params SqlParameter[] procParameters)
        {
            return TDataAccess.GetDataSet_Proc(procName, procParameters);
        }

        public virtual object Save()
        {
            return Save(m_KeyValue);
        }
        public virtual object Save(object KeyValue)
        {
            // A non-null key takes the update path, and the bool from Proc_Update is discarded. A
            // null key inserts and returns whatever key Proc_Insert produced.
            if (KeyValue != null)
            {
                this.Proc_Update(KeyValue);
            }
            else
            {
                KeyValue = this.Proc_Insert();
            }

            m_KeyValue = null; //每次保存后都置为空，如果不置空，调用者调用Save方式两次就会错误的执行update操作

            return KeyValue;
        }
        /// <summary>
        /// 保存实体数据到DataRow
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool SaveToDataRow(DataRow dr)
        {
            try
            {
                for (int i = 0; i < FieldCount; i++)
                {
                    string fName = FieldPArray[i].Name;
                    // Fields with no same-named column in the row's table are skipped.
                    if (dr.Table.Columns.IndexOf(fName) >= 0)
                    {
                        dr[fName] = IsNull(i) ? DBNull.Value : this[i];
                    }
                }
                // Detached rows are appended to their table. Rows already attached are only
                // updated in place.
                if (dr.RowState == System.Data.DataRowState.Detached)
                    dr.Table.Rows.Add(dr);

                return true;
            }
            catch
            {
                // Any exception gives false. Columns written before the failure keep their new
                // values.
                return false;
            }
        }
        public virtual DataLayerResult Load(object KeyValue)
        {
            // The key is stored before querying, so it stays set even if the load fails.
            m_KeyValue = KeyValue;
            DataLayerResult _result = DataLayerResult.None;

            if (KeyValue != null)
                _result = this.Proc_SetFieldProperty(KeyValue);
            else
            {
                // A null key clears every field to DBNull and returns None without touching the
                // database.
                for (int i = 0; i < FieldCount; i++)
                {
                    SetToNull(i);
                }
            }
            return _result;
        }
        public DataLayerResult Load(DataRow dr)
        {
            return Populate(dr);
            
        }

        /// <summary>
        /// 按关键字值删除一个实体
        /// </summary>
        /// <param name="KeyValue">关键字值</param>
        /// <returns></returns>
        public int Del(object KeyValue)
        {
            // The count comes from Proc_Delete, which by default is the stored procedure's result
            // or -1 on error.
            return this.Proc_Delete(KeyValue);
        }
    }
}
