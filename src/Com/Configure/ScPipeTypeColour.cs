namespace Com.Configure
{
    /// <summary>
    /// 管线类型配置（ScPipeTypeColour表）
    /// </summary>
    public class ScPipeTypeColour
    {
        public int Id { get; set; }
        /// <summary>
        /// 管线大类名称
        /// </summary>
        public string PipeMaxTypeName { get; set; } = "";
        /// <summary>
        /// 管线小类名称
        /// </summary>
        public string PipeMinTypeName { get; set; } = "";
        /// <summary>
        /// 点号前缀字母
        /// </summary>
        public string Code { get; set; } = "";
    }
}
