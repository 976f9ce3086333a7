// Stand-in for the third-party EConTech MACTrackBar slider, which no package registry serves.
// It holds only the members the form's designer sets: a value the user drags or steps with the
// keys between Minimum and Maximum, raising ValueChanged on every change, and its colours and sizes.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EConTech.Windows.MACUI
{
    public delegate void ValueChangedHandler(object sender, decimal value);

    public class MACTrackBar : Control
    {
        private int minimum = 0;
        private int maximum = 10;
        private int value = 0;

        public event ValueChangedHandler ValueChanged;

        public Color BorderColor { get; set; } = SystemColors.ActiveBorder;
        public Color TickColor { get; set; } = Color.Gray;
        public Color TrackerColor { get; set; } = Color.Black;
        public Color TrackLineColor { get; set; } = Color.Black;
        public Size TrackerSize { get; set; } = new Size(20, 20);
        public int IndentHeight { get; set; } = 6;
        public int TickHeight { get; set; } = 4;
        public int TrackLineHeight { get; set; } = 6;

        public MACTrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; if (maximum < value) maximum = value; Value = this.value; Invalidate(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; if (minimum > value) minimum = value; Value = this.value; Invalidate(); }
        }

        /// <summary>
        /// Kept within Minimum..Maximum. ValueChanged is raised only when the value really changes.
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                int newValue = Math.Max(minimum, Math.Min(maximum, value));
                if (newValue == this.value)
                    return;
                this.value = newValue;
                Invalidate();
                ValueChanged?.Invoke(this, newValue);
            }
        }

        private Rectangle Track
        {
            get { return new Rectangle(TrackerSize.Width / 2, IndentHeight + TrackerSize.Height / 2 - TrackLineHeight / 2,
                Math.Max(1, Width - TrackerSize.Width), TrackLineHeight); }
        }

        private int PositionOf(int v)
        {
            return Track.Left + (maximum == minimum ? 0 : (v - minimum) * Track.Width / (maximum - minimum));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle track = Track;
            using (Brush line = new SolidBrush(TrackLineColor))
                e.Graphics.FillRectangle(line, track);
            using (Pen tick = new Pen(TickColor))
                for (int v = minimum; v <= maximum; v++)
                    e.Graphics.DrawLine(tick, PositionOf(v), track.Bottom + 2, PositionOf(v), track.Bottom + 2 + TickHeight);
            Rectangle tracker = new Rectangle(PositionOf(value) - TrackerSize.Width / 2, IndentHeight, TrackerSize.Width, TrackerSize.Height);
            using (Brush knob = new SolidBrush(TrackerColor))
                e.Graphics.FillEllipse(knob, tracker);
            if (Focused)
                using (Pen border = new Pen(BorderColor))
                    e.Graphics.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
        }

        private void MoveTo(int x)
        {
            if (maximum > minimum)
                Value = minimum + (int)Math.Round((double)(x - Track.Left) * (maximum - minimum) / Track.Width);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Left)
                MoveTo(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                MoveTo(e.X);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Left: case Keys.Down: Value = value - 1; break;
                case Keys.Right: case Keys.Up: Value = value + 1; break;
                case Keys.Home: Value = minimum; break;
                case Keys.End: Value = maximum; break;
            }
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }

        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    }
}
