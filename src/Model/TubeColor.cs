/*
 * A tube colour name and its code. Lookups go from either one to the other.
 */
using SqlSugar;

namespace Model
{
    public class TubeColor
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
        public string? TubeColorName { get; set; }
        public int TubeCode { get; set; }
    }
}
