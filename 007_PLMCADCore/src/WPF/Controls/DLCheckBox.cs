using System.Windows.Controls;

namespace PLM_CAD.Core.WPF.Controls
{
    /// <summary>
    /// Check box of the popup tables' rows; the tables' Checked/Unchecked handlers read the row
    /// from its DataContext.
    /// </summary>
    public class DLCheckBox : CheckBox
    {
    }
}
