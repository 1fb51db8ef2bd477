using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using GalviDex.Base;

namespace GalviDex.Base
{
	/// <summary>
	/// Helper class implementing some useful methods for sqlserver access.
	/// </summary>
	public class SQLServerHelpers
	{
		/// <summary>
		/// This is the name used for a default instance.
		/// </summary>
		private const string GENERIC_SERVER_NAME = "MSSQLSERVER";

		/// <summary>
		/// Explicitly unifies the provided name to be sent to a sql server connection string.
		/// SQL servers installed on the local machine, can appear in .\InstanceName, (local)\InstanceName, MachineName\InstanceName, or just InstanceName. 
		/// </summary>
		/// <param name="serverName">Sql server name to unify.</param>
		/// <param name="replaceGenericByMachineName">True, if any name should be unified to the machine name, since this is the standard installation procedure. If this parameter
		/// is false, the generic term MSSQLSERVER will be used instead.</param>
		/// <returns>Unified server name.</returns>
		public static string UnifySQLServerName(string serverName, bool replaceGenericByMachineName = true)
		{
			string machineName = Environment.MachineName;
			// The name is trimmed before every comparison below; a null serverName throws here.
			string srvname = serverName.Trim();
			// Reduce generic to own machine name, if the MSSQLSERVER string is used (however, this will not work on clusters, therefore the parameter is used)
			if (replaceGenericByMachineName && srvname == GENERIC_SERVER_NAME)
				srvname = machineName;

			// Exact-match tests are case-sensitive. Examples on machine HOST: "" gives "HOST", "."
			// gives "HOST", ".\SQLEXPRESS" and "(local)\SQLEXPRESS" give "HOST\SQLEXPRESS", and a
			// bare "SQLEXPRESS" gives "HOST\SQLEXPRESS". A name already containing "\" is kept
			// apart from these replacements, and a trailing "\" is always trimmed.
			if (srvname.Length == 0 || srvname == machineName) // make server name local explicitly, even if ""
				srvname = machineName;
			else if (srvname.Contains(".") || srvname.Contains("(local)") || srvname.Contains("localhost")) // or if . or (local) because foreign machine and default instance are different things.
				srvname = (srvname == "." || srvname.StartsWith(@".\") ? machineName + srvname.Substring(1) : srvname).Replace("(local)", machineName).Replace("localhost", machineName);
			else if (!srvname.Contains("\\")) // if no dot or slash appears in an actual name, need to add local machine name.
				srvname = machineName + @"\" + srvname;

			// in case machine name is requested only, since reduced MSSQLSERVER to empty string. Foreign machines must not be touched!
			return srvname.TrimEnd( new [] {'\\'} );
		}

		/// <summary>
		/// Explicitly array of names unifies the provided names to be sent to a sql server connection strings.
		/// SQL servers installed on the local machine, can appear in .\InstanceName, (local)\InstanceName, MachineName\InstanceName, or just InstanceName. 
		/// </summary>
		/// <param name="serverNames">Sql server names that should be unified. The array references will be updated after the method returns.</param>
		/// <param name="replaceGenericByMachineName">True, if any name should be unified to the machine name, since this is the standard installation procedure.
		///												If this parameter is false, the generic term MSSQLSERVER will be used instead.</param>
		private static void UnifySQLServerNames(ref string[] serverNames, bool replaceGenericByMachineName = true)
		{
			for (int i = 0; i < serverNames.Length; i++)
			{
				// Each element is replaced in place with its unified form.
				serverNames[i] = UnifySQLServerName(serverNames[i], replaceGenericByMachineName);
			}
		}

		
		/// <summary>
		/// Query the System Registry for installed SQL server instances.
		/// In order to reduce duplicates names are unified to full path names. E.g. .\Sqlexpress, (local)\Sqlexpress, MachineName\SqlExpress, Sqlexpress
		/// to MachineName\SqlExpress. This is not sufficient to catch all kinds of duplicates, especially with respect to network names of machines.
		///	
		/// Querying this registry key may prevent surprises in case sql service stoppes working or network is not available. Query server list from sqldatasourceenumerator
		/// is not quite as confident as expected.
		/// 
		/// </summary>
		/// <param name="alsoUseNetworkSearch">True, if a net localization should be performed other wise only local registry references are returned. Please note localizationg can take some seconds</param>
		/// <returns>Returns an array of unified sql server instance strings.</returns>
		public static IList<string> GetSQLServerInstances(bool alsoUseNetworkSearch)
		{
			
			// The keys serve as a set, so unified duplicates collapse; values are unused. Key
			// comparison is case-sensitive.
			var serverList = new Dictionary<string, object>();

			// A missing key gives null, and ?. then leaves tmpList null, which the check below
			// skips. A value that is not a string array makes the cast throw.
			RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
			string[] tmpList = (string[]) localKey?.GetValue("InstalledInstances");

			// first part: Query local sql registration keys.
			if ( tmpList != null && tmpList.Length > 0 )
			{
				foreach (var inst in tmpList)
				{
					// Registry entries are bare instance names, e.g. "MSSQLSERVER" becomes the
					// machine name and "SQLEXPRESS" becomes "HOST\SQLEXPRESS".
					serverList[UnifySQLServerName(inst)] = null;
				}
			}
				
			// second part: Query network search (works quite slow compared with local registry query)
			if (alsoUseNetworkSearch)
			{
				// Network results are unified as well, so local instances found here match the
				// registry entries.
				tmpList = GetNetworkedSQLServerInstances();

				foreach (string inst in tmpList)
				{
					serverList[UnifySQLServerName(inst)] = null;
				}
			}
			
			return new List<string>(serverList.Keys);
		}

		/// <summary>
		/// Searches installed sql server instances in the network (see <see cref="System.Data.Sql.SqlDataSourceEnumerator"/>).
		/// The return DataSourceName are already concatenated correctly, either foreign or local.
		/// </summary>
		/// <returns>The names of the network sql server instances, if any. Returns an empty  array, of nothing could be found.</returns>
		public static string[] GetNetworkedSQLServerInstances()
		{
			System.Data.Sql.SqlDataSourceEnumerator instance = System.Data.Sql.SqlDataSourceEnumerator.Instance;
			// The network enumeration can take several seconds.
			System.Data.DataTable dataTable = instance.GetDataSources();
			string[] serverList = new string[dataTable.Rows.Count];

			// An empty InstanceName yields just the server, e.g. "HOST"; otherwise the result is
			// "HOST\INST".
			for (int i = 0; i < dataTable.Rows.Count; i++)
				serverList[i] = WTDataProvider.GetFieldValue<string>(dataTable.Rows[i], "ServerName") + (WTDataProvider.GetFieldValue<string>(dataTable.Rows[i], "InstanceName").Length > 0? @"\" + WTDataProvider.GetFieldValue<string>(dataTable.Rows[i], "InstanceName"):"");

			return serverList;
		}


		/// <summary>
		/// This function is similar GetSQLServerInstances, however is more explicit in finding all possible SQLExpress instances and
		/// 64/32 bit versions of them.
		/// </summary>
		/// <param name="alsoUseNetworkSearch">True, if a net localization should be performed other wise only local registry references are returned. Please note localizationg can take some seconds</param>
		/// <returns>Returns an array of unified sql server instance strings.</returns>
		public static IList<string> GetSQLServerInstancesExt(bool alsoUseNetworkSearch)
		{
			// Both the WOW64_64Key and WOW64_32Key views are read, so instances registered in
			// either view are listed.
			string[] instances64 = RegistryExt.ReadRegistryStringValueData(RegSAM.WOW64_64Key, RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances");
			string[] instances32 = RegistryExt.ReadRegistryStringValueData(RegSAM.WOW64_32Key, RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances");

			string[] instancesNetwork = alsoUseNetworkSearch ? GetNetworkedSQLServerInstances() : new string[0];
			
			// Names are unified before the union, so the same instance seen in several sources
			// compares equal.
			UnifySQLServerNames(ref instances64);
			UnifySQLServerNames(ref instances32);
			UnifySQLServerNames(ref instancesNetwork);
			
			// Union drops exact duplicates with case-sensitive string equality and keeps
			// first-seen order: 64-bit, then 32-bit, then network.
			var list = (new List<string>(instances64).Union(instances32.Union(instancesNetwork)).ToList());

			return list;
		}
	}
}
