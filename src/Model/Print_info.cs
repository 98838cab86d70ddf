/*
 * A print record holding only its key, so an insert writes default values.
 */
using SqlSugar;

namespace Model
{
    public class Print_info
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
    }
}
