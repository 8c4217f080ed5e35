namespace Syncfusion.WinForms.Themes
{
    using System.CodeDom.Compiler;

    using Syncfusion.Windows.Forms;

    /// <summary>
    /// The Office2016Theme class, which represents the Office 2016 theme.
    /// </summary>
    public class Office2016Theme
    {
    }
}
