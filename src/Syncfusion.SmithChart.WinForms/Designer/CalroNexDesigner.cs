namespace Syncfusion.WinForms.SmithChart
{
    using System.Windows.Forms.Design;

    /// <summary>
    /// The designer of the <see cref="CalroNex"/> control in the Windows Forms designer.
    /// </summary>
    public class CalroNexDesigner : ControlDesigner
    {
    }
}
