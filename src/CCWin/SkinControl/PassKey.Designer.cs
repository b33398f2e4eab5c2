using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    partial class PassKey
    {
        /// <summary>
        /// Builds the keyboard: four rows of 28-pixel keys 30 apart and the close key. Every
        /// caption and Tag comes from the store: letter keys carry text 5880 as their Tag,
        /// two-faced keys text 5874 followed by their symbol face and their normal face (the one
        /// they show first), and the other keys their own caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            string two = Store(5874);
            string letter = Store(5880);
            this.SuspendLayout();
            // Row 1: the two-faced digit row and backspace.
            this.skinButton1 = this.NewKey(6, 28, 28, Store(5892), two + Store(5886) + Store(5892), this.KeyPress_Click);
            this.skinButton2 = this.NewKey(36, 28, 28, Store(5904), two + Store(5898) + Store(5904), this.KeyPress_Click);
            this.skinButton3 = this.NewKey(66, 28, 28, Store(5916), two + Store(5910) + Store(5916), this.KeyPress_Click);
            this.skinButton4 = this.NewKey(96, 28, 28, Store(5928), two + Store(5922) + Store(5928), this.KeyPress_Click);
            this.skinButton5 = this.NewKey(126, 28, 28, Store(5940), two + Store(5934) + Store(5940), this.KeyPress_Click);
            this.skinButton6 = this.NewKey(156, 28, 28, Store(5952), two + Store(5946) + Store(5952), this.KeyPress_Click);
            this.skinButton7 = this.NewKey(186, 28, 28, Store(5964), two + Store(5958) + Store(5964), this.KeyPress_Click);
            this.skinButton8 = this.NewKey(216, 28, 28, Store(5976), two + Store(5970) + Store(5976), this.KeyPress_Click);
            this.skinButton9 = this.NewKey(246, 28, 28, Store(5988), two + Store(5982) + Store(5988), this.KeyPress_Click);
            this.skinButton10 = this.NewKey(276, 28, 28, Store(6000), two + Store(5994) + Store(6000), this.KeyPress_Click);
            this.skinButton11 = this.NewKey(306, 28, 28, Store(6012), two + Store(6006) + Store(6012), this.KeyPress_Click);
            this.skinButton12 = this.NewKey(336, 28, 28, Store(6024), two + Store(6018) + Store(6024), this.KeyPress_Click);
            this.skinButton13 = this.NewKey(366, 28, 28, Store(6036), two + Store(6030) + Store(6036), this.KeyPress_Click);
            this.skinButton14 = this.NewKey(396, 28, 58, Store(6042), Store(6042), this.Zero_Btn_Click);
            // Row 2: the letters q to p and two two-faced keys.
            this.skinButton15 = this.NewKey(21, 58, 28, Store(6048), letter, this.KeyPress_Click);
            this.skinButton16 = this.NewKey(51, 58, 28, Store(6054), letter, this.KeyPress_Click);
            this.skinButton17 = this.NewKey(81, 58, 28, Store(6060), letter, this.KeyPress_Click);
            this.skinButton18 = this.NewKey(111, 58, 28, Store(6066), letter, this.KeyPress_Click);
            this.skinButton19 = this.NewKey(141, 58, 28, Store(6072), letter, this.KeyPress_Click);
            this.skinButton20 = this.NewKey(171, 58, 28, Store(6078), letter, this.KeyPress_Click);
            this.skinButton21 = this.NewKey(201, 58, 28, Store(6084), letter, this.KeyPress_Click);
            this.skinButton22 = this.NewKey(231, 58, 28, Store(6090), letter, this.KeyPress_Click);
            this.skinButton23 = this.NewKey(261, 58, 28, Store(6096), letter, this.KeyPress_Click);
            this.skinButton24 = this.NewKey(291, 58, 28, Store(6102), letter, this.KeyPress_Click);
            this.skinButton25 = this.NewKey(321, 58, 28, Store(6114), two + Store(6108) + Store(6114), this.KeyPress_Click);
            this.skinButton26 = this.NewKey(351, 58, 28, Store(6126), two + Store(6120) + Store(6126), this.KeyPress_Click);
            // Row 3: the case key, the letters a to l and two two-faced keys.
            this.cc_btn = this.NewKey(6, 88, 43, Store(6132), Store(6132), this.Cc_btn_Click);
            this.skinButton27 = this.NewKey(51, 88, 28, Store(6138), letter, this.KeyPress_Click);
            this.skinButton28 = this.NewKey(81, 88, 28, Store(6144), letter, this.KeyPress_Click);
            this.skinButton29 = this.NewKey(111, 88, 28, Store(6150), letter, this.KeyPress_Click);
            this.skinButton30 = this.NewKey(141, 88, 28, Store(6156), letter, this.KeyPress_Click);
            this.skinButton31 = this.NewKey(171, 88, 28, Store(6162), letter, this.KeyPress_Click);
            this.skinButton32 = this.NewKey(201, 88, 28, Store(6168), letter, this.KeyPress_Click);
            this.skinButton33 = this.NewKey(231, 88, 28, Store(6174), letter, this.KeyPress_Click);
            this.skinButton34 = this.NewKey(261, 88, 28, Store(6180), letter, this.KeyPress_Click);
            this.skinButton35 = this.NewKey(291, 88, 28, Store(6186), letter, this.KeyPress_Click);
            this.skinButton36 = this.NewKey(321, 88, 28, Store(6198), two + Store(6192) + Store(6198), this.KeyPress_Click);
            this.skinButton37 = this.NewKey(351, 88, 28, Store(6210), two + Store(6204) + Store(6210), this.KeyPress_Click);
            // Row 4: the symbol key, the letters z to m, three two-faced keys and cancel.
            this.dot_radio = this.NewKey(6, 118, 58, Store(6216), Store(6216), this.DotRadio_Click);
            this.skinButton38 = this.NewKey(66, 118, 28, Store(6222), letter, this.KeyPress_Click);
            this.skinButton39 = this.NewKey(96, 118, 28, Store(6228), letter, this.KeyPress_Click);
            this.skinButton40 = this.NewKey(126, 118, 28, Store(6234), letter, this.KeyPress_Click);
            this.skinButton41 = this.NewKey(156, 118, 28, Store(6240), letter, this.KeyPress_Click);
            this.skinButton42 = this.NewKey(186, 118, 28, Store(6246), letter, this.KeyPress_Click);
            this.skinButton43 = this.NewKey(216, 118, 28, Store(6252), letter, this.KeyPress_Click);
            this.skinButton44 = this.NewKey(246, 118, 28, Store(6258), letter, this.KeyPress_Click);
            this.skinButton45 = this.NewKey(276, 118, 28, Store(6270), two + Store(6264) + Store(6270), this.KeyPress_Click);
            this.skinButton46 = this.NewKey(306, 118, 28, Store(6282), two + Store(6276) + Store(6282), this.KeyPress_Click);
            this.skinButton47 = this.NewKey(336, 118, 28, Store(6294), two + Store(6288) + Store(6294), this.KeyPress_Click);
            this.skinButton48 = this.NewKey(374, 118, 80, Store(6300), Store(6300), this.CancelButton_Click);
            // The close key at the top right.
            this.skinButton49 = this.NewKey(434, 4, 20, Store(6306), Store(6306), this.close_btn_Click);
            // The case and symbol keys show their state through their images, which
            // Cc_btn_Click and DotRadio_Click swap.
            foreach (SkinButton toggle in new SkinButton[] { this.cc_btn, this.dot_radio })
            {
                toggle.DrawType = DrawStyle.Img;
                toggle.NormlBack = KeyFace(toggle.Size, toggle.BaseColor);
                toggle.MouseBack = KeyFace(toggle.Size, RenderHelper.GetColor(toggle.BaseColor, 0, 35, 24, 9));
                toggle.DownBack = KeyFace(toggle.Size, RenderHelper.GetColor(toggle.BaseColor, 0, -13, -8, -3));
            }
            this.toolTip.SetToolTip(this.skinButton14, Store(6312));
            this.toolTip.SetToolTip(this.cc_btn, Store(6318));
            this.toolTip.SetToolTip(this.dot_radio, Store(6324));
            this.toolTip.SetToolTip(this.skinButton49, Store(6330));
            // 
            // PassKey
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(235, 242, 249);
            this.ClientSize = new System.Drawing.Size(460, 152);
            this.Controls.Add(this.skinButton1);
            this.Controls.Add(this.skinButton2);
            this.Controls.Add(this.skinButton3);
            this.Controls.Add(this.skinButton4);
            this.Controls.Add(this.skinButton5);
            this.Controls.Add(this.skinButton6);
            this.Controls.Add(this.skinButton7);
            this.Controls.Add(this.skinButton8);
            this.Controls.Add(this.skinButton9);
            this.Controls.Add(this.skinButton10);
            this.Controls.Add(this.skinButton11);
            this.Controls.Add(this.skinButton12);
            this.Controls.Add(this.skinButton13);
            this.Controls.Add(this.skinButton14);
            this.Controls.Add(this.cc_btn);
            this.Controls.Add(this.dot_radio);
            this.Controls.Add(this.skinButton15);
            this.Controls.Add(this.skinButton16);
            this.Controls.Add(this.skinButton17);
            this.Controls.Add(this.skinButton18);
            this.Controls.Add(this.skinButton19);
            this.Controls.Add(this.skinButton20);
            this.Controls.Add(this.skinButton21);
            this.Controls.Add(this.skinButton22);
            this.Controls.Add(this.skinButton23);
            this.Controls.Add(this.skinButton24);
            this.Controls.Add(this.skinButton25);
            this.Controls.Add(this.skinButton26);
            this.Controls.Add(this.skinButton27);
            this.Controls.Add(this.skinButton28);
            this.Controls.Add(this.skinButton29);
            this.Controls.Add(this.skinButton30);
            this.Controls.Add(this.skinButton31);
            this.Controls.Add(this.skinButton32);
            this.Controls.Add(this.skinButton33);
            this.Controls.Add(this.skinButton34);
            this.Controls.Add(this.skinButton35);
            this.Controls.Add(this.skinButton36);
            this.Controls.Add(this.skinButton37);
            this.Controls.Add(this.skinButton38);
            this.Controls.Add(this.skinButton39);
            this.Controls.Add(this.skinButton40);
            this.Controls.Add(this.skinButton41);
            this.Controls.Add(this.skinButton42);
            this.Controls.Add(this.skinButton43);
            this.Controls.Add(this.skinButton44);
            this.Controls.Add(this.skinButton45);
            this.Controls.Add(this.skinButton46);
            this.Controls.Add(this.skinButton47);
            this.Controls.Add(this.skinButton48);
            this.Controls.Add(this.skinButton49);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PassKey_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PassKey_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>A key at (x, y), width wide and 28 high, that calls click when pressed.</summary>
        private SkinButton NewKey(int x, int y, int width, string text, string tag, EventHandler click)
        {
            SkinButton key = new SkinButton();
            key.DrawType = DrawStyle.Draw;
            key.Radius = 4;
            key.ForeColor = System.Drawing.Color.White;
            key.Location = new System.Drawing.Point(x, y);
            key.Size = new System.Drawing.Size(width, 28);
            key.TabStop = false;
            key.Text = text;
            key.Tag = tag;
            key.Click += click;
            return key;
        }

        /// <summary>A rounded key face in the colour, for a key of the size.</summary>
        private static Image KeyFace(Size size, Color color)
        {
            Bitmap face = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(face))
            using (new SmoothingModeGraphics(g))
            {
                RenderHelper.RenderBackgroundInternal(g, new Rectangle(Point.Empty, size), color, color, Color.FromArgb(150, Color.White), RoundStyle.All, 4, true, true, LinearGradientMode.Vertical);
            }
            return face;
        }

        /// <summary>The store's text for the key.</summary>
        private static string Store(int key)
        {
            return StringResources.StringResources.GetString(key);
        }
    }
}
