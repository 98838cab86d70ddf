/*
 * Holds the SqlSugar client that every service here takes in its constructor, configured for a
 * SQLite file at the relative path DB/HD_Base.db.
 */
using SqlSugar;
using JALRINIX.Core.Dependency;

namespace JALRINIX.SQL.Context
{
    [ExposeServices(ServiceLifetime.Scoped)]
    public class DBContext
    {
        public SqlSugarScope Db = new SqlSugarScope(new ConnectionConfig()
        {
            DbType = DbType.Sqlite,
            ConnectionString = $@"DataSource=DB/HD_Base.db;",
            IsAutoCloseConnection = true//自动释放数据务，
                                        //如果存在事务，在事务结束后释放
                                        //建议使用,减少服务器连接数
        });
    }
}
