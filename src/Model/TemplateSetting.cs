/*
 * A template row holding only its key, so an update leaves it unchanged.
 */
using SqlSugar;

namespace Model
{
    public class TemplateSetting
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
    }
}
