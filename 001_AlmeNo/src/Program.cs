/*
 * Starts the program: runs the project's own window on a single-threaded apartment.
 */
using System.Windows.Forms;

namespace AlmeNo;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.Run(new Form());
    }
}
