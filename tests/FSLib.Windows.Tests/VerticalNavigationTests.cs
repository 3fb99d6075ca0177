// VerticalNavigation on a plain control: current-step rules, the painted rows, and the
// designer verb that edits the step list.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FSLib.Windows.Components;
using FSLib.Windows.Components.Designer;
using Xunit;

namespace FSLib.Windows.Tests
{
    public class VerticalNavigationTests
    {
        [Fact]
        public void CurrentStepFollowsRangeListAndEmptyRules()
        {
            VerticalNavigation nav = new VerticalNavigation();
            // With no steps and no attached control, setting index 5 does not take: the index
            // stays 0 and CurrentStep stays null.
            nav.CurrentStepIndex = 5;
            Assert.Equal(0, nav.CurrentStepIndex);
            Assert.Null(nav.CurrentStep);
            // While detached, assigning a step that is not in the list does not throw.
            nav.CurrentStep = new StepInfo();
            StepInfo a = new StepInfo { Name = "a" }, b = new StepInfo { Name = "b" };
            nav.Steps.Add(a);
            nav.Steps.Add(b);
            // With no control attached there is nothing to repaint.
            nav.CurrentStepIndex = 1;
            // Assigning a listed step sets the index to that step's position in Steps, here 0 for
            // a.
            nav.CurrentStep = a;
            Assert.Equal(0, nav.CurrentStepIndex);
            using (Panel panel = new Panel())
            {
                nav.AttachedControl = panel;
                // Once a control is attached, the index is range-checked against Steps, so -1 and
                // Count (2) both throw.
                Assert.Throws<ArgumentOutOfRangeException>(() => nav.CurrentStepIndex = -1);
                Assert.Throws<ArgumentOutOfRangeException>(() => nav.CurrentStepIndex = 2);
                nav.CurrentStepIndex = 1;
                Assert.Same(b, nav.CurrentStep);
                // A step counts as listed only if it is the same instance. A new StepInfo that
                // also has the name "b" is rejected.
                Assert.Throws<ArgumentException>(() => nav.CurrentStep = new StepInfo { Name = "b" });
                nav.CurrentStep = a;
                Assert.Equal(0, nav.CurrentStepIndex);
            }
        }

        [Fact]
        public void PaintsDoneCurrentAndPendingRowsInTheirColours()
        {
            using (Panel panel = new Panel { Size = new Size(200, 200), BackColor = Color.Black })
            using (Bitmap bmp = new Bitmap(200, 200))
            {
                Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
                // Every box and text colour is distinct and differs from the black background, so
                // each coloured pixel shows which element painted it.
                VerticalNavigation nav = new VerticalNavigation(panel)
                {
                    StartLocation = new Point(10, 10), HorizonSpacing = 30, BoxSize = 14, TextFont = font, CurrentTextFont = font,
                    PostedBoxColor = Color.Red, CurrentBoxColor = Color.Lime, LinkBoxColor = Color.Blue,
                    PostedTextColor = Color.Yellow, CurrentTextColor = Color.Cyan, ScheduleTextColor = Color.Magenta
                };
                // Identical names give each row the same text. Index 1 makes row 0 posted, row 1
                // current and row 2 pending.
                foreach (string name in new[] { "HHH", "HHH", "HHH" }) nav.Steps.Add(new StepInfo { Name = name });
                nav.CurrentStepIndex = 1;
                panel.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 200));

                // Runs of colour down the box column, with the background dropped.
                List<Color> runs = new List<Color>();
                List<int> tops = new List<int>();
                for (int y = 0; y < 200; y++)
                {
                    // x = 17 lies inside the box column, which runs from StartLocation.X 10 to 10
                    // + BoxSize 14. A run starts at each non-black pixel whose colour differs from
                    // the pixel above it.
                    Color c = bmp.GetPixel(17, y);
                    if (c.ToArgb() != Color.Black.ToArgb() && (y == 0 || bmp.GetPixel(17, y - 1) != c))
                    {
                        runs.Add(c);
                        tops.Add(y);
                    }
                }
                // Exactly four runs are expected, top to bottom: the red posted box, two blue link
                // boxes, then the lime current box. The pending row adds no run in this column.
                Assert.Equal(new[] { Color.Red, Color.Blue, Color.Blue, Color.Lime }.Select(c => c.ToArgb()), runs.Select(c => c.ToArgb()));
                // The pitch is the distance from row 0's box top to row 1's box top, since tops[3]
                // is the lime box.
                int pitch = tops[3] - tops[0];
                Color[] text = { Color.Yellow, Color.Cyan, Color.Magenta };
                for (int row = 0; row < 3; row++)
                {
                    // Each row's text colour is searched in a band one pitch high, starting 4 px
                    // above that row's box top, over x from 40 to 189. For example, row 2's band
                    // starts at tops[0] + 2 * pitch - 4.
                    int top = tops[0] + row * pitch - 4;
                    Assert.Contains(text[row].ToArgb(), Enumerable.Range(top, pitch).SelectMany(
                        y => Enumerable.Range(40, 150).Select(x => bmp.GetPixel(x, y).ToArgb())));
                }

                // A zero link box size stays zero beside an odd box size.
                nav.LinkBoxSize = 0;
                nav.BoxSize = 101;
                panel.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 200));
                // Painting with a zero LinkBoxSize and an odd BoxSize of 101 must leave
                // LinkBoxSize at 0.
                Assert.Equal(0, nav.LinkBoxSize);
            }
        }

        [Fact]
        public void DesignerVerbEditsStepsAndRepaints()
        {
            using (Form host = new Form())
            using (VerticalNavigationDesigner designer = new VerticalNavigationDesigner())
            using (Timer timer = new Timer { Interval = 50 })
            {
                StepInfo a = new StepInfo { Name = "a" }, b = new StepInfo { Name = "b" };
                VerticalNavigation nav = new VerticalNavigation(host);
                nav.Steps.Add(a);
                nav.Steps.Add(b);
                host.Show();
                // Pending paint messages are handled before the Invalidated counter is hooked up,
                // so the startup paint is not counted.
                Application.DoEvents();
                int repaints = 0;
                host.Invalidated += (s, e) => repaints++;
                string title = null;
                timer.Tick += (s, e) =>
                {
                    // Every 50 ms the timer looks for any open form other than the host, which is
                    // the collection editor once the verb has opened it.
                    Form editor = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != host);
                    if (editor == null) return;
                    timer.Stop();
                    title = editor.Text;
                    foreach (string text in new[] { "Remove", "OK" })
                        editor.Controls.OfType<Button>().First(x => x.Text == text).PerformClick();
                    // The count is reset after OK, so only invalidations from closing the editor
                    // onward are counted.
                    repaints = 0;
                };
                designer.Initialize(nav);
                timer.Start();
                // The asserts that follow rely on Invoke returning only after the tick handler has
                // clicked Remove and OK, which drops one of the two steps.
                designer.Verbs[0].Invoke();
                Assert.Equal("StepCollection Collection Editor", title);
                Assert.Single(nav.Steps);
                Assert.True(repaints > 0);
            }
        }
    }
}
