/*
 * Holds the program's settings as static properties backed by static fields, each read lazily from
 * one shared XmlConfig and, for most of them, written back through it when set. An empty string
 * marks a field not yet loaded, so the first get fetches the value and later gets return the
 * cached copy. DataLayerMode decides where values live: in Internet mode per-user values go to the
 * ASP.NET session and paths come from the current request, while other modes keep them in statics
 * and persist them to the XML file. Passwords pass through EncryptString and DecryptString, which
 * share one lazily created DES provider, and GetConStr builds a connection string for the current
 * mode from these settings.
 */
using System;
using System.IO;
using System.Web;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
namespace Common
{
	#region Description
	/*
	 * ModuleName		: 公共模块
	 * FileName			: config
	 * Description		: 公共配置文档类
	 * CreateDate		: 2004-04-12
	 * MendDate			: 2004-04-12
	 * Version			: V1.1 
	 */
	#endregion
	/// <summary>
	/// Config 的摘要说明。
	/// </summary>
    public class Config
    {
        #region Private Instance Field
        /// <summary>
        /// Created with no file, so per XmlConfig reads come from the application's appSettings
        /// until the first write, which loads the program's .exe.config file and saves every later
        /// change to it.
        /// </summary>
        static XmlConfig mXmlConfig = new XmlConfig();
        /// <summary>
        /// These path caches are filled on first get from the current HTTP request and kept for the
        /// life of the process, so every later request sees the values derived from the first one.
        /// </summary>
        static private string m_pRootPath = "";
		static private string m_vRootPath = "";
        static   private string m_WebAddress = "";
		static   private string m_pUpLoad = "";
        static   private string m_pReport = "";  
		static   private string m_pAttachFilesPath = "";
		static   private string m_vAttachFilesPath = "";
		
		/// <summary>
		/// DES key and IV used by both EncryptString and DecryptString; text encrypted with one
		/// pair can only be read back with the same pair.
		/// </summary>
		static byte[] Key = Convert.FromBase64String("UExBQ0VIT0w=");       //密码Key
		static byte[] IV = Convert.FromBase64String("SVZQTEFDRUg=");

        #region 加密解析和数值存储
        ///加密解析和数值存储
        static SymmetricAlgorithm CSP
		{
			// Creates the DES provider on first use and hands the same instance to every caller
			// after that; its backing field m_CSP is declared at the end of the class.
			get
            {
                if (Config.m_CSP == null)
                {
                    Config.m_CSP = new DESCryptoServiceProvider();
                }
                return Config.m_CSP;
	     	}
	     }

	    ///加密字符
		public static string EncryptString(string Value)
		{
			// Encodes the text as UTF-8, encrypts it through a CryptoStream over a MemoryStream
			// and returns the cipher bytes as Base64 so they can sit in an XML attribute value.
			// Empty input returns "" without encrypting; null input throws on Value.Length.
			if(Value.Length == 0)
				return "";

			ICryptoTransform transform;
			transform = CSP.CreateEncryptor(Key, IV);

			MemoryStream stream = new MemoryStream();
			CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write);

			byte[] data = Encoding.UTF8.GetBytes(Value);
			cs.Write(data, 0, data .Length);
			// FlushFinalBlock writes the padded last block; without it the stream would lack the
			// final bytes and decryption would fail.
			cs.FlushFinalBlock();
			cs.Close();
			return Convert.ToBase64String(stream.ToArray());
		}
		
		//解密
		public static string DecryptString(string Value)
		{
			// Reverses EncryptString: Base64-decodes, decrypts with the same key and IV and reads
			// the result as UTF-8. Null or empty input returns "", which is how a missing stored
			// password becomes empty; text that is not Base64 or was not made by EncryptString
			// throws.
			if(Value == null || Value.Length == 0)
				return "";

			// Get a decryptor that use the same key and IV as the encryptor...
			ICryptoTransform transform;
			transform = CSP.CreateDecryptor(Key, IV);

			// Prepare the streams...
			MemoryStream stream = new MemoryStream();
			CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write);

