using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VELLABEX.Nabivalka.PU6.Tests
{
  /// <summary>
  /// A fresh pu6.sqlite3 from the shipped schema (pu6_install.sql) in the test folder, which the
  /// connection string of the test config points at.
  /// </summary>
  public static class TestDatabase
  {
    public static void Create()
    {
      Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
      SQLiteConnection.ClearAllPools();
      File.Delete("pu6.sqlite3");
      using (var connection = new SQLiteConnection("Data Source=pu6.sqlite3"))
      {
        connection.Open();
        using (var command = new SQLiteCommand(File.ReadAllText("pu6_install.sql"), connection))
          command.ExecuteNonQuery();
      }
    }
  }
}
