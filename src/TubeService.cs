/*
 * Maps tube color names to tube codes and back, and checks whether a color's code appears in the
 * passageway code table; it also lists and bulk-updates both tables.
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
    public class TubeService
    {
        ISqlSugarClient Db;
        public TubeService(DBContext dBContext)
        {
            Db = dBContext.Db;
        }

        public int? GetTubeCode(string ColorName)
        {
            // Returns null when no TubeColor row has this name.
            return Db.Queryable<TubeColor>().First(x => x.TubeColorName == ColorName)?.TubeCode;
        }

        public bool IsPassgewayColor(string ColorName)
        {
            // Two lookups: name to TubeCode, then that code against
            // PassagewayTubeColorCode.TubeColorCode; an unknown name returns false without the
            // second query.
            int? colorId = Db.Queryable<TubeColor>().First(x => x.TubeColorName == ColorName)?.TubeCode;
            if (colorId == null)
            {
                return false;
            }
            return Db.Queryable<PassagewayTubeColorCode>().First(x => x.TubeColorCode == colorId) != null;
        }
        public string GetTubeColor( int TubeCode)
        {
            var info= Db.Queryable<TubeColor>().First(x => x.TubeCode == TubeCode);

            if (info!=null)
            {
                // Gives "" rather than null when the code is unknown or its name is null.
                return info.TubeColorName??"";
            }
            return "";
        }
        public List<PassagewayTubeColorCode> GetAllPassagewayTubeColorCode()
        {
            return Db.Queryable<PassagewayTubeColorCode>().ToList();
        }
        public List<TubeColor> GetAllTubeColor()
        {
            return Db.Queryable<TubeColor>().ToList();
        }
        public void SaveAllTubeColor(IEnumerable<TubeColor> tubeColor)
        {
            // Updates existing rows by their keys; entities with no matching row are not inserted.
            Db.Updateable(tubeColor.ToList()).ExecuteCommand();
        }
        public void SaveAllPassagewayTubeColorCode(IEnumerable<PassagewayTubeColorCode> passagewayTubeColorCodes)
        {
            Db.Updateable(passagewayTubeColorCodes.ToList()).ExecuteCommand();
        }
    }
}
