/*
 * A modal dialog for editing a width and height, seeded with the Size passed to the constructor.
 * When the form loads, the numbers go into two text boxes. As focus leaves either box,
 * txt_Validating parses its text, stores the number in the size and colors the box white, or
 * yellow if parsing fails. OK refuses to close while any box is yellow; otherwise it closes with
 * DialogResult.OK, and the caller reads ImageSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CCWin.SkinControl
{
    public class FrmSize : Form
    {
        /// <summary>
        /// The edited size. It changes only when a box's text parses as an int, so a failed parse
        /// keeps the earlier value.
        /// </summary>
        private Size imageSize;
        private IContainer components = null;
        private TextBox txtWidth;
        private TextBox txtHeight;
        private Button btnOk;
        private Button btnCancel;

        public FrmSize(Size se)
        {
            InitializeComponent();
            imageSize = se;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            TopMost = true;
        }

        public Size ImageSize
        {
            get
            {
                return imageSize;
            }
            set
            {
                imageSize = value;
            }
        }

        private void FrmSize_Load(object sender, EventArgs e)
        {
            // Both boxes start white, so OK succeeds until a validation fails.
            txtWidth.Text = imageSize.Width.ToString();
            txtHeight.Text = imageSize.Height.ToString();
            txtWidth.BackColor = Color.White;
            txtHeight.BackColor = Color.White;
            btnOk.Text = StringResources.StringResources.JfHSIkjYvq(13766);
            btnCancel.Text = StringResources.StringResources.JfHSIkjYvq(13774);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Background color serves as the validity flag set by txt_Validating; yellow on either
            // box keeps the dialog open.
            if (txtWidth.BackColor != Color.White || txtHeight.BackColor != Color.White)
            {
                MessageBox.Show(StringResources.StringResources.JfHSIkjYvq(13790));
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Shared by both boxes; the sender decides which dimension is written. For example, "120"
        /// in txtWidth sets Width to 120 and turns the box white, while "12a" makes int.Parse
        /// throw, turning it yellow and leaving Width unchanged.
        /// </summary>
        private void txt_Validating(object sender, CancelEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            try
            {
                int value = int.Parse(textBox.Text);
                if (textBox == txtWidth)
                {
                    imageSize.Width = value;
                }
                else
                {
                    imageSize.Height = value;
                }
                textBox.BackColor = Color.White;
            }
            catch
            {
                textBox.BackColor = Color.Yellow;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            txtWidth = new TextBox();
            txtHeight = new TextBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            txtWidth.Location = new Point(15, 12);
            txtWidth.Name = StringResources.StringResources.JfHSIkjYvq(12096);
            txtWidth.Size = new Size(60, 20);
            txtWidth.TabIndex = 0;
            txtWidth.Validating += new CancelEventHandler(txt_Validating);
            txtHeight.Location = new Point(15, 41);
            txtHeight.Name = StringResources.StringResources.JfHSIkjYvq(13848);
            txtHeight.Size = new Size(60, 20);
            txtHeight.TabIndex = 1;
            txtHeight.Validating += new CancelEventHandler(txt_Validating);
            btnOk.Location = new Point(81, 10);
            btnOk.Name = StringResources.StringResources.JfHSIkjYvq(13868);
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 2;
            btnOk.Text = StringResources.StringResources.JfHSIkjYvq(13868);
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Location = new Point(81, 39);
            btnCancel.Name = StringResources.StringResources.JfHSIkjYvq(13886);
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = StringResources.StringResources.JfHSIkjYvq(13886);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(171, 73);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(txtHeight);
            Controls.Add(txtWidth);
            Name = StringResources.StringResources.JfHSIkjYvq(13904);
            Text = StringResources.StringResources.JfHSIkjYvq(13904);
            Load += new EventHandler(FrmSize_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
