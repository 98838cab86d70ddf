/*
 * A tube code that marks the tube colour with the same code as a passageway colour.
 */
using SqlSugar;

namespace Model
{
    public class PassagewayTubeColorCode
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
        public int TubeColorCode { get; set; }
    }
}
