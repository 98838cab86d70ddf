/*
 * Lists, batch-inserts and batch-deletes print-info rows through the SqlSugar client taken from
 * DBContext.
 */
using JALRINIX.Core.Dependency;
using JALRINIX.SQL.Context;
using Model;
using SqlSugar;
using System.Collections.Generic;
using System.Linq;

namespace JALRINIX.SQL
{
    [ExposeServices()]
    public class Print_infoService
    {
        ISqlSugarClient Db;
        public Print_infoService(DBContext dBContext)
        {
            Db = dBContext.Db;
        }

        public List<Print_info> GetALLPrint_Infos()
        {
            return Db.Queryable<Print_info>().ToList();
        }
        public void AddPrint_Infos(IEnumerable<Print_info> print_Infos)
        {
            // The whole sequence is enumerated once by ToList and inserted in one Insertable call.
            Db.Insertable(print_Infos.ToList()).ExecuteCommand();
        }
        public void DeletePrint_Infos(IEnumerable<Print_info> print_Infos)
        {
            // Deleteable with entity objects removes the rows whose primary keys match the given
            // entities.
            Db.Deleteable(print_Infos.ToList()).ExecuteCommand();
        }
    }
}
