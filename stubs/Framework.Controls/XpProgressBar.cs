// Stands in for Framework.Controls.XpProgressBar, the third-party gradient progress bar that
// LMView's objProgressBar and progressBar forms create. Only the members LMView calls: a bar from
// PositionMin to PositionMax filled up to Position, drawn in steps, with its Text centred on it.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Framework.Controls
{
    public enum GradientMode
    {
        Normal,
        Vertical,
        Horizontal,
        Diagonal
    }

    public class XpProgressBar : Control
    {
        private int position;
        private int positionMin;
        private int positionMax = 100;
        private Color colorBackGround = Color.White;
        private Color colorBarBorder = Color.FromArgb(170, 240, 170);
        private Color colorBarCenter = Color.FromArgb(10, 150, 10);
        private Color colorText = Color.Black;
        private GradientMode gradientStyle = GradientMode.Vertical;
        private byte steepDistance = 2;
        private byte steepWidth = 6;

        public XpProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public int Position { get { return position; } set { position = Math.Max(positionMin, Math.Min(positionMax, value)); Redraw(); } }
        public int PositionMin { get { return positionMin; } set { positionMin = value; Redraw(); } }
        public int PositionMax { get { return positionMax; } set { positionMax = value; Redraw(); } }
        public Color ColorBackGround { get { return colorBackGround; } set { colorBackGround = value; Redraw(); } }
        public Color ColorBarBorder { get { return colorBarBorder; } set { colorBarBorder = value; Redraw(); } }
        public Color ColorBarCenter { get { return colorBarCenter; } set { colorBarCenter = value; Redraw(); } }
        public Color ColorText { get { return colorText; } set { colorText = value; Redraw(); } }
        public GradientMode GradientStyle { get { return gradientStyle; } set { gradientStyle = value; Redraw(); } }
        public byte SteepDistance { get { return steepDistance; } set { steepDistance = value; Redraw(); } }
        public byte SteepWidth { get { return steepWidth; } set { steepWidth = value; Redraw(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Redraw();
        }

        // Positions are set from timer threads too.
        private void Redraw()
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                if (IsHandleCreated) BeginInvoke((MethodInvoker)Invalidate);
            }
            else
            {
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle all = new Rectangle(0, 0, Width - 1, Height - 1);
            using (Brush back = new SolidBrush(colorBackGround))
                g.FillRectangle(back, all);

            int span = positionMax - positionMin;
            int filled = span <= 0 ? 0 : (int)((long)(Width - 2) * (position - positionMin) / span);
            if (filled > 0 && Height > 2)
            {
                Rectangle bar = new Rectangle(1, 1, filled, Height - 2);
                LinearGradientMode mode = gradientStyle == GradientMode.Vertical ? LinearGradientMode.Vertical
                    : gradientStyle == GradientMode.Diagonal ? LinearGradientMode.ForwardDiagonal : LinearGradientMode.Horizontal;
                using (LinearGradientBrush brush = new LinearGradientBrush(bar, colorBarBorder, colorBarCenter, mode))
                {
                    brush.SetBlendTriangularShape(0.5F);
                    int step = steepWidth + steepDistance;
                    if (steepWidth == 0 || step <= 0)
                    {
                        g.FillRectangle(brush, bar);
                    }
                    else
                    {
                        for (int x = bar.Left; x < bar.Right; x += step)
                            g.FillRectangle(brush, new Rectangle(x, bar.Top, Math.Min(steepWidth, bar.Right - x), bar.Height));
                    }
                }
            }
            using (Pen border = new Pen(colorBarBorder))
                g.DrawRectangle(border, all);
            if (!string.IsNullOrEmpty(Text))
            {
                StringFormat centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                using (Brush text = new SolidBrush(colorText))
                    g.DrawString(Text, Font, text, new RectangleF(0, 0, Width, Height), centre);
            }
        }
    }
}
