/*
 * Reads all log rows, synchronously or as a task, and deletes a given set of log entities through
 * the DBContext's SqlSugar client.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALRINIX.Core.Dependency;
using JALRINIX.SQL.Context;
using Model;
using SqlSugar;

namespace JALRINIX.SQL
{
    [ExposeServices()]
    public class LogsService
    {
        ISqlSugarClient Db;
        public LogsService(DBContext dBContext)
        {
            Db = dBContext.Db;
        }

        public List<Logs> GetALLLogs()
        {
            return Db.Queryable<Logs>().ToList();
        }
        public Task<List<Logs>> GetALLLogsAsync()
        {
            // The returned task completes with the full table; the query is not filtered or paged.
            return Db.Queryable<Logs>().ToListAsync();
        }

        public void DeleteLogs(IEnumerable<Logs> logs)
        {
            Db.Deleteable(logs.ToList()).ExecuteCommand();
        }
    }
}
