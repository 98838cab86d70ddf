using Model;

namespace JALRINIX.Core.GlobalData
{
    public static class StatisticalData
    {
        /// <summary>
        /// The current run; the calling program sets it when a run starts, and it is null until then.
        /// </summary>
        public static Statistical? Statistical { get; set; }
    }
}
