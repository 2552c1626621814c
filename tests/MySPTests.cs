using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

public class MySPTests
{
    private static string Run(object dato)
    {
        string file = Path.GetTempFileName();
        SqliteConnection conn = new SqliteConnection("Data Source=" + file);
        conn.Open();
        // The columns have no declared types, so nummer stays an integer, which the stub's reader
        // returns as int.
        SqliteCommand cmd = new SqliteCommand("CREATE TABLE split (nummer, navn, dato); INSERT INTO split VALUES ($nummer, $navn, $dato)", conn);
        cmd.Parameters.AddWithValue("$nummer", 1);
        cmd.Parameters.AddWithValue("$navn", "Anna");
        cmd.Parameters.AddWithValue("$dato", dato);
        cmd.ExecuteNonQuery();
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        SqlServer.Main(new string[] { file });
        return output.ToString();
    }

    [Fact]
    public void SendsOneRowForEachDate()
    {
        // A dato of "010190 020291" gives a header line, one row for each of the two
        // space-separated dates, then "(end)".
        Assert.Equal("nummer\tnavn\tdato\n1\tAnna\t010190\n1\tAnna\t020291\n(end)\n", Run("010190 020291"));
    }

    [Fact]
    public void NullDatoThrows()
    {
        Assert.Throws<InvalidCastException>(() => Run(DBNull.Value));
    }
}
