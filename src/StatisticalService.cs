/*
 * Persists the shared StatisticalData.Statistical record: SaveStatistical inserts it, and
 * AddAbnormal appends text and updates its row, so the insert needs to come first.
 */
using JALRINIX.Core.Dependency;
using JALRINIX.Core.GlobalData;
using JALRINIX.SQL.Context;
using Model;
using SqlSugar;
using System.Collections.Generic;
using System.Linq;

namespace JALRINIX.SQL
{
    [ExposeServices()]
    public class StatisticalService
    {
        ISqlSugarClient Db;
        public StatisticalService(DBContext dBContext)
        {
            Db = dBContext.Db;
        }

        public List<Statistical> GetAllStatistical()
        {
            return Db.Queryable<Statistical>().ToList();
        }
        public void SaveStatistical()
        {
            if (StatisticalData.Statistical != null)
            {
                // Writes the new identity back so later updates of this object carry the inserted
                // row's Id.
                StatisticalData.Statistical.Id = Db.Insertable(StatisticalData.Statistical).ExecuteReturnIdentity();
            }
        }
        public void AddAbnormal(string abnormal)
        {
            if (StatisticalData.Statistical != null)
            {
                // Appends with a leading semicolon, e.g. "jam" on "a" gives "a;jam", and on null
                // gives ";jam".
                StatisticalData.Statistical.Abnormal += $";{abnormal}";
                Db.Updateable(StatisticalData.Statistical).ExecuteCommand();
            }
        }
    }
}
