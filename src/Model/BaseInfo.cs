/*
 * One row per patient ID. Id is assigned by the database.
 */
using SqlSugar;

namespace Model
{
    public class BaseInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
        public string? PatientID { get; set; }
    }
}
