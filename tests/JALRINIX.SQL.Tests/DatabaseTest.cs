using JALRINIX.SQL.Context;
using Microsoft.Data.Sqlite;
using Xunit;

// DBContext opens DB/HD_Base.db under the working directory, which the tests change.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JALRINIX.SQL.Tests
{
    /// <summary>
    /// Each test runs in the folder run/ beside the tests, on a fresh copy of the shipped database.
    /// </summary>
    public abstract class DatabaseTest
    {
        protected readonly DBContext ctx;

        protected DatabaseTest()
        {
            string run = Path.Combine(AppContext.BaseDirectory, "run");
            SqliteConnection.ClearAllPools();
            Directory.CreateDirectory(Path.Combine(run, "DB"));
            File.Copy(Path.Combine(AppContext.BaseDirectory, "DB", "HD_Base.db"), Path.Combine(run, "DB", "HD_Base.db"), true);
            Directory.SetCurrentDirectory(run);
            ctx = new DBContext();
        }
    }
}
