// Stand-in for SQL Server: a SQLite file is the database, the console the pipe.
using System;
using System.Linq;
using Microsoft.Data.Sqlite;

public static class SqlServer
{
    public static string Database;

    // EXEC MySP on the given file.
    public static void Main(string[] args)
    {
        Database = args[0];
        SQLSrvLib.MySP1.MySP();
    }
}

namespace Microsoft.SqlServer.Server
{
    public class SqlProcedureAttribute : Attribute
    {
    }

    public static class SqlContext
    {
        public static SqlPipe Pipe = new SqlPipe();
    }

    public class SqlPipe
    {
        public void SendResultsStart(SqlDataRecord record)
        {
            Console.WriteLine(string.Join("\t", Enumerable.Range(0, record.FieldCount).Select(record.GetName)));
        }

        public void SendResultsRow(SqlDataRecord record)
        {
            Console.WriteLine(string.Join("\t", Enumerable.Range(0, record.FieldCount).Select(record.GetValue)));
        }

        public void SendResultsEnd()
        {
            Console.WriteLine("(end)");
        }
    }
}

namespace System.Data.SqlClient
{
    // The context connection opens the stand-in's file.
    public class SqlConnection : SqliteConnection
    {
        /// <summary>
        /// The connection string argument is ignored here, unlike the real SqlConnection, which
        /// parses it; this stub always opens the file named by SqlServer.Database.
        /// </summary>
        public SqlConnection(string context) : base("Data Source=" + SqlServer.Database)
        {
        }
    }

    public class SqlCommand(string text, SqlConnection connection) : SqliteCommand(text, connection)
    {
        public new SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(base.ExecuteReader());
        }
    }

    public class SqlDataReader(SqliteDataReader reader) : IDisposable
    {
        public bool Read()
        {
            return reader.Read();
        }

        // An int column gives an int, as in SQL Server.
        public object this[string name]
        {
            get
            {
                object value = reader[name];
                return value is long number ? (int)number : value;
            }
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
