/*
 * Builds the wizard with FormTest's helpers and drives controls by calling their protected On…
 * handlers by reflection instead of sending real input. The FrameworkKey value "Install" marks
 * .NET 3.5 as present and is read both at Agree and at btn_Pre, so tests set it before Agree or
 * change it before going back. The header bar's hit areas are probed at three x positions: 5 for
 * minimise, Width / 2 for maximise and Width - 3 for close.
 */
using System;
using System.Windows.Forms;
using Setup1.MyControl;
using ButtonState = Setup1.MyControl.ButtonState;
using Xunit;

namespace Setup1.Tests
{
    /// <summary>
    /// The wizard window as Program creates it: the licence page, the .NET 3.5 notice, 上一步 and
    /// the header's buttons.
    /// </summary>
    public class WizardTests : FormTest
    {
        [Theory]
        [InlineData(false, typeof(NoticeForm))]
        [InlineData(true, typeof(SelectForm))]
        public void AgreeLeadsToTheNoticeOrThePathPage(bool framework, Type page)
        {
            if (framework)
            {
                // With Install = 1, Agree skips NoticeForm and lands on SelectForm with Next
                // already enabled.
                SetKey(FrameworkKey, "Install", 1);
            }
            SetupMainForm form = ShowWizard();
            Assert.IsType<Agreement>(Page(form));

            Agree(form);

            Assert.IsType(page, Page(form));
            // Next is enabled only when the framework is present; on NoticeForm it waits for the
            // download link.
            Assert.Equal(framework, Field<Button>(form, "btn_Next").Enabled);
        }

        [Fact]
        public void TheDownloadLinkEnablesNextAndHandsTheAddressToTheSystem()
        {
            SetupMainForm form = ShowWizard();
            Agree(form);
            LinkLabel link = Field<LinkLabel>(Page(form), "linkDownloadDotnet");

            // Record.Exception keeps a Process.Start failure from ending the test before the
            // asserts below run.
            Exception error = Record.Exception(() => Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0])));

            Assert.True(Field<Button>(form, "btn_Next").Enabled);
            Assert.Equal(MyEnvironment.Dotnet3_5_DownloadAdress, link.Links[0].LinkData);
            // Mono here has no program to open an address with, so Process.Start throws; the
            // address has been handed to it all the same.
            if (null != error)
            {
                Assert.IsType<System.ComponentModel.Win32Exception>(error);
                // The stack trace ties the exception to Process.Start and not to some earlier step
                // of the handler.
                Assert.Contains("Process.Start", error.StackTrace);
            }
        }

        [Theory]
        [InlineData(false, false, typeof(Agreement))]
        [InlineData(true, false, typeof(NoticeForm))]
        [InlineData(true, true, typeof(Agreement))]
        public void PreviousGoesBackAsBtnClickSays(bool frameworkAtAgree, bool frameworkAtPrevious, Type page)
        {
            if (frameworkAtAgree)
            {
                SetKey(FrameworkKey, "Install", 1);
            }
            SetupMainForm form = ShowWizard();
            Agree(form);
            // The three cases trace as follows. (false, false): Agree reaches NoticeForm, and
            // Previous returns to Agreement. (true, false): Agree reaches SelectForm, the key is
            // cleared, and Previous stops at NoticeForm. (true, true): Previous goes straight back
            // to Agreement.
            if (!frameworkAtPrevious)
            {
                SetKey(FrameworkKey, "Install", 0);
            }

            Field<Button>(form, "btn_Pre").PerformClick();

            Assert.IsType(page, Page(form));
        }

        [Fact]
        public void TheHeaderMinimisesMaximisesRestoresAndCloses()
        {
            // Under Xvfb there is no window manager to change a shown window's state, so the
            // state is checked before the window is shown.
            SetupMainForm form = new SetupMainForm();
            HeaderButtonBar bar = HeaderBar(form);
            // x = 5 hits minimise. The two centre clicks first maximise and then restore to
            // Normal.
            Call(bar, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 10, 0));
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            Call(bar, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, bar.Width / 2, 10, 0));
            Assert.Equal(FormWindowState.Maximized, form.WindowState);
            Call(bar, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, bar.Width / 2, 10, 0));
            Assert.Equal(FormWindowState.Normal, form.WindowState);

            form.Show();
            Assert.True(bar.Visible);
            // Closing asks a question first, and OK confirms it.
            AnswerMessageBoxes(DialogResult.OK);
            Call(bar, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, bar.Width - 3, 10, 0));
            // Runs the message loop until the close has disposed the form.
            PumpUntil(() => form.IsDisposed);
        }

        [Fact]
        public void ButtonsFollowTheMouse()
        {
            SetupMainForm form = ShowWizard();
            Agree(form);
            MyButton next = Field<MyButton>(form, "btn_Next");
            Call(next, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(MyButtonState.MouseOver, next.State);
            Call(next, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(MyButtonState.MouseLeave, next.State);

            HeaderButtonBar bar = HeaderBar(form);
            // The same three x positions as the clicks above. mode is the private field the bar
            // records the hovered button in.
            foreach (var hover in new[] { Tuple.Create(5, ButtonState.MouseMinOver), Tuple.Create(bar.Width / 2, ButtonState.MouseMaxOver), Tuple.Create(bar.Width - 3, ButtonState.MouseCloseOver) })
            {
                Call(bar, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, hover.Item1, 10, 0));
                Assert.Equal(hover.Item2, Field<ButtonState>(bar, "mode"));
            }
            Call(bar, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(ButtonState.MouseLeave, Field<ButtonState>(bar, "mode"));
        }

        [Fact]
        public void ButtonsDrawTheirImageOnce()
        {
            // Half-transparent black over the background halves it once; a second draw would
            // quarter it.
            MyButton button = new MyButton { Size = new System.Drawing.Size(88, 28) };
            // The button's centre pixel before any image is set, used as the reference colour.
            System.Drawing.Color background = Paint(button).GetPixel(44, 14);
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(20, 20);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
            {
                // Alpha 128 black halves each channel once. For example, a G of 200 becomes about
                // 100, while a second draw would give about 50.
                g.Clear(System.Drawing.Color.FromArgb(128, 0, 0, 0));
            }
            button.Image = image;

            System.Drawing.Color pixel = Paint(button).GetPixel(44, 14);

            // The tolerance of ±3 allows for rounding in 128/255 blending. With a G of 200, the
            // accepted range is 97..103.
            Assert.InRange(pixel.G, background.G / 2 - 3, background.G / 2 + 3);
        }

        private static System.Drawing.Bitmap Paint(Control control)
        {
            // Paints into an offscreen bitmap by calling OnPaint directly, so the control never
            // has to be shown.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(control.Width, control.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                Call(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
            }
            return bitmap;
        }

        private static HeaderButtonBar HeaderBar(Form form)
        {
            // Only the form's direct children are searched.
            foreach (Control control in form.Controls)
            {
                if (control is HeaderButtonBar)
                {
                    return (HeaderButtonBar)control;
                }
            }
            // Fails with a clear message instead of a null reference later.
            throw new InvalidOperationException("no HeaderButtonBar");
        }
    }
}