			// Decrypt to the stream..
			byte[] data = Convert.FromBase64String(Value);
			cs.Write(data, 0, data.Length);
			cs.FlushFinalBlock();
			cs.Close();
			return Encoding.UTF8.GetString(stream.ToArray());
        }
        #endregion 

        #endregion
		
        #region Public Update Config Property
        #region Update
        //版本号 
        static string m_Version = "";
        static public string Version
        {
            get
            {
                // Same lazy pattern as every cached property here: a stored empty value leaves the
                // field at "", so the lookup repeats on each get, while a null from appSettings is
                // kept and returned as null.
                if (m_Version == "")
                    m_Version = mXmlConfig["Version"];
                return m_Version;
            }
            set
            {
                // Setting updates the cache and writes through to the config file at once.
                m_Version = value;
                mXmlConfig["Version"] = value;
            }
        }
        #endregion

        static string m_DbVersion = "";
        static public string DbVersion
        {
            get
            {
                if (m_DbVersion == "")
                    m_DbVersion = mXmlConfig["DbVersion"];
                return m_DbVersion;
            }
            set
            {
                m_DbVersion = value;
                mXmlConfig["DbVersion"] = value;
            }
        }

        #region Dataset
        static string m_LoginName = "";
        static public string LoginName
        {
            get
            {
                // Checks the field, not the DataLayerMode property, so until something reads or
                // sets DataLayerMode the field is still None and the login name comes from the
                // config file rather than the session.
                if (m_DataLayerMode == DataLayerMode.Internet)
                    return (string)HttpContext.Current.Session["LoginName"] ?? "";
                if (m_LoginName == "")
                    m_LoginName = mXmlConfig["LoginName"];
                return m_LoginName;
            }
            set
            {
                if (m_DataLayerMode == DataLayerMode.Internet)
                    HttpContext.Current.Session["LoginName"] = value;
                else
                {
                    m_LoginName = value;
                    mXmlConfig["LoginName"] = m_LoginName;
                }
            }
        }

        static string dataBaseName = "";
        static public string DataBaseName
        {
            get
            {
                if (dataBaseName == "")
                    dataBaseName = mXmlConfig["DataBaseName"];
                return dataBaseName;
            }
            set
            {
                dataBaseName = value;
                mXmlConfig["DataBaseName"] = dataBaseName;
            }
        }

        static DataLayerMode m_DataLayerMode = DataLayerMode.None;
        static public DataLayerMode DataLayerMode
        {
            get
            {
                // None never leaves this getter: the first read turns it into Internet and stores
                // that, so a program that is not running under the web must set the mode before
                // any mode-dependent property is read.
                if (m_DataLayerMode == DataLayerMode.None)
                    m_DataLayerMode = DataLayerMode.Internet;
                return m_DataLayerMode;
            }
            set
            {
                m_DataLayerMode = value;
                // Internet mode is not persisted; other modes are written as their integer value.
                // This getter does not read that key back.
                if (m_DataLayerMode != DataLayerMode.Internet)
                    mXmlConfig["DataLayerMode"] = ((int)value).ToString();
            }
        }

        static string mDB_ServerName = "";
        static public string DB_ServerName
        {
            get
            {
                if (mDB_ServerName == "")
                    mDB_ServerName = mXmlConfig["DB_ServerName"];
                return mDB_ServerName;
            }

            set
            {
                mDB_ServerName = value;
                mXmlConfig["DB_ServerName"] = mDB_ServerName;
            }
        }

        static string mDB_UserName = "";
        static public string DB_UserName
        {
            get
            {
                if (mDB_UserName == "")
                    mDB_UserName = mXmlConfig["DB_UserName"];
                return mDB_UserName;
            }
            set
            {
                mDB_UserName = value;
                mXmlConfig["DB_UserName"] = mDB_UserName;
            }
        }
        static string mDB_PW = "";
        static public string DB_PW
        {
            get
            {
                // The stored value is the Base64 text from EncryptString; it is decrypted once and
                // the plain password is cached in memory.
                if (mDB_PW == "")
                    mDB_PW = DecryptString(mXmlConfig["DB_PW"]);
                return mDB_PW;
            }
            set
            {
                mDB_PW = value;
                mXmlConfig["DB_PW"] = EncryptString(value);
            }
        }
        #endregion
        #endregion
        
        #region Public Add Config Property
        #region WebServices
        static string m_WebServiceUrl = "";
        static public string WebServiceUrl
        {
            get
            {
                if (m_WebServiceUrl == "")
                {
                    // In Internet mode the URL comes from the web application's appSettings and a
                    // set is kept only in memory; other modes read and write the config file.
                    if (DataLayerMode == DataLayerMode.Internet)
                        m_WebServiceUrl = System.Configuration.ConfigurationSettings.AppSettings["WebServiceUrl"];
                    else m_WebServiceUrl = mXmlConfig["WebServiceUrl"];
                }

                return m_WebServiceUrl;
            }
            set
            {
                m_WebServiceUrl = value;
                if (DataLayerMode != DataLayerMode.Internet)
                    mXmlConfig["WebServiceUrl"] = value;
            }
        }
        #endregion

        #region Update
        ///升级的URL
        static string m_UpdateUrl = "";
        static public string UpdateUrl
        {
            get
            {
                if (m_UpdateUrl == "")
                    m_UpdateUrl = mXmlConfig["UpdateUrl"];
                return m_UpdateUrl;
            }
            set
            {
                m_UpdateUrl = value;
                if (DataLayerMode != DataLayerMode.Internet)
                    mXmlConfig["UpdateUrl"] = value;
            }
        }
        #endregion

        #region IE 代理服务器
        ///IE 代理服务器
        static public bool IsUseProxy
        {
            get
            {
                // Compares in lower case because bool.ToString in the setter writes "True" or
                // "False"; a missing key yields false.
                if (mXmlConfig["IsUseProxy"] != null)
                    return (mXmlConfig["IsUseProxy"].ToLower() == "true");
                return false;
            }
            set
            {
                mXmlConfig["IsUseProxy"] = value.ToString();
            }
        }

        static public string ProxyAddress
        {
            get
            {
                // A missing key maps to "", so callers of the proxy properties never get null;
                // these properties are not cached and read the file on each get.
                if (mXmlConfig["ProxyAddress"] == null)
                    return "";
                else
                    return mXmlConfig["ProxyAddress"];
            }
            set
            {
                mXmlConfig["ProxyAddress"] = value;
            }
        }

        static public string ProxyPort
        {
            get
            {
                if (mXmlConfig["ProxyPort"] == null)
                    return "";
                else
                    return mXmlConfig["ProxyPort"];
            }
            set
            {
                mXmlConfig["ProxyPort"] = value;
            }
        }


        static public string ProxyUserName
        {
            get
            {
                if (mXmlConfig["ProxyUserName"] == null)
                    return "";
                else
                    return mXmlConfig["ProxyUserName"];
            }
            set
            {
                mXmlConfig["ProxyUserName"] = value;
            }
        }

        static public string ProxyUserPassword
        {
            get
            {
                // Decrypts on every read with no caching; a missing or empty stored value decrypts
                // to "".
                if (DecryptString(mXmlConfig["ProxyUserPassword"]) == null)
                    return "";
                else
                    return DecryptString(mXmlConfig["ProxyUserPassword"]);
            }
            set
            {
                mXmlConfig["ProxyUserPassword"] = EncryptString(value);
            }
        }
        static public string ProxyDomain
        {
            get
            {
                if (mXmlConfig["ProxyDomain"] == null)
                    return "";
                else
                    return mXmlConfig["ProxyDomain"];
            }
            set
            {
                mXmlConfig["ProxyDomain"] = value;
            }

        }
        #endregion

        #region 登录数据
        /// 登录ID
        static object m_UserID = null;
        static public object UserID
        {
            get
            {
                // In Internet mode each user's ID lives in their own session; otherwise it is one
                // in-memory value, null until set and never persisted.
                if (DataLayerMode == DataLayerMode.Internet)
                {
                    if (HttpContext.Current.Session["UserID"] == null)
                        return null;
                    else return HttpContext.Current.Session["UserID"];
                }
                else
                    return m_UserID;
            }
            set
            {
                if (DataLayerMode == DataLayerMode.Internet)
                    HttpContext.Current.Session["UserID"] = value;
                else m_UserID = value;
            }
        }

        /// 登录IP
        static string m_IP = "";
        static public string IP
        {
            get
            {
                // Internet mode reports the requesting client's address and ignores sets; other
                // modes cache the value and store it in the config file.
                if (DataLayerMode == DataLayerMode.Internet)
                {
                    return HttpContext.Current.Request.UserHostAddress;
                }
                else
                {
                    if (m_IP == "")
                        m_IP = mXmlConfig["IP"];
                    return m_IP;
                }
            }

            set
            {
                if (DataLayerMode != DataLayerMode.Internet)
                {
                    mXmlConfig["IP"] = value;
                    m_IP = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取程序根目录，只读
        /// </summary>
        static public string pRootPath
        {
            // Needs a live HttpContext. The trailing backslash is trimmed so appended settings
            // supply their own separator: "D:\site\" becomes "D:\site".
            get
            {
                if (m_pRootPath == "")
                {
                    m_pRootPath = HttpContext.Current.Request.PhysicalApplicationPath;
                    m_pRootPath = m_pRootPath.TrimEnd('\\');
                }
                return m_pRootPath;
            }
        }

        static public string vRootPath
        {
            get
            {
                if (m_vRootPath == "")
                {
                    // Joins the scheme-and-host prefix from WebAddress with the application's
                    // virtual path; the trailing slash is trimmed on each return rather than
                    // stored, so an application at the site root, whose path is "/", yields
                    // WebAddress alone.
                    m_vRootPath = Config.WebAddress + HttpContext.Current.Request.ApplicationPath;
                }
                return m_vRootPath.TrimEnd('/');
            }
        }

        static public string WebAddress
        {
            get
            {
                if (m_WebAddress == "")
                {
                    string AddURL = HttpContext.Current.Request.Url.ToString();
                    // Keeps the part of the full request URL before the first occurrence of the
                    // request path, leaving scheme, host and port; a request whose path is
                    // "/app/a.aspx" keeps only what precedes "/app", and any query string is
                    // dropped with it.
                    m_WebAddress = AddURL.Substring(0, AddURL.IndexOf(HttpContext.Current.Request.Path));
                }
                return m_WebAddress;
            }
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        static public string pUpLoad
        {
            get
            {
                if (m_pUpLoad == "")
                {
                    // Appends the "UpLoad" appSetting to the physical root and turns forward
                    // slashes into backslashes, so a setting of "/UpLoad/" under root "D:\site"
                    // gives "D:\site\UpLoad\".
                    m_pUpLoad = Config.pRootPath + System.Configuration.ConfigurationSettings.AppSettings["UpLoad"];
                    m_pUpLoad = m_pUpLoad.Replace('/', '\\');
                }
                return m_pUpLoad;
            }
        }

        static public string pReport
        {
            get
            {
                if (m_pReport == "")
                {
                    // Built the same way as pUpLoad from the "Report" setting.
                    m_pReport = Config.pRootPath + System.Configuration.ConfigurationSettings.AppSettings["Report"];
                    m_pReport = m_pReport.Replace('/', '\\');
                }
                return m_pReport;
            }
        }


        /// <summary>
        /// 附件的路径
        /// </summary>
        static public string pAttachFilesPath
        {
            get
            {
                if (m_pAttachFilesPath == "")
                {
                    // Uses the same "AttachFiles" setting as vAttachFilesPath, so the two give one
                    // folder in physical and virtual form.
                    m_pAttachFilesPath = Config.pRootPath + System.Configuration.ConfigurationSettings.AppSettings["AttachFiles"];
                    m_pAttachFilesPath = m_pAttachFilesPath.Replace('/', '\\');
                }
                return m_pAttachFilesPath;
            }
        }

        /// <summary>
        /// 附件的虚拟路径
        /// </summary>
        static public string vAttachFilesPath
        {
            get
            {
                if (m_vAttachFilesPath == "")
                {
                    // Builds on the virtual root and turns backslashes into forward slashes, so a
                    // setting written with either separator yields a URL path.
                    m_vAttachFilesPath = Config.vRootPath + System.Configuration.ConfigurationSettings.AppSettings["AttachFiles"];
                    m_vAttachFilesPath = m_vAttachFilesPath.Replace('\\', '/');
                }
                return m_vAttachFilesPath;
            }
        }
        #endregion
        
        #region Public Static Function
        ///实例化数据库链接字符串
        public static string GetConStr()
        {
            // Reads the DataLayerMode property, so an unset mode counts as Internet and the string
            // comes straight from appSettings. OffLine builds a Windows-authentication string from
            // the server and database names; any other mode uses a SQL login with the decrypted
            // DB_PW and a TimeOut of 300000.
            if (DataLayerMode == DataLayerMode.Internet)
            {
                return System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
            }
            else if (DataLayerMode == DataLayerMode.OffLine)
            {
                return "packet size = 4096;integrated security = SSPI;data source='" + Config.DB_ServerName + "';persist security info=False;initial catalog=" + Config.DataBaseName;
            }
            else
                return string.Format("Password = {0};User ID = {1};Initial Catalog = {2};Data Source = {3};TimeOut = 300000;",
                DB_PW, DB_UserName, DataBaseName, DB_ServerName);
        }

        #endregion
		/// <summary>
		/// Backing field for CSP; null until the first encryption or decryption.
		/// </summary>
		static private SymmetricAlgorithm m_CSP;

    }
}
