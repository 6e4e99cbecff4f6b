/*
 * Draws a single button as a three-part caption bar for minimize, maximize and close, and raises a
 * separate click event for each third. Mouse moves store the third under the cursor in mode and
 * repaint. OnPaint then draws, in order, the background gradient, the highlight for that third,
 * the rounded border with two dividers, and the three resource icons. Hit-testing and the
 * highlight split the width with (Width - 4) / 3, the dividers with (Width - 2) / 3 and the icons
 * with Width / 3.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Setup1.MyControl
{
    public class HeaderButtonBar : Button
    {
        /// <summary>
        /// Raised from OnMouseClick for the left, middle and right thirds respectively; with no
        /// subscriber, a click in that third does nothing.
        /// </summary>
        public event EventHandler MinButtonClickEvent;
        public event EventHandler MaxButtonClickEvent;
        public event EventHandler CloseButtonClickEvent;
        /// <summary>
        /// Width and height of the ellipse that bounds each rounded corner; the setters do not
        /// repaint, so a new value shows at the next paint.
        /// </summary>
        private int _arcWidth = 6;
        public int ArcWidth
        {
            get { return _arcWidth; }
            set
            {
                _arcWidth = value;
            }
        }
        private int _arcHeight = 6;
        public int ArcHeight
        {
            get { return _arcHeight; }
            set
            {
                _arcHeight = value;
            }
        }
        /// <summary>
        /// Which third the cursor is over; OnMouseMove and OnMouseLeave set it and OnPaint reads
        /// it.
        /// </summary>
        private ButtonState mode = ButtonState.MouseLeave;

        public HeaderButtonBar()
        {
            // User painting with double buffering takes over all drawing from the base Button;
            // flat style with a zero border size keeps the standard button frame from showing.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Opaque, false);
            this.FlatAppearance.BorderSize = 0;
            this.FlatStyle = FlatStyle.Flat;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(212, 224, 236)))
            using (Pen pen = new Pen(Color.FromArgb(157, 183, 200)))
            {
                OnPaintBackColor(g, brush, _arcWidth, _arcHeight);
                OnPaintActive(mode, g, _arcWidth, _arcHeight);
                OnPaintBorder(g, pen, _arcWidth, _arcHeight);
            }
            OnPaintImage(g, Properties.Resources.min, Properties.Resources.max, Properties.Resources.close);
        }
        private void OnPaintBorder(Graphics g, Pen pen, int arcWidth, int arcHeight)
        {
            GraphicsPath gp = new GraphicsPath();
            // Four quarter arcs run clockwise from the top-left, and closing the figure joins them
            // with straight edges; the right and bottom arcs sit one pixel in so the pen stays
            // inside the control.
            gp.AddArc(new Rectangle(0, 0, arcWidth, arcHeight), 180F, 90F);
            gp.AddArc(new Rectangle(this.Width - arcWidth-1, 0, arcWidth, arcHeight), 270F, 90F);
            gp.AddArc(new Rectangle(this.Width - arcWidth-1, this.Height - arcHeight-1, arcWidth, arcHeight), 0F, 90F);
            gp.AddArc(new Rectangle(0, this.Height - arcHeight-1, arcWidth, arcHeight), 90F, 90F);
            gp.CloseFigure();
            g.DrawPath(pen, gp);
            // Dividers fall at one and two thirds of Width - 2: for Width 100 that is x 32 and x
            // 64.
            g.DrawLine(pen, (this.Width-2) / 3, 1, (this.Width-2) / 3, this.Height - 1 );
            g.DrawLine(pen, (this.Width-2) / 3 *2, 1, (this.Width-2) / 3*2, this.Height - 1);
        }
        private void OnPaintBackColor(Graphics g, Brush brush, int arcWidth, int arcHeight)
        {
            g.FillRectangle(brush, 0, 0, this.Width, this.Height);
            GraphicsPath gp = new GraphicsPath();
            // The path is the top edge plus the two bottom corner arcs, so the gradient fills a
            // shape rounded only at the bottom over the solid fill.
            gp.AddLine(1, 1, this.Width - 1, 1);
            gp.AddArc(new Rectangle(this.Width - arcWidth-1, this.Height - arcHeight-1, arcWidth, arcHeight), 0F, 90F);
            gp.AddArc(new Rectangle(0, this.Height - arcHeight-1, arcWidth, arcHeight), 90F, 90F);
            gp.CloseAllFigures();
            g.FillPath(new LinearGradientBrush(new Rectangle(1, 1, this.Width - 2, this.Height - 2), Color.FromArgb(158,182,208), Color.FromArgb(224,232,243), LinearGradientMode.Vertical), gp);
        }
        private void OnPaintActive(ButtonState mode, Graphics g, int arcWidth, int arcHeight)
        {

            GraphicsPath gp = new GraphicsPath();
            switch (mode)
            {
                case ButtonState.MouseMinOver:
                    gp.AddArc(new Rectangle(0, 0, arcWidth, arcHeight), 180F, 90F);
                    // Left highlight: the top-left arc, a line down the first third's right edge,
                    // and the bottom-left arc; for Width 100 that edge runs from x 32 at the top
                    // to x 34 at the bottom.
                    gp.AddLine((this.Width - 4) / 3, 0, (this.Width - 4) / 3+2, this.Height);
                    gp.AddArc(new Rectangle(0, this.Height - arcHeight - 1, arcWidth, arcHeight), 90F, 90F);
                    gp.CloseAllFigures();
                    g.FillPath(new LinearGradientBrush(new Rectangle(1, 1, (this.Width - 4) / 3, this.Height - 2), Color.FromArgb(94,179,233), Color.FromArgb(98,178,231), LinearGradientMode.Vertical), gp);
                    break;
                case ButtonState.MouseMaxOver:
                    // The middle third is a plain rectangle; for Width 100 it starts at x 34 and
                    // is 32 wide.
                    g.FillRectangle(new LinearGradientBrush(new Rectangle((this.Width - 4) / 3+2, 1, (this.Width - 4) / 3, this.Height - 2), Color.FromArgb(94, 179, 233), Color.FromArgb(98, 178, 231), LinearGradientMode.Vertical), new Rectangle((this.Width - 4) / 3+2, 1, (this.Width - 4) / 3, this.Height - 2));
                    break;
                case ButtonState.MouseCloseOver:
                    // The right highlight starts at x (Width - 4) / 3 * 2 + 3, which is 67 for
                    // Width 100, and closes through the two right corner arcs.
                    gp.AddLine((this.Width - 4) / 3 * 2+3, this.Height, (this.Width - 4) / 3 * 2+3, 0);
                    gp.AddArc(new Rectangle(this.Width - arcWidth-1, 0, arcWidth, arcHeight), 270F, 90F);
                    gp.AddArc(new Rectangle(this.Width - arcWidth-1, this.Height - arcHeight-1, arcWidth, arcHeight), 0F, 90F);
                    gp.CloseFigure();
                    g.FillPath(new LinearGradientBrush(new Rectangle((this.Width - 4) / 3 * 2+3, 1, (this.Width - 4) / 3, this.Height - 2), Color.FromArgb(196,58,19), Color.FromArgb(239,145,129), LinearGradientMode.Vertical),gp);
                    break;
                default:
                    break;
            }
        }

        private void OnPaintImage(Graphics g, Image min, Image max, Image close)
        {
            // Centers the minimize icon in a third of the width; the other two icons reuse the
            // same offset, so they line up only if all three icons have its width.
            int x = (this.Width/3 - min.Width)/2;
            // Icon bottoms align at (Height + max.Height) / 2, the bottom of a vertically centered
            // maximize icon: 17 for Height 24 and a 10-pixel icon. The minimize icon sits 3 pixels
            // lower.
            g.DrawImage(min, x,(this.Height + max.Height) / 2 - min.Height + 3);
            g.DrawImage(max, this.Width / 3 + x, (this.Height + max.Height) / 2 - max.Height);
            g.DrawImage(close, this.Width/3 * 2 + x, (this.Height + max.Height) / 2 - close.Height);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // For Width 100 the bounds are 35 and 67: X below 35 is minimize, 36 to 66 is
            // maximize, and 68 to 99 is close. X exactly 35 or 67 raises no event.
            if (e.X < (this.Width - 4) / 3 +3)
            {
                if (null != MinButtonClickEvent)
                {
                    MinButtonClickEvent(this, new EventArgs());
                }
            }
            else if (e.X > (this.Width - 4) / 3 +3 && e.X < (this.Width - 4) / 3 * 2 +3)
            {
                if (null != MaxButtonClickEvent)
                {
                    MaxButtonClickEvent(this, new EventArgs());
                }
            }
            else if (e.X > (this.Width - 4) / 3 * 2 +3 && e.X < this.Width)
            {
                if (null != CloseButtonClickEvent)
                {
                    CloseButtonClickEvent(this, new EventArgs());
                }
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {

            // Only moves with Y strictly inside the control change mode; any other move leaves
            // mode as it is and skips the base handler.
            if (e.Y> 0 && e.Y < this.Height)
            {
                if (e.X < (this.Width - 4) / 3 +3)
                {
                    mode = ButtonState.MouseMinOver;
                }
                else if (e.X > (this.Width - 4) / 3 +3 && e.X < (this.Width - 4) / 3 * 2 + 3)
                {
                    mode = ButtonState.MouseMaxOver;
                }
                else if (e.X > (this.Width - 4) / 3 * 2 +3 && e.X < this.Width)
                {
                    mode = ButtonState.MouseCloseOver;
                }
                else
                {
                    mode = ButtonState.MouseLeave;
                }
                // Repaints synchronously on every qualifying move, even when mode has not changed.
                this.Refresh();
                base.OnMouseMove(e);
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            mode = ButtonState.MouseLeave;
            this.Refresh();
            base.OnMouseLeave(e);
        }
    }
}
