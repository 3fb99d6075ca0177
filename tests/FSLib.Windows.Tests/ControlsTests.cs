/*
 * The remaining controls run under Xvfb: ProgressBar states, DockIcon animation, FolderSelector,
 * GradientBanner painting, the image list-view sub-item and the AVI file editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FSLib.Windows.Controls;
using Xunit;
using ProgressBar = FSLib.Windows.Controls.ProgressBar;

namespace FSLib.Windows.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Finds an instance method, public or not, by name and invokes it. GetMethod returns null
        /// for a missing name and throws for an overloaded one, so the name must be unique on the
        /// runtime type.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(o, args);
        }

        /// <summary>
        /// Only non-public instance fields are searched, and private fields of base classes are not
        /// found this way, so the field must be declared on the object's own class.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void ProgressStateSendsSetStateAfterResetAndAgainOnPaint()
        {
            using (Form f = new Form())
            {
                ProgressBar bar = new ProgressBar();
                f.Controls.Add(bar);
                f.Show();
                Application.DoEvents();
                // Only lines for this bar's handle with msg=0x410 count. The handle is printed in
                // lower-case hex to match the log format.
                string prefix = "SendMessage hwnd=0x" + bar.Handle.ToInt64().ToString("x") + " msg=0x410 wParam=";
                // Keeps the first character after "wParam=" from each matching line, so each state
                // value is assumed to be one digit.
                Func<string[], string> states = log => string.Join("", log.Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length, 1)));

                // Each assignment sends 1 first and then the new state's value: Error gives "12",
                // Paused gives "13", and Normal gives "11", for "121311" in all.
                Assert.Equal("121311", states(StubLog.Capture(() =>
                {
                    bar.ProgressState = ProgressBar.States.Error;
                    bar.ProgressState = ProgressBar.States.Paused;
                    bar.ProgressState = ProgressBar.States.Normal;
                })));
                // Set outside the capture so that only the repaint below is logged.
                bar.ProgressState = ProgressBar.States.Paused;
                // Invalidate plus Update forces a synchronous paint, and that paint resends the
                // current state (3) alone, with no leading 1.
                Assert.Equal("3", states(StubLog.Capture(() => { bar.Invalidate(); bar.Update(); })));
            }
        }

        // Raises a protected mouse handler and pumps until the animation timer has stopped.
        static void Animate(DockIcon icon, string handler)
        {
            Call(icon, handler, EventArgs.Empty);
            // The animation runs on a System.Timers.Timer held in the private "_timer" field, and
            // the loop watches its Enabled flag.
            System.Timers.Timer timer = (System.Timers.Timer)Field(icon, "_timer");
            Stopwatch sw = Stopwatch.StartNew();
            // DoEvents is pumped while the timer runs, with a 3-second cap so that an animation
            // that never stops ends the loop.
            while (timer.Enabled && sw.ElapsedMilliseconds < 3000)
                Application.DoEvents();
        }

        [Fact]
        public void DockIconGrowsShrinksAndPulsesAroundItsAnchoredCorner()
        {
            using (Form f = new Form())
            {
                DockIcon icon = new DockIcon { ImageAnchor = AnchorStyles.Right | AnchorStyles.Bottom, Location = new Point(100, 100) };
                List<int> sizes = new List<int>();
                // Records the height after every resize, so each list below is the sequence of
                // animation frames.
                icon.SizeChanged += (s, e) => sizes.Add(icon.Height);
                int clicks = 0;
                icon.IconClick += (s, e) => clicks++;
                f.ClientSize = new Size(300, 300);
                f.Controls.Add(icon);
                f.Show();

                Animate(icon, "OnMouseEnter");
                // Range(25, 8) doubled gives 50, 52, … 64: on hover the icon grows from 48 to 64
                // in steps of 2.
                Assert.Equal(Enumerable.Range(25, 8).Select(i => i * 2), sizes);
                // The right and bottom edges stay at 148 (100 + 48 = 84 + 64), because the icon
                // grows away from its anchored corner.
                Assert.Equal(new Rectangle(84, 84, 64, 64), icon.Bounds);

                sizes.Clear();
                Animate(icon, "OnClick");
                // A click pulses the hovered 64-pixel icon down to 54 and back to 64 in steps of
                // 2, and raises IconClick once.
                Assert.Equal(new[] { 62, 60, 58, 56, 54, 56, 58, 60, 62, 64 }, sizes);
                Assert.Equal(1, clicks);

                icon.HoverImageResize = 0;
                sizes.Clear();
                Animate(icon, "OnClick");
                // With HoverImageResize at 0 a click changes no size, and the unchanged click
                // count shows that IconClick is not raised either.
                Assert.Empty(sizes);
                Assert.Equal(1, clicks);

                icon.HoverImageResize = 4;
                Animate(icon, "OnClick");
                // With HoverImageResize at 4 the pulse goes up to 68 and back, and the click is
                // raised again.
                Assert.Equal(new[] { 66, 68, 66, 64 }, sizes);
                Assert.Equal(2, clicks);

                Animate(icon, "OnMouseLeave");
                // Leaving restores the 48x48 size at the original location.
                Assert.Equal(new Rectangle(100, 100, 48, 48), icon.Bounds);
            }
        }

        // Clicks the browse button; a timer accepts the folder dialog, which opens on /tmp.
        static void Browse(FolderSelector fs)
        {
            ((FolderBrowserDialog)Field(fs, "fbd")).SelectedPath = "/tmp";
            // This is a Windows Forms timer, so its ticks run on the UI thread inside the modal
            // dialog's message loop.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Text == "Browse For Folder");
                // The dialog may not be open yet on an early tick; the timer keeps polling until
                // it is.
                if (dialog == null) return;
                // Disposing stops the timer first, so OK is clicked only once.
                t.Dispose();
                dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
            t.Start();
            ((Button)fs.Controls["btnBrowser"]).PerformClick();
        }

        [Fact]
        public void FolderSelectorPassesTheChosenPathThroughSelectedPathChanged()
        {
            using (Form f = new Form())
            {
                FolderSelector fs = new FolderSelector { SelectedPath = "/old" };
                f.Controls.Add(fs);
                f.Show();
                fs.Size = new Size(300, 50);
                // The requested height of 50 is overridden to 21; the width is kept.
                Assert.Equal(new Size(300, 21), fs.Size);

                string offered = null;
                // The handler records the proposed path and vetoes it with Valid = false, so
                // SelectedPath stays "/old".
                FolderSelector.SelectedPathChangedHandler reject = (s, e) => { offered = e.SelectedPath; e.Valid = false; };
                fs.SelectedPathChanged += reject;
                Browse(fs);
                Assert.Equal("/tmp", offered);
                Assert.Equal("/old", fs.SelectedPath);

                fs.SelectedPathChanged -= reject;
                // The handler replaces the offered path, and the replacement is what gets stored.
                fs.SelectedPathChanged += (s, e) => e.SelectedPath = "/replaced";
                Browse(fs);
                Assert.Equal("/replaced", fs.SelectedPath);
            }
        }

        static Bitmap Solid(int w, int h, Color c)
        {
            Bitmap b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
            return b;
        }

        // Bounding box of the pixels near colour c.
        static Rectangle Box(Bitmap b, Color c)
        {
            // Counts a pixel as matching when the absolute differences of its R, G and B channels
            // add up to 60 or less, so anti-aliased edges are included. For example, (20, 235, 10)
            // matches Lime, since 20 + 20 + 10 = 50.
            return Box(b, p => Math.Abs(p.R - c.R) + Math.Abs(p.G - c.G) + Math.Abs(p.B - c.B) <= 60);
        }

        // Bounding box of the pixels that match; empty when none do.
        internal static Rectangle Box(Bitmap b, Func<Color, bool> match)
        {
            // x1 = -1 marks "nothing matched yet"; the min and max values only move when a
            // matching pixel is found.
            int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                {
                    if (!match(b.GetPixel(x, y))) continue;
                    x0 = Math.Min(x0, x); y0 = Math.Min(y0, y); x1 = Math.Max(x1, x); y1 = Math.Max(y1, y);
                }
            // The stored maxima are inclusive pixel indices, hence the +1. A single match at (3,
            // 4) gives the rectangle (3, 4, 1, 1).
            return x1 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
        }

        [Fact]
        public void GradientBannerPaintsGradientTextImageAndBorderWhereAligned()
        {
            using (Form f = new Form())
            {
                // Every painted element gets its own distinct colour so that Box can locate each
                // one separately.
                GradientBanner b = new GradientBanner(Color.Red, Color.Blue)
                {
                    Dock = DockStyle.None, Size = new Size(400, 60), TextColor = Color.Lime, BriefText = "brief text", BriefTextFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Pixel),
                    BriefTextColor = Color.Aqua, TextAlign = GradientBanner.TextAlignType.TopLeft, HeadImage = Solid(20, 20, Color.Yellow),
                    BottomBorderHeight = 2, BottomBorderColor = Color.Black
                };
                f.Controls.Add(b);
                f.Show();
                Bitmap bmp = new Bitmap(400, 60);
                b.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 60));
                // Pure red at the left edge and near-pure blue at the right edge show a horizontal
                // gradient from the first colour to the second.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(0, 30).ToArgb());
                Assert.True(bmp.GetPixel(399, 30).B > 250 && bmp.GetPixel(399, 30).R < 5);
                Rectangle title = Box(bmp, Color.Lime), brief = Box(bmp, Color.Aqua);
                Assert.InRange(title.Left, 5, 10);
                Assert.InRange(title.Top, 5, 15);
                Assert.InRange(title.Right, 40, 200);
                // The brief text starts 18 to 30 pixels to the right of the title's left edge.
                Assert.InRange(brief.Left, title.Left + 18, title.Left + 30);
                Assert.True(brief.Top >= title.Bottom - 2);
                // With left-aligned text the head image sits on the right: x = 400 - 20 - 10 =
                // 370, and y = (60 - 20) / 2 = 20 centres it.
                Assert.Equal(new Rectangle(370, 20, 20, 20), Box(bmp, Color.Yellow));
                // Setting the border height and colour alone draws no border; it only appears
                // after ShowBottomBorder is set below.
                Assert.Equal(Rectangle.Empty, Box(bmp, Color.Black));

                b.TextAlign = GradientBanner.TextAlignType.BottomRight;
                b.ShowBottomBorder = true;
                // Drawing again over the same bitmap repaints every pixel, so nothing from the
                // first drawing remains.
                b.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 60));
                title = Box(bmp, Color.Lime);
                brief = Box(bmp, Color.Aqua);
                Assert.InRange(title.Right, 360, 395);
                Assert.InRange(brief.Left, title.Left + 18, title.Left + 30);
                Assert.InRange(brief.Bottom, 45, 55);
                // With right-aligned text the head image moves to the left side, 5 pixels from the
                // edge, and stays vertically centred.
                Assert.Equal(new Rectangle(5, 20, 20, 20), Box(bmp, Color.Yellow));
                // The border covers the full width in the last two rows: 60 - 2 = 58.
                Assert.Equal(new Rectangle(0, 58, 400, 2), Box(bmp, Color.Black));

                // The designer saves any alignment but the constructor's MiddleLeft.
                b.TextAlign = GradientBanner.TextAlignType.MiddleCenter;
                Assert.True(TypeDescriptor.GetProperties(b)["TextAlign"].ShouldSerializeValue(b));
            }
        }

        [Fact]
        public void MultipleImagesSubItemDrawsCentredImagesInOwnerDrawnListView()
        {
            using (Form f = new Form())
            {
                Image on = Solid(2, 2, Color.White), off = Solid(2, 2, Color.Gray);
                EXBoolColumnHeader header = new EXBoolColumnHeader("Imgs", on, off, 120);
                ListView lv = new ListView { View = View.Details, OwnerDraw = true, Size = new Size(300, 100) };
                lv.Columns.Add(new EXColumnHeader("Name", 60));
                lv.Columns.Add(header);
                ListViewItem item = new ListViewItem("a");
                // The sub-item holds two images of different sizes (8x8 and 10x6) so that both
                // their spacing and their centring can be measured.
                item.SubItems.Add(new EXMultipleImagesListViewSubItem(new List<Image> { Solid(8, 8, Color.Red), Solid(10, 6, Color.Lime) }));
                lv.Items.Add(item);
                Rectangle bounds = Rectangle.Empty;
                int next = 0;
                lv.DrawColumnHeader += (s, e) => e.DrawDefault = true;
                lv.DrawSubItem += (s, e) =>
                {
                    // Only the library's sub-items are drawn by hand; DoDraw paints them from the
                    // given x and returns the x where the next content would start.
                    EXListViewSubItemAB sub = e.SubItem as EXListViewSubItemAB;
                    if (sub == null) return;
                    bounds = e.Bounds;
                    next = sub.DoDraw(e, e.Bounds.X, (EXColumnHeader)e.Header);
                };
                f.Controls.Add(lv);
                f.Show();
                Application.DoEvents();
                Bitmap bmp = new Bitmap(300, 100);
                // CopyFromScreen reads the real display, so the form must be shown and not covered
                // when this runs.
                using (Graphics g = Graphics.FromImage(bmp))
                    g.CopyFromScreen(lv.PointToScreen(Point.Empty), Point.Empty, bmp.Size);

                int mid = bounds.Y + bounds.Height / 2;
                // Each image is centred on the row's middle: the red 8x8 image starts at mid - 4,
                // and the lime image, 6 pixels high, at mid - 3.
                Assert.Equal(new Rectangle(bounds.X, mid - 4, 8, 8), Box(bmp, Color.Red));
                // The second image starts 10 pixels in: 8 for the first image plus a 2-pixel gap.
                Assert.Equal(new Rectangle(bounds.X + 10, mid - 3, 10, 6), Box(bmp, Color.Lime));
                // The returned x is 22 past the start: 8 + 2 + 10 + 2, so a 2-pixel gap also
                // follows the last image.
                Assert.Equal(bounds.X + 22, next);
                Assert.Equal("Name", lv.Columns[0].Text);
                Assert.Equal(60, lv.Columns[0].Width);
                Assert.Equal("Imgs", header.Text);
                Assert.Equal(120, header.Width);
                Assert.Same(on, header.TrueImage);
                Assert.Same(off, header.FalseImage);
            }
        }

        public class Animation
        {
            /// <summary>
            /// Attaching the editor to a property of this nested class lets TypeDescriptor return
            /// an AVIFileEditor instance for the test.
            /// </summary>
            [Editor(typeof(FSLib.Windows.Controls.Animation.AVIFileEditor), typeof(UITypeEditor))]
            public string File { get; set; }
        }

        // Mono's FileNameEditor.EditValue is not implemented, so the dialog set-up is called directly.
        [Fact]
        public void AviFileEditorSetsUpTheOpenFileDialogForAnimations()
        {
            UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(typeof(Animation))["File"].GetEditor(typeof(UITypeEditor));
            // The editor asks for a modal dialog even when the context is null.
            Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(null));
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // InitializeDialog is protected, so it is reached through reflection and given a
                // real dialog to configure.
                Call(editor, "InitializeDialog", dialog);
                Assert.Equal("打开动画文件", dialog.Title);
                Assert.Equal("AVI Files|*.avi|All Files|*.*", dialog.Filter);
                Assert.True(dialog.CheckFileExists);
            }
        }
    }
}
