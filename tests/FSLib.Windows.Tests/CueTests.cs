// CueProvider and CueInfo on real controls: the native cue banner message, owner-draw
// registration with CueOwnerDrawMessageFilter, and the watermark as read back from the X screen.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FSLib.Windows.Components;
using Xunit;

namespace FSLib.Windows.Tests
{
    public class CueTests
    {
        // EM_SETCUEBANNER lines as: hwnd=0x<hex> wParam=<n> text="<text>".
        static string[] Banners(Action action)
        {
            // The pointer in lParam differs from run to run, so it is stripped along with the
            // fixed prefix and message code.
            return StubLog.Capture(action).Where(l => l.Contains("msg=0x1501"))
                .Select(l => Regex.Replace(l, "^SendMessage | msg=0x1501| lParam=0x[0-9a-f]+", "")).ToArray();
        }

        // Hands the filter a WM_PAINT as Application.Run would (Mono's DoEvents skips message
        // filters); true when it drew the watermark.
        static bool Paint(IntPtr handle)
        {
            Message m = Message.Create(handle, 0xF, IntPtr.Zero, IntPtr.Zero);
            // The filter is a single shared instance, and every registered control is painted
            // through it.
            return CueOwnerDrawMessageFilter.MessageFilter.PreFilterMessage(ref m);
        }

        // Bounding box of the control's on-screen pixels that match; empty when none do.
        static Rectangle Find(Control c, Func<Color, bool> match)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            // Captures the control's area from the screen, so the control must be visible and not
            // covered.
            using (Graphics g = Graphics.FromImage(bmp)) g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
            return ControlsTests.Box(bmp, match);
        }

        [Fact]
        public void NativeCueSendsTextAndHideOnFocusFlag()
        {
            using (Form form = new Form())
            {
                TextBox box = new TextBox();
                form.Controls.Add(box);
                CueProvider provider = new CueProvider();
                CueInfo cue = new CueInfo(true, "Name...");

                // The cue is set before the handle exists; the banner is still sent once, when
                // Show creates the handle.
                string[] sent = Banners(() => { provider.SetCue(box, cue); form.Show(); });
                Func<int, string, string[]> banner = (w, t) => new[] { string.Format("hwnd=0x{0:x} wParam={1} text=\"{2}\"", box.Handle.ToInt64(), w, t) };

                // wParam is 0 while HideOnFocus is true at first, and becomes 1 once the cue is
                // asked to stay visible under focus.
                Assert.Equal(banner(0, "Name..."), sent);
                Assert.Equal(banner(1, "Name..."), Banners(() => cue.HideOnFocus = false));
                // An empty Text is sent as a single space, not as an empty string.
                Assert.Equal(banner(1, " "), Banners(() => cue.Text = ""));
                cue.Text = "b";
                // A CueInfo that is already attached to one control cannot be attached to another.
                Assert.Throws<InvalidOperationException>(() => provider.SetCue(new TextBox(), cue));
                // Disabling the provider clears the banner by sending empty text while keeping the
                // current wParam.
                Assert.Equal(banner(1, ""), Banners(() => provider.Enabled = false));
            }
        }

        [Fact]
        public void OwnerDrawRegistersUntilDetachedOrDisposedAndDrawsOnEmptyControls()
        {
            using (Form form = new Form())
            {
                TextBox box = new TextBox();
                ListBox list = new ListBox();
                ListView view = new ListView();
                form.Controls.AddRange(new Control[] { box, list, view });
                form.Show();
                CueProvider provider = new CueProvider();
                CueInfo listCue = new CueInfo(true, "none");
                // Owner-drawn cues send no banner, and neither do cues on the ListBox or ListView,
                // even one created in native mode.
                Assert.Empty(Banners(() =>
                {
                    provider.SetCue(box, new CueInfo(false) { Text = "type" });
                    provider.SetCue(list, listCue);
                    provider.SetCue(view, new CueInfo(true, "none"));
                }));
                listCue.UseWin32Behavior = true;
                // Native behaviour cannot be turned on for a ListBox cue; the assignment is
                // ignored rather than rejected.
                Assert.False(listCue.UseWin32Behavior);

                // An empty ListView gets the watermark drawn.
                Assert.True(Paint(view.Handle));
                box.Text = "abc";
                list.Items.Add(1);
                view.Items.Add("1");
                // The || stops at the first true result, so this passes only if none of the three
                // controls, now holding content, is drawn.
                Assert.False(Paint(box.Handle) || Paint(list.Handle) || Paint(view.Handle));
                // A CheckShouldDisplay handler can force the watermark to be drawn even though the
                // box holds text.
                provider.GetCue(box).CheckShouldDisplay += (s, e) => e.ShouldDisplay = true;
                Assert.True(Paint(box.Handle));

                list.Items.Clear();
                // Passing null detaches the cue, so the empty list is no longer drawn.
                provider.SetCue(list, null);
                Assert.False(Paint(list.Handle));
                IntPtr boxHandle = box.Handle;
                form.Dispose();
                // The handle is saved before Dispose, because reading Handle afterwards is not
                // possible; disposal also unregisters the box.
                Assert.False(Paint(boxHandle));
                // With no controls left registered, the filter is no longer registered with the
                // application.
                Assert.False(CueOwnerDrawMessageFilter.MessageFilter.IsRegistered);
            }
        }

