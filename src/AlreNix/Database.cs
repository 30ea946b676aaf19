/*
 * Opens MySQL connections from static settings and runs queries over them. Connect tracks
 * reachability in Globals.DBAccessible and announces changes through Brivimex.iSend. Query opens
 * its own connection per call and hands back a reader tied to it.
 */
using System.Timers;

using InSimDotNet;
using InSimDotNet.Packets;

using MySql.Data;
using MySql.Data.MySqlClient;

using System.Data.Sql;
using AlreNix;

namespace AlreNix
{
	class Database
	{
		/// <summary>
		/// These values are read on each Connect, so a change applies to the next connection
		/// opened.
		/// </summary>
		public static string Server = "127.0.0.1";
		public static string Username = "root";
		public static string Password = "";
		public static string DatabaseName = "alrenix";

		public static MySql.Data.MySqlClient.MySqlConnection Connect()
		{
			string strConnection = "server=" + Server + ";userid=" + Username + ";password=" + Password + ";database=" + DatabaseName;

			MySql.Data.MySqlClient.MySqlConnection databaseConnection = new MySql.Data.MySqlClient.MySqlConnection(strConnection);

			databaseConnection.Open();

			// A notice is sent only when the state flips, so repeated successful connects stay
			// silent.
			if (Globals.DBAccessible == false && databaseConnection.State == System.Data.ConnectionState.Open)
			{
				Globals.DBAccessible = true;
				Brivimex.iSend("^2Note: ^7Database access re-gained.", false);
			}
			else if (Globals.DBAccessible == true && databaseConnection.State != System.Data.ConnectionState.Open)
			{
				Globals.DBAccessible = false;
				Brivimex.iSend("^1Warning: ^7Database connect attempt failed.", false);
			}

			return databaseConnection;
		}

		public static MySql.Data.MySqlClient.MySqlDataReader Query(string Text)
		{
			MySql.Data.MySqlClient.MySqlConnection databaseConnection = Connect();
            MySql.Data.MySqlClient.MySqlCommand Query = new MySql.Data.MySqlClient.MySqlCommand(Text, databaseConnection);
            Query.Prepare();

            // CloseConnection ties the connection to the reader, so the caller must close or
            // dispose the returned reader or the connection stays open.
            MySql.Data.MySqlClient.MySqlDataReader DataReader = Query.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

			return DataReader;
		}
	}
}
