using System;
using System.Data;
using Common;
using Entity;

namespace Example
{
	/// <summary>
	/// Uses the library as a desktop client does: saves an employee, keeps the login name in the
	/// config file and lists every employee.
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("Usage: mono Example.exe <user name>   (run from the folder of Example.exe)");
				return 1;
			}

			Config.DataLayerMode = DataLayerMode.Local;
			Employees employee = new Employees();
			employee.UserName = args[0];
			employee.LoginName = args[0];
			employee.RegDate = DateTime.Now;
			object key = employee.Save();
			if (key == null)
			{
				Console.WriteLine("The employee was not saved; the reason is in Error.log.");
				return 1;
			}
			Config.LoginName = args[0];
			Console.WriteLine("Saved employee " + key + "; login name kept: " + Config.LoginName);

			DataTable employees = employee.GetTable();
			if (employees != null)
			{
				foreach (DataRow row in employees.Rows)
				{
					Console.WriteLine(row["EmplID"] + "\t" + row["UserName"] + "\t" + row["RegDate"]);
				}
			}
			return 0;
		}
	}
}
