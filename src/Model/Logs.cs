/*
 * A log row holding only its key, so an insert writes default values.
 */
using SqlSugar;

namespace Model
{
    public class Logs
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
    }
}
