using System.Drawing;
using System.Windows.Forms;

namespace ShelvesManager
{
    /// <summary>
    /// The small "working" window shown while an export runs.
    /// </summary>
    public class Running : Form
    {
        public Running()
        {
            Text = "Running";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(240, 60);
            Controls.Add(new Label { Text = "正在处理，请稍候…", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
