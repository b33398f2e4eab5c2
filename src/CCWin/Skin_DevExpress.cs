namespace CCWin
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CCWin.SkinClass;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Window skin built on CCSkinMain; its constructor applies the look set in
    /// InitializeComponent.
    /// </summary>
    public class Skin_DevExpress : CCSkinMain
    {
        
        private IContainer components;

        public Skin_DevExpress()
        {
            this.InitializeComponent();
        }
        


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on the explicit dispose path; when disposing is
            // false, no managed objects are touched.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base class's dispose runs in both cases.
            base.Dispose(disposing);
        }

        /// <summary>
        /// All the skin's properties are set between SuspendLayout and ResumeLayout(false), so
        /// layout is not recomputed after each one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BorderColor = Color.FromArgb(0, 0x90, 0xc6);
            this.CaptionHeight = 30;
            this.ClientSize = new Size(0x11c, 0x106);
            this.CloseBoxSize = new Size(0x2d, 20);
            this.CloseDownBack = Properties.Resources.ade;
            this.CloseMouseBack = Properties.Resources.adf;
            this.CloseNormlBack = Properties.Resources.adg;
            this.ControlBoxOffset = new Point(8, 8);
            this.ControlBoxSpace = 2;
            this.EffectCaption = TitleType.Title;
            this.ICoOffset = new Point(1, 0);
            this.MaxDownBack = Properties.Resources.adh;
            this.MaxMouseBack = Properties.Resources.adi;
            this.MaxNormlBack = Properties.Resources.adj;
            this.MaxSize = new Size(0x19, 20);
            this.MiniDownBack = Properties.Resources.adk;
            this.MiniMouseBack = Properties.Resources.adl;
            this.MiniNormlBack = Properties.Resources.adm;
            this.MiniSize = new Size(0x1a, 20);
            this.InnerBorderColor = Color.White;
            this.Name = "Skin_DevExpress";
            this.RestoreDownBack = Properties.Resources.ad4;
            this.RestoreMouseBack = Properties.Resources.ad5;
            this.RestoreNormlBack = Properties.Resources.ad6;
            this.Radius = 1;
            this.RoundStyle = RoundStyle.None;
            this.Shadow = false;
            this.Text = "Skin_DevExpress";
            this.TitleCenter = true;
            this.ResumeLayout(false);
        }
    }
}
