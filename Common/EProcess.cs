using System;
using System.IO;

namespace Common
{
	/// <summary>
	/// Keeps a failed call's exception with its message and puts both on record.
	/// </summary>
	public class EProcess
	{
		private Exception m_Exception;
		private string m_Message;

		public EProcess(Exception ex, string message)
		{
			m_Exception = ex;
			m_Message = message;
		}

		/// <summary>
		/// Appends the time, the message and the exception to Error.log in the application's base folder.
		/// </summary>
		public void SaveExceptionInfo()
		{
			string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Error.log");
			File.AppendAllText(fileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + m_Message
				+ Environment.NewLine + m_Exception + Environment.NewLine);
		}
	}
}
