/*
 * One run; Abnormal gathers the run's abnormal entries, each added behind a ";".
 */
using SqlSugar;

namespace Model
{
    public class Statistical
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
        public string? Abnormal { get; set; }
    }
}
