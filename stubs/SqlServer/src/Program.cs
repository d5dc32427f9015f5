// Stand-in for SQL Server (a host program with no build here): the program's start.
//   mono SqlServer.exe --data DIR [--port 1433]                      serves TDS on 127.0.0.1 and [::1]
//   mono SqlServer.exe --data DIR --load <Database> <script.sql>     runs a script into a database and exits
using System;
using System.IO;

namespace SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string data = null, database = null, script = null;
            int port = 1433;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--load" && i + 2 < args.Length) { database = args[++i]; script = args[++i]; }
            }
            if (data == null)
            {
                Console.Error.WriteLine("usage: SqlServer.exe --data DIR [--port 1433] | --data DIR --load <Database> <script.sql>");
                return 2;
            }
            Directory.CreateDirectory(data);
            Engine.DataFolder = data;
            if (database == null)
            {
                TdsServer.Run(port);
                return 0;
            }
            try
            {
                Engine.RunScript(database, script);
                return 0;
            }
            catch (Exception e)
            {
                var error = e as SqlError;
                Console.Error.WriteLine(error != null ? "Msg " + error.Number + ": " + e.Message : e.ToString());
                return 1;
            }
        }
    }
}
