using System.Windows.Forms;

namespace Obsalin
{
    // The base of the program's windows.
    public class FrmWithCallBack : Form
    {
    }
}
