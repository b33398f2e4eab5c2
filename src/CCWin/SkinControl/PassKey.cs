/*
 * An on-screen key pad that types into a TextBox it is given. Each key button's click appends the
 * button's current label to that box, and another handler removes the box's last character. Two
 * toggle buttons relabel the keys: one switches letter case, the other switches tagged keys
 * between two labels stored in their Tag. While a toggle is on, it shows its DownBack image; its
 * original images are saved and restored when it is turned off. The form takes its screen position
 * from the constructor, applies it on Load, and runs AnimateWindow both when it opens and when it
 * closes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using CCWin.SkinClass;
using CCWin.Win32;

namespace CCWin.SkinControl
{
    public partial class PassKey : Form
    {
        /// <summary>
        /// The TextBox that receives the keys. The form only appends to it and trims it; it never
        /// creates or disposes it.
        /// </summary>
        TextBox txt;
        /// <summary>
        /// The x and y coordinates are kept until Load, which sets Location before the opening
        /// animation runs.
        /// </summary>
        public PassKey(int x, int y, TextBox txt)
        {
            InitializeComponent();
            pointx = x;
            pointy = y;
            this.txt = txt;
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer,true);
            UpdateStyles();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            SkinTools.CreateRegion(this, 4);
            base.OnPaint(e);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void close_btn_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void Zero_Btn_Click(object sender, EventArgs e)
        {
            if (txt.TextLength > 0)
            {
                // This drops one trailing character, so "abc" becomes "ab". An empty box is left
                // as it is.
                txt.Text = txt.Text.Substring(0, txt.TextLength - 1);
            }
        }

        private void KeyPress_Click(object sender, EventArgs e)
        {
            // Every control wired to this handler must be a SkinButton. Because the label itself
            // is what gets typed, a key shows and types the same case.
            SkinButton sb = (SkinButton)sender;
            txt.AppendText(sb.Text);
        }

        private void Cc_btn_Click(object sender, EventArgs e)
        {
            // CaseMark and mark both start false and flip together, so they always hold the same
            // value.
            CaseMark = !CaseMark;
            mark = !mark;
            foreach (SkinButton c in this.Controls)
            {
                if (c.Tag.ToString() == StringResources.StringResources.GetString(5880))
                {
                    // This changes the case of the current label, not a stored original, so
                    // toggling twice returns letters to their first case.
                    c.Text = CaseMark ? c.Text.ToUpper() : c.Text.ToLower();
                }
            }
            if (mark)
            {
                // The current images must be saved before DownBack overwrites them. Otherwise the
                // off branch would restore the pressed image.
                cc_normal_image = this.cc_btn.NormlBack;
                cc_mouse_image = this.cc_btn.MouseBack;
                this.cc_btn.NormlBack = this.cc_btn.DownBack;
                this.cc_btn.MouseBack = this.cc_btn.DownBack;
                return;
            }
            this.cc_btn.NormlBack = cc_normal_image;
            this.cc_btn.MouseBack = cc_mouse_image;
        }

        private void DotRadio_Click(object sender, EventArgs e)
        {
            dot = !dot;
            // The letters keep the case that CaseMark, and so the case toggle's pressed image,
            // shows.
            foreach (SkinButton c in this.Controls)
            {
                if (c.Tag.ToString() == StringResources.StringResources.GetString(5880))
                {
                    c.Text = CaseMark ? c.Text.ToUpper() : c.Text.ToLower();
                }
            }
            foreach (SkinButton c in this.Controls)
            {
                // The Tag's first character marks keys with two labels. With dot on, the key shows
                // the Tag's second character; with it off, it shows everything from the third
                // character on. For example, a Tag of "?AB" gives "A" or "B". These Tags need at
                // least two characters.
                if (c.Tag.ToString().Substring(0, 1) == StringResources.StringResources.GetString(5874))
                {
                    c.Text = dot == true ? c.Tag.ToString().Substring(1, 1) : c.Tag.ToString().Substring(2);
                }
            }
            if (dot)
            {
                // This follows the same save-then-overwrite order as the case toggle, so turning
                // it off brings back the original images.
                dot_normal_image = this.dot_radio.NormlBack;
                dot_mouse_image = this.dot_radio.MouseBack;
                this.dot_radio.NormlBack = this.dot_radio.DownBack;
                this.dot_radio.MouseBack = this.dot_radio.DownBack;
                return;
            }
            this.dot_radio.NormlBack = dot_normal_image;
            this.dot_radio.MouseBack = dot_mouse_image;
        }

        private void PassKey_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The closing animation runs on the still-valid handle before the form goes away.
            NativeMethods.AnimateWindow(this.Handle, 0, 589824);
        }

        private void PassKey_Load(object sender, EventArgs e)
        {
            this.Location = new Point(pointx, pointy);
            NativeMethods.AnimateWindow(this.Handle, 0, 786432);
        }

        /// <summary>
        /// Dispose the resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The screen position passed in by the caller, read only in PassKey_Load.
        /// </summary>
        private int pointx;
        private int pointy;
        private bool mark;
        /// <summary>
        /// The case toggle's own images, valid only while mark is true.
        /// </summary>
        private Image cc_mouse_image;
        private Image cc_normal_image;
        /// <summary>
        /// Whether tagged keys show the second character of their Tag.
        /// </summary>
        private bool dot;
        private bool CaseMark = false;
        /// <summary>
        /// The dot toggle's own images, saved while dot is on.
        /// </summary>
        private Image dot_mouse_image;
        private Image dot_normal_image;
        private System.ComponentModel.IContainer components;
        private SkinButton skinButton1;
        private SkinButton cc_btn;
        private SkinButton skinButton2;
        private SkinButton dot_radio;
        private SkinButton skinButton3;
        private ToolTip toolTip;
        private SkinButton skinButton4;
        private SkinButton skinButton5;
        private SkinButton skinButton6;
        private SkinButton skinButton7;
        private SkinButton skinButton8;
        private SkinButton skinButton9;
        private SkinButton skinButton10;
        private SkinButton skinButton11;
        private SkinButton skinButton12;
        private SkinButton skinButton13;
        private SkinButton skinButton14;
        private SkinButton skinButton15;
        private SkinButton skinButton16;
        private SkinButton skinButton17;
        private SkinButton skinButton18;
        private SkinButton skinButton19;
        private SkinButton skinButton20;
        private SkinButton skinButton21;
        private SkinButton skinButton22;
        private SkinButton skinButton23;
        private SkinButton skinButton24;
        private SkinButton skinButton25;
        private SkinButton skinButton26;
        private SkinButton skinButton27;
        private SkinButton skinButton28;
        private SkinButton skinButton29;
        private SkinButton skinButton30;
        private SkinButton skinButton31;
        private SkinButton skinButton32;
        private SkinButton skinButton33;
        private SkinButton skinButton34;
        private SkinButton skinButton35;
        private SkinButton skinButton36;
        private SkinButton skinButton37;
        private SkinButton skinButton38;
        private SkinButton skinButton39;
        private SkinButton skinButton40;
        private SkinButton skinButton41;
        private SkinButton skinButton42;
        private SkinButton skinButton43;
        private SkinButton skinButton44;
        private SkinButton skinButton45;
        private SkinButton skinButton46;
        private SkinButton skinButton47;
        private SkinButton skinButton48;
        private SkinButton skinButton49;
    }
}
