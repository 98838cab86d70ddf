/*
 * Maps a dynamic colour name to its fixed colour. Id is assigned by the database.
 */
using SqlSugar;

namespace Model
{
    public class ColorConfiguration
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
        public string? DynamicColor { get; set; }
        public string? FixedColor { get; set; }
    }
}
