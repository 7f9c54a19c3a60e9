using System;
using System.Data.SQLite;
using System.IO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// A fresh pu6.sqlite3 from the shipped schema (pu6_install.sql) and the tests' sample payer
  /// (sample_payer.sql) in the test folder, which the connection string of the test config points at.
  /// </summary>
  public static class TestDatabase
  {
    public static void Create()
    {
      Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
      // The DAL keeps one open connection; it must not outlive the file the previous test used.
      BaseDB.CloseConnection();
      SQLiteConnection.ClearAllPools();
      File.Delete("pu6.sqlite3");
      Execute("pu6.sqlite3", File.ReadAllText("pu6_install.sql"));
      Execute("pu6.sqlite3", File.ReadAllText("sample_payer.sql"));
    }

    public static void Execute(string file, string sql)
    {
      using (var connection = new SQLiteConnection("Data Source=" + file))
      {
        connection.Open();
        using (var command = new SQLiteCommand(sql, connection))
          command.ExecuteNonQuery();
      }
    }
  }
}
