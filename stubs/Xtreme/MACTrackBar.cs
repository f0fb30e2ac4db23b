// Stands in for the XComponent.SliderBar.MACTrackBar slider control: a horizontal slider with the
// properties FrmMain's designer sets, raising ValueChanged whenever Value is set.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XComponent.SliderBar
{
    public delegate void ValueChangedHandler(object sender, decimal value);

    public class MACTrackBar : Control
    {
        int minimum, maximum = 10, value;

        public event ValueChangedHandler ValueChanged;

        public MACTrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            TrackerSize = new Size(16, 16);
            TrackLineHeight = 3;
            TickHeight = 4;
            IndentHeight = 6;
        }

        public Color BorderColor { get; set; }
        public Color TickColor { get; set; }
        public Color TrackerColor { get; set; }
        public Color TrackLineColor { get; set; }
        public Size TrackerSize { get; set; }
        public int TrackLineHeight { get; set; }
        public int TickHeight { get; set; }
        /// <summary>Space above the tracker.</summary>
        public int IndentHeight { get; set; }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; Invalidate(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Invalidate(); }
        }

        /// <summary>Kept within Minimum..Maximum; every set raises ValueChanged.</summary>
        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(minimum, Math.Min(maximum, value));
                Invalidate();
                if (ValueChanged != null)
                    ValueChanged(this, this.value);
            }
        }

        int TrackLeft { get { return TrackerSize.Width / 2; } }
        int TrackWidth { get { return Math.Max(1, Width - TrackerSize.Width); } }

        int ValueAt(int x)
        {
            if (maximum <= minimum)
                return minimum;
            return minimum + (int)Math.Round((double)(x - TrackLeft) * (maximum - minimum) / TrackWidth);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int mid = IndentHeight + TrackerSize.Height / 2;
            using (SolidBrush line = new SolidBrush(TrackLineColor))
                g.FillRectangle(line, TrackLeft, mid - TrackLineHeight / 2, TrackWidth, TrackLineHeight);
            using (Pen tick = new Pen(TickColor))
            {
                for (int i = 0; i <= 10; i++)
                {
                    int x = TrackLeft + i * TrackWidth / 10;
                    g.DrawLine(tick, x, IndentHeight + TrackerSize.Height + 1, x, IndentHeight + TrackerSize.Height + TickHeight);
                }
            }
            int pos = maximum > minimum ? TrackLeft + (value - minimum) * TrackWidth / (maximum - minimum) : TrackLeft;
            Rectangle thumb = new Rectangle(pos - TrackerSize.Width / 2, IndentHeight, TrackerSize.Width - 1, TrackerSize.Height - 1);
            using (SolidBrush tracker = new SolidBrush(TrackerColor))
                g.FillEllipse(tracker, thumb);
            using (Pen border = new Pen(BorderColor))
                g.DrawEllipse(border, thumb);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                MoveTo(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                MoveTo(e.X);
        }

        void MoveTo(int x)
        {
            int v = Math.Max(minimum, Math.Min(maximum, ValueAt(x)));
            if (v != value)
                Value = v;
        }
    }
}
