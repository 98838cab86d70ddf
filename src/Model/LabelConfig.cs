/*
 * One stored HDConfig setting: Key is the property name and Value its text, null until saved.
 */
using SqlSugar;

namespace Model
{
    public class LabelConfig
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
        public string Key { get; set; } = "";
        public string? Value { get; set; }
    }
}
