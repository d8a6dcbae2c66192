/*
 * Declares a Windows Forms window base class whose Dispose override does nothing.
 */
namespace AlmeNo;

public class Form : System.Windows.Forms.Form
{
    protected override void Dispose(bool disposing)
    {
    }
}
