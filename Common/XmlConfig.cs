using System;
using System.Security.Cryptography;
using System.Xml;
using System.Configuration;
namespace Common
{
	#region Description
	/*
	 * ModuleName		: 公共模块
	 * FileName			: XmlConfig.cs
	 * Description		: 单个Xml文档类
	 * CreateDate		: 2004-04-12
	 * MendDate			: 2004-04-12
	 * Version			: V1.0
	 */
	#endregion

	/// <summary>
	/// XmlConfig 的摘要说明。
	/// </summary>
	public class XmlConfig
	{
		/// <summary>
		/// 配置文件路径
		/// </summary>
		private System.Configuration.ConfigXmlDocument m_ConfigFile = null;

		/// <summary>
		/// 数据提供者类
		/// </summary>
		public XmlConfig()
		{

		}

		/// <summary>
		/// 数据提供者类
		/// </summary>
		/// <param name="ConfigFile">配置文档</param>
		public XmlConfig(string ConfigFile)
		{
			//1.装在配置文档
			m_ConfigFile = new ConfigXmlDocument();
			m_ConfigFile.XmlResolver = null;
			m_ConfigFile.Load(ConfigFile);
		}
		
		/// <summary>
		/// 键值
		/// </summary>
		public string this[ string keys ]
		{
			get
			{
				return GetConfigValue( keys );
			}
			set
			{
				SetConfigValue( keys , value );
			}
		}
		
		/// <summary>
		/// 取得配置文件中配置项的值
		/// </summary>
		/// <param name="configKey">配置项</param>
		/// <returns></returns>
		private string GetConfigValue(string configKey)
		{
			//1.如果配置文件为空，则使用web.config里面的配置
			if (m_ConfigFile == null)
			{
				return ConfigurationSettings.AppSettings[configKey];
			}
			else
			{
				XmlNode node=m_ConfigFile.SelectSingleNode("//add[@key='"+configKey+"']");
				//节点为空
				if (node==null)
				{
					return "";
				}
				return node.Attributes["value"].InnerText;
			}
		}

		/// <summary>
		/// 修改配置文档中的值
		/// </summary>
		/// <param name="configKey">配置项</param>
		/// <param name="configValue">配置项的值</param>
		private void SetConfigValue(string configKey, string configValue)
		{
			//1.如果配置文件为空，则载入config配置文档
			if (m_ConfigFile == null)
			{
				m_ConfigFile = new ConfigXmlDocument();
				m_ConfigFile.XmlResolver = null;
				m_ConfigFile.Load(System.Windows.Forms.Application.ProductName+".exe.config");
			}
			//定位节点
			XmlNode xmlNode=m_ConfigFile.SelectSingleNode("//add[@key='"+configKey+"']");
			//更新节点
			if(xmlNode!=null)
			{
				xmlNode.Attributes["value"].InnerText=configValue;
			}
			else
			{
				//如果节点不存在则添加
				XmlNodeList xmlNodelst=m_ConfigFile.GetElementsByTagName("appSettings");
				XmlElement xmlElement=m_ConfigFile.CreateElement("add");
				xmlElement.SetAttribute("key",configKey);
				xmlElement.SetAttribute("value",configValue);
				xmlNodelst.Item(0).AppendChild(xmlElement);
			}
			m_ConfigFile.Save(m_ConfigFile.Filename);
		}
	}
}
