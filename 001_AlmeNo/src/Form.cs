/*
 * Declares a Windows Forms window base class whose Dispose override hands on to the base Form.
 */
namespace AlmeNo;

public class Form : System.Windows.Forms.Form
{
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }
}
