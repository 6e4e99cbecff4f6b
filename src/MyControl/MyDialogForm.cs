/*
 * Base window that draws its own chrome. OnPaint fills a vertical gradient header, centres
 * HeaderText in it vertically and outlines the whole window. An optional button bar in the
 * header's top-right corner maps its three click events to minimise, the maximise toggle and
 * close. The bar is created the first time CloseButton is set true and is only hidden afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Setup1.MyControl
{
    /// <summary>
    /// Borderless window that paints its own 1-pixel frame and a header strip 34 pixels high with
    /// HeaderText in it. CloseButton shows a HeaderButtonBar at the header's right, whose three
    /// segments minimise, maximise or restore, and close the window.
    /// </summary>
    public class MyDialogForm : Form
    {
        /// <summary>
        /// Height of the painted header strip, used both for the gradient rectangle and for
        /// centring the header text.
        /// </summary>
        private const int HeaderHeight = 34;
        private string _headerText = "";
        private HeaderButtonBar _headerButtonBar = null;

        public MyDialogForm()
        {
            // UserPaint hands all drawing to OnPaint. ResizeRedraw repaints the whole window on
            // resize so the frame follows the new edges, and DoubleBuffer avoids flicker while
            // doing so.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Setting HeaderText repaints the header.
        /// </summary>
        public string HeaderText
        {
            get
            {
                return _headerText;
            }
            set
            {
                _headerText = value;
                this.Invalidate();
            }
        }

        public bool CloseButton
        {
            get
            {
                // False until the bar exists, so reading it before the first true gives false
                // without creating anything.
                return null != _headerButtonBar && _headerButtonBar.Visible;
            }
            set
            {
                if (value && null == _headerButtonBar)
                {
                    // Anchored to the right, so it keeps its place when ClientSize changes later.
                    _headerButtonBar = new HeaderButtonBar();
                    _headerButtonBar.Size = new Size(75, 20);
                    // Width - 81 with a width of 75 leaves 6 pixels to the right edge. For a
                    // 428-pixel client area the bar spans x 347 to 422, and y 1 keeps it inside
                    // the frame.
                    _headerButtonBar.Location = new Point(this.ClientSize.Width - 81, 1);
                    _headerButtonBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    _headerButtonBar.TabStop = false;
                    _headerButtonBar.MinButtonClickEvent += MinButtonClickEventHandler;
                    _headerButtonBar.MaxButtonClickEvent += MaxButtonClickEventHandler;
                    _headerButtonBar.CloseButtonClickEvent += CloseButtonClickEventHandler;
                    this.Controls.Add(_headerButtonBar);
                }
                if (null != _headerButtonBar)
                {
                    _headerButtonBar.Visible = value;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle header = new Rectangle(0, 0, this.Width, HeaderHeight);
            using (LinearGradientBrush brush = new LinearGradientBrush(header, Color.FromArgb(224, 232, 243), Color.FromArgb(212, 224, 236), LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, header);
            }
            // Vertical centring: with text 12 pixels high, the text box starts at (34 - 12) / 2 =
            // 11.
            g.DrawString(_headerText, this.Font, Brushes.Black, 10, (HeaderHeight - g.MeasureString(_headerText, this.Font).Height) / 2);
            using (Pen pen = new Pen(Color.FromArgb(157, 183, 200)))
            {
                // Width - 1 and Height - 1 are used because DrawRectangle covers one pixel more
                // than its size, so the outline lands on the last column and row.
                g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            }
        }

        private void MinButtonClickEventHandler(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void MaxButtonClickEventHandler(object sender, EventArgs e)
        {
            this.WindowState = this.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        private void CloseButtonClickEventHandler(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
