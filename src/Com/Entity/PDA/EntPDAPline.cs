/*
 * One line record from the PDA_Pline table. It carries a single PipeType string instead of the
 * major/minor pair in EntPipePline, and its depths are nullable so an end can be left unmeasured.
 */
namespace Com.Entity.PDA
{
    /// <summary>
    /// PDA管线实体类（PDA_Pline表）
    /// </summary>
    public class EntPDAPline
    {
        public string BenExpNum { get; set; } = "";
        public string EndExpNum { get; set; } = "";
        public string PipeType { get; set; } = "";
        public string D_S { get; set; } = "";
        public string Material { get; set; } = "";
        public double? BenDepth { get; set; }
        public double? EndDepth { get; set; }
        public string Remark { get; set; } = "";
    }
}
