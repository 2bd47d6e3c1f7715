/*
 * One point record from the PDA_Point table, with a single PipeType string, plane coordinates, a
 * nullable ground elevation, and feature and appendage text. DaoPDAPointBase.AddData takes a list
 * of these.
 */
namespace Com.Entity.PDA
{
    /// <summary>
    /// PDA管点实体类（PDA_Point表）
    /// </summary>
    public class EntPDAPoint
    {
        public string ExpNum { get; set; } = "";
        public string PipeType { get; set; } = "";
        public double X { get; set; }
        public double Y { get; set; }
        public double? Surf_H { get; set; }
        public string Feature { get; set; } = "";
        public string Subsid { get; set; } = "";
        public string Remark { get; set; } = "";
    }
}
