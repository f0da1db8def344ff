// Stands in for Manometers.Thermometer, the third-party round gauge control that LMView's
// CurrentDataPanel shows the live temperature and humidity on. Only the members LMView calls:
// a dial from Min to Max with ticks every Interval, a needle at Value, a description and unit text.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Manometers
{
    public class Thermometer : Control
    {
        private float min = 0F;
        private float max = 100F;
        private float value;
        private float interval = 10F;
        private float storedMax;
        private string textDescription = "";
        private string textUnit = "";
        private Color arrowColor = Color.Black;

        public Thermometer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public float Min { get { return min; } set { min = value; Redraw(); } }
        public float Max { get { return max; } set { max = value; Redraw(); } }
        public float Interval { get { return interval; } set { interval = value; Redraw(); } }
        public string TextDescription { get { return textDescription; } set { textDescription = value ?? ""; Redraw(); } }
        public string TextUnit { get { return textUnit; } set { textUnit = value ?? ""; Redraw(); } }
        public Color ArrowColor { get { return arrowColor; } set { arrowColor = value; Redraw(); } }

        /// <summary>Highest value shown since StoredMax was last set.</summary>
        public float StoredMax { get { return storedMax; } set { storedMax = value; Redraw(); } }

        public float Value
        {
            get { return value; }
            set
            {
                this.value = value;
                if (value > storedMax) storedMax = value;
                Redraw();
            }
        }

        // Values are set from worker threads too.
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

        // Angle of a value on the 270 degree dial, starting at the lower left.
        private float AngleOf(float v)
        {
            float span = max - min;
            float f = span == 0 ? 0 : (Math.Min(Math.Max(v, min), max) - min) / span;
            return 135F + 270F * f;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int d = Math.Min(Width, Height) - 8;
            if (d <= 0) return;
            RectangleF dial = new RectangleF((Width - d) / 2F, (Height - d) / 2F, d, d);
            PointF c = new PointF(dial.X + d / 2F, dial.Y + d / 2F);
            float r = d / 2F;

            using (Brush back = new SolidBrush(Color.WhiteSmoke))
                g.FillEllipse(back, dial);
            using (Pen border = new Pen(Color.Gray, 2F))
                g.DrawEllipse(border, dial);

            using (Pen tick = new Pen(ForeColor, 1F))
            using (Brush text = new SolidBrush(ForeColor))
            {
                if (interval > 0 && max > min && (max - min) / interval <= 100)
                {
                    for (float v = min; v <= max + interval / 1000F; v += interval)
                    {
                        double a = AngleOf(v) * Math.PI / 180.0;
                        PointF p1 = new PointF(c.X + (float)Math.Cos(a) * r * 0.85F, c.Y + (float)Math.Sin(a) * r * 0.85F);
                        PointF p2 = new PointF(c.X + (float)Math.Cos(a) * r * 0.95F, c.Y + (float)Math.Sin(a) * r * 0.95F);
                        g.DrawLine(tick, p1, p2);
                        string label = Math.Round(v, 1).ToString();
                        SizeF s = g.MeasureString(label, Font);
                        PointF pl = new PointF(c.X + (float)Math.Cos(a) * r * 0.7F - s.Width / 2, c.Y + (float)Math.Sin(a) * r * 0.7F - s.Height / 2);
                        g.DrawString(label, Font, text, pl);
                    }
                }
                StringFormat centre = new StringFormat { Alignment = StringAlignment.Center };
                g.DrawString(textDescription, Font, text, new RectangleF(dial.X, c.Y + r * 0.3F, d, r * 0.3F), centre);
                g.DrawString(value.ToString() + " " + textUnit, Font, text, new RectangleF(dial.X, c.Y + r * 0.55F, d, r * 0.3F), centre);
            }

            double na = AngleOf(value) * Math.PI / 180.0;
            using (Pen needle = new Pen(Color.FromArgb(255, arrowColor), 3F))
                g.DrawLine(needle, c, new PointF(c.X + (float)Math.Cos(na) * r * 0.8F, c.Y + (float)Math.Sin(na) * r * 0.8F));
        }
    }
}
