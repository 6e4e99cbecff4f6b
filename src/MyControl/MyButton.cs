/*
 * Paints a Button by hand according to its FlatStyle and a hover state kept in State. Mouse enter
 * and leave set State, and its setter repaints. OnPaint then picks a solid or three-stop gradient
 * background, an optional border, and draws the image and text centered together as one group.
 * Popup and any other style fall back to the base Button painting.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Setup1.MyControl
{
    public  class MyButton:Button
    {
        /// <summary>
        /// Hover state that OnPaint reads; it is changed through State so each change triggers a
        /// repaint.
        /// </summary>
        private MyButtonState _state = MyButtonState.MouseLeave;
        private Color _borderColor = Color.FromArgb(172, 200, 221);
        private Color _mouseOverColor = Color.FromArgb(156, 211, 250);
        /// <summary>
        /// Color at the top and bottom of the Standard gradient; the background or hover color sits
        /// in the middle.
        /// </summary>
        private Color _startColor = Color.FromArgb(242, 250, 253);
        private Color _backGroundColor = Color.FromArgb(210, 228, 238);

        public MyButton()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Opaque, false);
        }
        public MyButtonState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                this.Refresh();
            }
        }
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor =value;
                this.Refresh();
            }
        }
        public Color MouseOverColor
        {
            get
            {
                return _mouseOverColor;
            }
            set
            {
                _mouseOverColor = value;
                this.Refresh();
            }
        }
        /// <summary>
        /// Unlike the other color properties, setting this does not repaint; the new color shows at
        /// the next paint.
        /// </summary>
        public Color BackGroundColor
        {
            get
            {
                return _backGroundColor;
            }
            set
            {
                _backGroundColor = value;
            }
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Flat: when the mouse leaves, the button is filled solid with no border; on hover it
            // is filled solid with MouseOverColor and gets the border.
            if (this.FlatStyle == FlatStyle.Flat)
            {
                if (State == MyButtonState.MouseLeave)
                {
                    DrawBackColor_Leave(pe.Graphics, BackGroundColor, State, this.FlatStyle);
                }
                else if (State == MyButtonState.MouseOver)
                {
                    DrawBackColor_Over(pe.Graphics, MouseOverColor, State, this.FlatStyle);
                    DrawBorder(pe.Graphics, BorderColor);
                }
                // Text and image are drawn after the background in every state.
                DrawText(pe.Graphics, this.Text);
                if (null != this.Image)
                {
                    DrawImage(pe.Graphics, this.Image);
                }
            }
            else if (this.FlatStyle == FlatStyle.Standard)
            {
                // Standard: both states use the same vertical gradient, with BackGroundColor or
                // MouseOverColor in the middle, plus the border. A disabled button under the mouse
                // matches neither branch, so no background is painted for it.
                if (State == MyButtonState.MouseLeave)
                {
                    DrawBackColor_Leave(pe.Graphics, BackGroundColor, State, this.FlatStyle);
                    DrawBorder(pe.Graphics, BorderColor);
                }
                else if (State == MyButtonState.MouseOver&&this.Enabled)
                {
                    DrawBackColor_Leave(pe.Graphics, MouseOverColor, State, this.FlatStyle);
                    DrawBorder(pe.Graphics, BorderColor);
                }
                DrawText(pe.Graphics, this.Text);
                if (null != this.Image)
                {
                    DrawImage(pe.Graphics, this.Image);
                }
            }
            else if (this.FlatStyle == FlatStyle.Popup)
            {
                base.OnPaint(pe);
            }
            else
            {
                base.OnPaint(pe);
            }
        }
        private void DrawBorder(Graphics g, Color color)
        {
            using (Pen pen = new Pen(color))
            {
                // Width - 1 and Height - 1 keep the one-pixel pen inside the control.
                g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            }
        }
        private void DrawBackColor_Leave(Graphics g, Color color, MyButtonState state, FlatStyle style)
        {
            Rectangle rectangle = new Rectangle(0, 0, this.Width, this.Height);
            if (style == FlatStyle.Flat)
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, rectangle);
                }
            }
            else if (style == FlatStyle.Standard)
            {
                // InterpolationColors replaces the two colors passed here with the full blend:
                // start color at the top, the given color at the middle, and start color at the
                // bottom.
                using (LinearGradientBrush lb = new LinearGradientBrush(rectangle, Color.Red, Color.Red, LinearGradientMode.Vertical))
                {
                    ColorBlend cb = new ColorBlend();
                    cb.Colors = new Color[] { _startColor, color, _startColor };
                    cb.Positions = new float[] { 0, 0.5f, 1 };

                    lb.InterpolationColors = cb;
                    g.FillRectangle(lb, rectangle);
                }
            }
        }
        private void DrawBackColor_Over(Graphics g, Color color, MyButtonState state, FlatStyle style)
        {
            Rectangle rectangle = new Rectangle(0, 0, this.Width, this.Height);
            if (style == FlatStyle.Flat)
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    // The hover fill stops one pixel short on the right and bottom, where
                    // DrawBorder draws its line.
                    g.FillRectangle(brush, 0, 0, this.Width - 1, this.Height - 1);
                }
            }
            else if (style == FlatStyle.Standard)
            {
                // Same three-stop blend as the Standard case of DrawBackColor_Leave; OnPaint calls
                // this method only for Flat.
                LinearGradientBrush lb = new LinearGradientBrush(rectangle, Color.Red, Color.Red, LinearGradientMode.Vertical);
                ColorBlend cb = new ColorBlend();
                cb.Colors = new Color[] { _startColor, color, _startColor };
                cb.Positions = new float[] { 0, 0.5f, 1 };

                lb.InterpolationColors = cb;
                g.FillRectangle(lb, rectangle);
            }
        }
        private void DrawImage(Graphics g, Image img)
        {
            // The image starts at (Width - text width - image width) / 2. For Width 100, a
            // 16-pixel image and 40-pixel text, the image starts at x 22 and DrawText places the
            // text at x 38, right after it.
            g.DrawImage(img, new RectangleF((this.Width - g.MeasureString(this.Text, this.Font).Width - img.Width) / 2, (this.Height - img.Height) / 2, img.Width, img.Height));
        }
        private void DrawText(Graphics g, string text)
        {
            // Disabled buttons draw the text in gray instead of ForeColor; every branch centers
            // the text vertically by its measured height.
            if (null == this.Image)
            {
                if(this.Enabled)
                g.DrawString(text, this.Font, new SolidBrush(this.ForeColor), (this.Width - g.MeasureString(text, this.Font).Width) / 2, (this.Height - g.MeasureString(text, this.Font).Height) / 2);
                else
                    g.DrawString(text, this.Font, new SolidBrush(Color.Gray), (this.Width - g.MeasureString(text, this.Font).Width) / 2, (this.Height - g.MeasureString(text, this.Font).Height) / 2);
            }
            else
            {
                // With an image, the text is shifted right by the image width so it follows the
                // image placed by DrawImage.
                if(this.Enabled)
                    g.DrawString(text, this.Font, new SolidBrush(this.ForeColor), (this.Width - this.Image.Width - g.MeasureString(text, this.Font).Width) / 2 + this.Image.Width, (this.Height - g.MeasureString(text, this.Font).Height) / 2);
                else
                    g.DrawString(text, this.Font, new SolidBrush(Color.Gray), (this.Width - this.Image.Width - g.MeasureString(text, this.Font).Width) / 2 + this.Image.Width, (this.Height - g.MeasureString(text, this.Font).Height) / 2);
            
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            // Setting State repaints before the base handler raises MouseEnter.
            State = MyButtonState.MouseOver;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            State = MyButtonState.MouseLeave;
            base.OnMouseLeave(e);
        }
    }
}
