// A stand-in for the SqlSugar ORM, which no package registry here serves. It holds only the members
// that this project calls and hands the work on to Microsoft.Data.Sqlite and Dapper: the table is the
// entity class's name, its columns are the class's public properties, and each command opens and
// closes its own connection. Predicates are applied to the loaded rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Data.Sqlite;

namespace SqlSugar
{
    public enum DbType
    {
        Sqlite
    }

    public class ConnectionConfig
    {
        public DbType DbType { get; set; }
        public string ConnectionString { get; set; } = "";
        public bool IsAutoCloseConnection { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool IsIdentity { get; set; }
    }

    public interface ISqlSugarClient
    {
        SugarQueryable<T> Queryable<T>() where T : class;
        SugarInsertable<T> Insertable<T>(T entity) where T : class;
        SugarInsertable<T> Insertable<T>(List<T> entities) where T : class;
        SugarCommand<T> Updateable<T>(T entity) where T : class;
        SugarCommand<T> Updateable<T>(List<T> entities) where T : class;
        SugarCommand<T> Deleteable<T>(T entity) where T : class;
        SugarCommand<T> Deleteable<T>(List<T> entities) where T : class;
        SugarCommand<T> Deleteable<T>(Expression<Func<T, bool>> predicate) where T : class;
    }

    public class SqlSugarScope : ISqlSugarClient
    {
        readonly ConnectionConfig config;

        public SqlSugarScope(ConnectionConfig config)
        {
            this.config = config;
        }

        /// <summary>
        /// A new closed connection; Dapper opens it for the command and closes it again.
        /// </summary>
        internal SqliteConnection Connect() => new SqliteConnection(config.ConnectionString);

        public SugarQueryable<T> Queryable<T>() where T : class => new(this);
        public SugarInsertable<T> Insertable<T>(T entity) where T : class => Insertable(new List<T> { entity });
        public SugarInsertable<T> Insertable<T>(List<T> entities) where T : class =>
            new(this, Table<T>.Values.Length == 0
                ? $"INSERT INTO [{Table<T>.Name}] DEFAULT VALUES"
                : $"INSERT INTO [{Table<T>.Name}] ({string.Join(", ", Table<T>.Values.Select(c => $"[{c}]"))}) VALUES ({string.Join(", ", Table<T>.Values.Select(c => "@" + c))})",
                entities);
        public SugarCommand<T> Updateable<T>(T entity) where T : class => Updateable(new List<T> { entity });
        // A table with no column but its identity key sets the key to itself, so the row still counts.
        public SugarCommand<T> Updateable<T>(List<T> entities) where T : class =>
            new(this, $"UPDATE [{Table<T>.Name}] SET {string.Join(", ", (Table<T>.Values.Length == 0 ? new[] { Table<T>.Key } : Table<T>.Values).Select(c => $"[{c}] = @{c}"))} WHERE [{Table<T>.Key}] = @{Table<T>.Key}", entities);
        public SugarCommand<T> Deleteable<T>(T entity) where T : class => Deleteable(new List<T> { entity });
        public SugarCommand<T> Deleteable<T>(List<T> entities) where T : class =>
            new(this, $"DELETE FROM [{Table<T>.Name}] WHERE [{Table<T>.Key}] = @{Table<T>.Key}", entities);
        public SugarCommand<T> Deleteable<T>(Expression<Func<T, bool>> predicate) where T : class =>
            Deleteable(Queryable<T>().Where(predicate).ToList());
    }

    /// <summary>
    /// The entity's table: the class's name, its primary key and the columns an insert writes (all
    /// but the identity columns).
    /// </summary>
    static class Table<T>
    {
        public static readonly string Name = typeof(T).Name;
        public static readonly string Key = typeof(T).GetProperties().First(p => p.GetCustomAttribute<SugarColumn>()?.IsPrimaryKey == true).Name;
        public static readonly string[] Values = typeof(T).GetProperties().Where(p => p.GetCustomAttribute<SugarColumn>()?.IsIdentity != true).Select(p => p.Name).ToArray();
    }

    public class SugarQueryable<T> where T : class
    {
        readonly SqlSugarScope db;
        readonly List<Func<T, bool>> filters = new();

        internal SugarQueryable(SqlSugarScope db)
        {
            this.db = db;
        }

        string Sql => $"SELECT * FROM [{Table<T>.Name}]";

        public SugarQueryable<T> Where(Expression<Func<T, bool>> predicate)
        {
            filters.Add(predicate.Compile());
            return this;
        }

        /// <summary>
        /// The first row that matches, or null when none does.
        /// </summary>
        public T? First(Expression<Func<T, bool>> predicate) => Where(predicate).ToList().FirstOrDefault();

        public List<T> ToList()
        {
            using var connection = db.Connect();
            return Filter(connection.Query<T>(Sql));
        }

        public async Task<List<T>> ToListAsync()
        {
            await using var connection = db.Connect();
            return Filter(await connection.QueryAsync<T>(Sql));
        }

        List<T> Filter(IEnumerable<T> rows) => rows.Where(row => filters.All(f => f(row))).ToList();
    }

    /// <summary>
    /// One statement run once for each entity, its parameters taken from the entity's properties.
    /// </summary>
    public class SugarCommand<T> where T : class
    {
        protected readonly SqlSugarScope db;
        protected readonly string sql;
        protected readonly List<T> entities;

        internal SugarCommand(SqlSugarScope db, string sql, List<T> entities)
        {
            this.db = db;
            this.sql = sql;
            this.entities = entities;
        }

        /// <summary>
        /// The number of rows the statements changed.
        /// </summary>
        public int ExecuteCommand()
        {
            using var connection = db.Connect();
            return connection.Execute(sql, entities);
        }
    }

    public class SugarInsertable<T> : SugarCommand<T> where T : class
    {
        internal SugarInsertable(SqlSugarScope db, string sql, List<T> entities) : base(db, sql, entities)
        {
        }

        /// <summary>
        /// Inserts the entity and returns the new row's key.
        /// </summary>
        public int ExecuteReturnIdentity()
        {
            using var connection = db.Connect();
            return connection.ExecuteScalar<int>(sql + "; SELECT last_insert_rowid()", entities[0]);
        }
    }
}
