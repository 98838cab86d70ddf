/*
 * Manages color configuration rows that pair a dynamic color with a fixed color: listing, lookup,
 * update, insert and batch delete, all through the DBContext's SqlSugar client.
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
    public class ColorConfigurationService
    {
        ISqlSugarClient Db;
        public ColorConfigurationService(DBContext dBContext)
        {
            Db = dBContext.Db;
        }

        public List<ColorConfiguration> GetAllColorConfigurations()
        {
            return Db.Queryable<ColorConfiguration>().ToList();
        }
        public string? GetFixedColor(string DynamicColor)
        {
            // Returns the FixedColor of the first row whose DynamicColor equals the argument, or
            // null when no row matches or that row's FixedColor is null.
            return Db.Queryable<ColorConfiguration>().First(x => x.DynamicColor == DynamicColor)?.FixedColor;
        }
        public void EditColorConfiguration(ColorConfiguration colorConfiguration)
        {
            Db.Updateable(colorConfiguration).ExecuteCommand();
        }
        public void AddColorConfiguration(ColorConfiguration colorConfiguration)
        {
            Db.Insertable(colorConfiguration).ExecuteCommand();
        }
        public void DelectColorConfiguration(IEnumerable<ColorConfiguration> colorConfiguration)
        {
            Db.Deleteable(colorConfiguration.ToList()).ExecuteCommand();
        }
    }
}
