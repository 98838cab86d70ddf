/*
 * Lists, adds, updates and deletes single TemplateSetting rows through the DBContext's SqlSugar
 * client, one statement per call.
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
    public class TemplateSettingService
    {
        ISqlSugarClient Db;
        public TemplateSettingService(DBContext dBContext)
        {
            Db = dBContext.Db;
        }

        public List<TemplateSetting> GetAllTemplateSetting()
        {
            return Db.Queryable<TemplateSetting>().ToList();
        }

        public void AddTemplateSetting(TemplateSetting templateSetting)
        {
            Db.Insertable(templateSetting).ExecuteCommand();

        }

        public void UpdateTemplateSetting(TemplateSetting templateSetting)
        {
            // Updateable with an entity writes its columns to the row matched by its primary key;
            // an object whose key matches no row changes nothing.
            Db.Updateable(templateSetting).ExecuteCommand();
        }

        public void DeleteTemplateSetting(TemplateSetting dataGridSelectedItem)
        {
            Db.Deleteable(dataGridSelectedItem).ExecuteCommand();
        }
    }
}
