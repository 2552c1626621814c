using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

namespace SQLSrvLib
{
    public class MySP1
    {
        [SqlProcedure]				// attribut to pick it up SqlProcedure
        public static void MySP()    // declare as a C# static void method
        {
            // One record is reused for every row; each send copies the current values, so all
            // three fields are set again before every send.
            SqlDataRecord record =                                                // create output variable from a record
                    new SqlDataRecord(new SqlMetaData("nummer", SqlDbType.Int),   // with three SqlMetaData
                                      new SqlMetaData("navn", SqlDbType.VarChar, 10),
                                      new SqlMetaData("dato", SqlDbType.VarChar, 6));
            // Opens the result set with the record's columns; SendResultsEnd must follow, or the
            // session never gets the set closed.
            SqlContext.Pipe.SendResultsStart(record);                        // if we want to use SqlPipe in the procedure
    
    	using (SqlConnection conn = new SqlConnection("context connection=true"))   // declare and initialize a connection object
    	{
    	conn.Open();                                                         // open connection
    	using (SqlCommand    cmd  = new SqlCommand("SELECT nummer, navn, dato FROM split", conn))
    	using (SqlDataReader rdr  = cmd.ExecuteReader())                         // Create a SqlDataReader
    	{
        while(rdr.Read())
    	    {
            // Casts throw on NULL columns, since the reader returns DBNull for them.
            int    nummer = (int)rdr["nummer"];
            string navn   = (string)rdr["navn"];
            string streng = (string)rdr["dato"];

            // Empty entries from doubled, leading or trailing spaces send no row.
            foreach (string dato in streng.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
              {
                record.SetInt32 (0, nummer);
                record.SetString(1, navn);
                record.SetString(2, dato);
                SqlContext.Pipe.SendResultsRow(record);                           // send record to pipe 
                }
            }
    	}
    	}
      SqlContext.Pipe.SendResultsEnd();
    }
    }
}
