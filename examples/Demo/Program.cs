using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinControl;

namespace Demo
{
    /// <summary>
    /// A Skin_Metro window with a SkinButton; the button asks a question in a MessageBoxForm and the
    /// window shows the answer.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Skin_Metro window = new Skin_Metro();
            window.Text = "CCWin demo";
            SkinButton button = new SkinButton();
            button.Text = "Ask";
            button.Location = new Point(20, 50);
            button.Size = new Size(90, 30);
            Label answer = new Label();
            answer.Location = new Point(20, 100);
            answer.AutoSize = true;
            answer.BackColor = Color.Transparent;
            button.Click += (sender, e) =>
            {
                MessageBoxArgs args = new MessageBoxArgs(window, "Save the changes?", "CCWin demo", MessageBoxButtons.YesNoCancel, null, MessageBoxDefaultButton.Button1);
                DialogResult result = new MessageBoxForm().ShowMessageBoxDialog(args);
                answer.Text = result.ToString();
            };
            window.Controls.Add(button);
            window.Controls.Add(answer);
            Application.Run(window);
        }
    }
}
