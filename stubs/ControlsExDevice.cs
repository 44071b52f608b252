// Replacement for the ControlsExDevice add-on library of the BASIC compiler: InputBox asks for a
// line of text in a modal dialog.
using System.Drawing;
using System.Windows.Forms;

namespace ControlsExDevice
{
    public class InputBox
    {
        // Returns the text on OK, "" on Cancel. x and y of -1 centre the dialog on the screen.
        public string Show(string prompt, string title, string defaultText, int x, int y)
        {
            using (var form = new Form())
            {
                var label = new Label { Text = prompt, Location = new Point(10, 10), Size = new Size(260, 45) };
                var text = new TextBox { Text = defaultText, Location = new Point(10, 60), Width = 260 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 92), Width = 75 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(195, 92), Width = 75 };
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(280, 125);
                form.Controls.AddRange(new Control[] { label, text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (x == -1 && y == -1) form.StartPosition = FormStartPosition.CenterScreen;
                else { form.StartPosition = FormStartPosition.Manual; form.Location = new Point(x, y); }
                return form.ShowDialog() == DialogResult.OK ? text.Text : "";
            }
        }
    }
}
