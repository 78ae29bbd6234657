// Stand-in for SunnyUI (Sunny.UI), which no registry serves: only what this program calls.
// Each UI… control is the matching Windows Forms control.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }

    // A dialog with OK and Cancel at its bottom; IsOK tells whether OK closed it.
    public class UIEditForm : Form
    {
        public bool IsOK { get; private set; }

        public UIEditForm()
        {
            var ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(6) };
            bottom.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(bottom);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            IsOK = DialogResult == DialogResult.OK;
            base.OnFormClosing(e);
        }
    }

    public static class UIFormExtensions
    {
        public static void ShowSuccessDialog(this Form form, string message, bool showMask)
        {
            MessageBox.Show(form, message);
        }
    }
}
