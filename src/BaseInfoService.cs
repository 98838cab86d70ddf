/*
 * Reads patient base-information rows for one patient ID, deletes them in bulk and inserts
 * batches, using the SqlSugar client taken from DBContext.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINIX.Core.Dependency;
using JALRINIX.SQL.Context;
using Model;
using SqlSugar;

namespace JALRINIX.SQL
{
    [ExposeServices()]
    public class BaseInfoService
    {
        ISqlSugarClient Db;
        public BaseInfoService(DBContext dBContext)
        {
            Db = dBContext.Db;
        }

        public List<BaseInfo> GetBaseInfos(string PatientID)
        {
            return Db.Queryable<BaseInfo>().Where(x => x.PatientID == PatientID).ToList();
        }
        public void DelectAllBaseInfo()
        {
            // The condition Id != -1 matches every row whose Id is not -1.
            Db.Deleteable<BaseInfo>(x => x.Id != -1).ExecuteCommand();
        }
        public void AddBaseInfos(IEnumerable<BaseInfo> baseInfos)
        {
            Db.Insertable(baseInfos.ToList()).ExecuteCommand();
        }
    }
}
