namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Specifies how the smith chart is drawn.
    /// </summary>
    public enum RenderingMode
    {
        /// <summary>
        /// Impedance chart: the open circuit on the right.
        /// </summary>
        Impedance,

        /// <summary>
        /// Admittance chart: the impedance chart turned half round.
        /// </summary>
        Admittance
    }
}