        [Fact]
        public void OwnerDrawCuesArePaintedByTheMessageLoop()
        {
            using (Form form = new Form())
            {
                Control[] boxes = { new TextBox(), new ListBox { Top = 30 } };
                form.Controls.AddRange(boxes);
                CueProvider provider = new CueProvider();
                foreach (Control box in boxes)
                    provider.SetCue(box, new CueInfo(false) { Text = "WWW", WaterMarkColor = Color.Blue, Opacity = 100 });
                Rectangle[] found = null;
                // This timer ticks inside Application.Run, so the filter has already handled real
                // WM_PAINT messages before the screen is sampled 1.5 seconds in.
                Timer timer = new Timer { Interval = 1500 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    found = boxes.Select(c => Find(c, p => p.B > 200 && p.R < 60)).ToArray();
                    form.Close();
                };
                timer.Start();
                // Closes a loop that never gets to the timer, so that the test fails and does not hang.
                using (new System.Threading.Timer(_ => form.BeginInvoke(new Action(form.Close)), null, 15000, -1))
                    Application.Run(form);
                Assert.NotNull(found);
                // Every control must show some of the watermark's blue.
                Assert.DoesNotContain(Rectangle.Empty, found);
            }
        }

        [Fact]
        public void WatermarkIsDrawnWithAlignmentPaddingOpacityAndImage()
        {
            using (Form form = new Form())
            {
                // With no border and Multiline set, the 200x30 box has no frame, so padding and
                // alignment map straight to pixel offsets.
                TextBox box = new TextBox { Multiline = true, BorderStyle = BorderStyle.None, Size = new Size(200, 30) };
                form.Controls.Add(box);
                form.Show();
                CueInfo cue = new CueInfo(false) { Text = "WW", WaterMarkColor = Color.Blue, Opacity = 100, Alignment = ContentAlignment.BottomRight, Padding = new Padding(0, 0, 4, 2) };
                new CueProvider().SetCue(box, cue);
                // solidBlue accepts only near-full blue (R < 60). blue allows R up to 230, so it
                // also accepts blue blended at half opacity over a light background, roughly (127,
                // 127, 255).
                Func<Color, bool> solidBlue = p => p.B > 200 && p.R < 60, blue = p => p.B > 200 && p.R < 230, red = p => p.R > 200 && p.G < 50;

                Paint(box.Handle);
                Rectangle text = Find(box, solidBlue);
                // Bottom-right alignment with right padding 4 and bottom padding 2 puts the text's
                // right edge at most at 196 (200 - 4) and its bottom edge at most at 28 (30 - 2).
                Assert.True(text.Right > 190 && text.Right <= 196 && text.Bottom > 22 && text.Bottom <= 28, text.ToString());

                cue.Opacity = 50;
                Paint(box.Handle);
                // At Opacity 50 no pixel is solid blue any more, yet blended blue is still drawn.
                Assert.Equal(Rectangle.Empty, Find(box, solidBlue));
                Assert.NotEqual(Rectangle.Empty, Find(box, blue));

                Bitmap image = new Bitmap(8, 8);
                using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.Red);
                cue.Opacity = 100;
                cue.WaterMarkImage = image;
                Paint(box.Handle);
                Rectangle drawn = Find(box, red);
                text = Find(box, solidBlue);
                Assert.Equal(new Size(8, 8), drawn.Size);
                // The image keeps its own 8x8 size and is placed before the text with at least a
                // 5-pixel gap, while the text still ends inside the right padding.
                Assert.True(drawn.Right + 5 <= text.Left && text.Right <= 196, drawn + " " + text);

                cue.Alignment = ContentAlignment.TopLeft;
                cue.Padding = new Padding(7, 3, 0, 0);
                cue.TextImageAlign = TextImageRelation.TextBeforeImage;
                cue.WaterMarkImageSize = new Size(6, 6);
                Paint(box.Handle);
                drawn = Find(box, red);
                text = Find(box, solidBlue);
                Assert.Equal(new Size(6, 6), drawn.Size);
                // TextBeforeImage puts the text first, WaterMarkImageSize scales the image to 6x6,
                // and the text starts at the new left and top padding (7, 3).
                Assert.True(text.Left >= 7 && text.Left <= 9 && text.Top >= 3 && text.Right + 5 <= drawn.Left, drawn + " " + text);
            }
        }

        [Fact]
        public void LayoutAndOpacityAreCheckedAndNativeModeShowsOnlyItsProperties()
        {
            CueInfo cue = new CueInfo(true, "x");
            foreach (TextImageRelation bad in new[] { TextImageRelation.Overlay, TextImageRelation.ImageAboveText, TextImageRelation.TextAboveImage })
                Assert.Throws<InvalidOperationException>(() => cue.TextImageAlign = bad);
            cue.TextImageAlign = TextImageRelation.TextBeforeImage;
            Assert.Throws<ArgumentOutOfRangeException>(() => cue.Opacity = -1);
            Assert.Throws<ArgumentOutOfRangeException>(() => cue.Opacity = 101);
            cue.Opacity = 0;
            // Both 0 and 100 are accepted, so the valid range is 0 to 100 inclusive.
            cue.Opacity = 100;

            // Lists the names of the browsable properties in sorted order, as a property grid
            // would see them.
            Func<string[]> shown = () => TypeDescriptor.GetProperties(cue, new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(p => p).ToArray();
            Assert.Equal(new[] { "HideOnFocus", "Text", "UseWin32Behavior" }, shown());
            cue.UseWin32Behavior = false;
            // Switching to owner-draw mode exposes the drawing properties as well.
            Assert.Contains("Opacity", shown());
            Assert.Contains("WaterMarkImage", shown());
        }
    }
}
