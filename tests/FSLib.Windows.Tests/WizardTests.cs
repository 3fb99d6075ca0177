// Wizard and WizardWithBanner driven through real WizardPageBase pages: buttons, page events,
// banner texts and the navigation panel.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FSLib.Windows.Components;
using FSLib.Windows.Controls;
using FSLib.Windows.Dialogs;
using Xunit;

namespace FSLib.Windows.Tests
{
    public class WizardTests
    {
        internal class Page : WizardPageBase
        {
            public bool CanNext = true, CanPrev = true, CanCancel = true;
            public string Entry;
            public int Finished, Cancelled;

            public Page(string name) { StepInfo = new StepInfo { Name = name }; }
            public override bool CheckCanNext() { return CanNext; }
            public override bool CheckCanPrev() { return CanPrev; }
            public override bool CheckCanCancel() { return CanCancel; }
            public override object GoNext() { return "n" + StepInfo.Name; }
            public override object GoPrev() { return "p" + StepInfo.Name; }
            public override void ShowFromNext(object param) { Entry = "next:" + param; }
            public override void ShowFromPrev(object param) { Entry = "prev:" + param; }
            public override void ShowFromJump(object param) { Entry = "jump:" + param; }
            public override void Finish() { Finished++; }
            public override void Cancel() { Cancelled++; }
            public void ReqNext() { OnRequestGoNext(); }
            public void ReqPrev() { OnRequestGoPrev(); }
            public void ReqCancel() { OnRequestCancel(); }
            public void ReqJump(int index) { OnRequestJumpPage(new PageJumpEventArgs(index)); }
            public void NextChanged() { OnNextEnabledChanged(); }
            public void PrevChanged() { OnPrevEnabledChanged(); }
            public void CancelChanged() { OnCancelEnabledChagned(); }
        }

        // Adds three pages, runs beforeShow, then shows the wizard.
        private static T Open<T>(T w, out Page[] p, Action<Page[]> beforeShow = null) where T : Wizard
        {
            // Pages are named A, B and C, so handed-on data such as "nA" shows which page produced
            // it.
            p = new[] { new Page("A"), new Page("B"), new Page("C") };
            w.AppText = "App";
            foreach (Page page in p) w.AddStep(page);
            if (beforeShow != null) beforeShow(p);
            w.Show();
            Application.DoEvents();
            return w;
        }

        private static Button Btn(Wizard w, string name)
        {
            // The button is read from a non-public instance field declared on Wizard, looked up by
            // the given name.
            return (Button)typeof(Wizard).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w);
        }

        [Fact]
        public void ButtonsMoveHandDataOnAndFinish()
        {
            Page[] p;
            Wizard w = new Wizard { FooterText = "form foot" };
            using (Open(w, out p))
            {
                Button next = Btn(w, "btnNext"), prev = Btn(w, "btnPrev");
                p[1].FooterText = "foot B";
                Assert.True(p[0].Visible);
                // The first page is entered through ShowFromPrev with no data, so Entry is "prev:"
                // with an empty parameter.
                Assert.Equal("prev:", p[0].Entry);
                // The title is AppText, " - " and the step name. The form's FooterText is replaced
                // by the page's footer, which is empty for A.
                Assert.Equal("App - A", w.Text);
                Assert.Equal("", w.FooterText);
                Assert.False(prev.Enabled);

                next.PerformClick();
                Assert.Equal(1, w.CurrentStepIndex);
                Assert.Equal(1, w.Nav.CurrentStepIndex);
                // Moving forward enters B through ShowFromPrev with A's GoNext result "nA". The
                // Next button then shows its middle-page label.
                Assert.Equal("prev:nA", p[1].Entry);
                Assert.Equal("App - B", w.Text);
                Assert.Equal("foot B", w.FooterText);
                Assert.Equal("前进", next.Text);

                p[1].CanNext = p[1].CanPrev = false;
                next.PerformClick();
                prev.PerformClick();
                // When B's CanNext and CanPrev return false, both clicks are ignored and the index
                // stays at 1.
                Assert.Equal(1, w.CurrentStepIndex);
                p[1].CanPrev = true;
                prev.PerformClick();
                // Going back hands B's GoPrev result "pB" to A.ShowFromNext, and PageData keeps
                // the last data handed on.
                Assert.Equal("next:pB", p[0].Entry);
                Assert.Equal("pB", w.PageData);

                p[1].CanNext = true;
                next.PerformClick();
                next.PerformClick();
                Assert.Equal(2, w.Nav.CurrentStepIndex);
                // On the last page the Next button shows a different label, and clicking it calls
                // Finish once on each of the three pages. PageData becomes C's "nC", and the
                // dialog closes with OK.
                Assert.Equal("完成", next.Text);
                next.PerformClick();
                Assert.All(p, x => Assert.Equal(1, x.Finished));
                Assert.Equal("nC", w.PageData);
                Assert.Equal(DialogResult.OK, w.DialogResult);
                Assert.False(w.Visible);
            }
        }

        [Fact]
        public void CancelButtonAndRequestCancelCancelEveryPage()
        {
            // Cancelling is tried once from the Cancel button and once from page A's own request.
            // Both must call Cancel once on every page.
            foreach (bool fromPage in new[] { false, true })
            {
                Page[] p;
                using (Wizard w = Open(new Wizard(), out p))
                {
                    if (fromPage) p[0].ReqCancel(); else Btn(w, "btnCancel").PerformClick();
                    Assert.All(p, x => Assert.Equal(1, x.Cancelled));
                    Assert.Equal(DialogResult.Cancel, w.DialogResult);
                    Assert.False(w.Visible);
                }
            }
        }

        [Fact]
        public void PageEventsMoveJumpSetButtonsAndFinish()
        {
            Page[] p;
            using (Wizard w = Open(new Wizard(), out p))
            {
                // A previous-page request on the first page is ignored.
                p[0].ReqPrev();
                Assert.Equal(0, w.CurrentStepIndex);
                p[0].ReqNext();
                Assert.Equal("prev:nA", p[1].Entry);
                p[1].ReqPrev();
                Assert.Equal("next:pB", p[0].Entry);
                // A jump request from A to index 2 enters C through ShowFromJump with A's GoNext
                // data "nA".
                p[0].ReqJump(2);
                Assert.Equal(2, w.CurrentStepIndex);
                Assert.Equal("jump:nA", p[2].Entry);

                Button next = Btn(w, "btnNext"), prev = Btn(w, "btnPrev"), cancel = Btn(w, "btnCancel");
                p[2].CanNext = p[2].CanPrev = p[2].CanCancel = false;
                // Each …Changed event re-reads only its matching Check method. After NextChanged
                // only Next is disabled, PrevChanged then also disables Prev, and CancelChanged
                // disables Cancel.
                p[2].NextChanged();
                Assert.Equal(new[] { false, true, true }, new[] { next.Enabled, prev.Enabled, cancel.Enabled });
                p[2].PrevChanged();
                Assert.Equal(new[] { false, false, true }, new[] { next.Enabled, prev.Enabled, cancel.Enabled });
                p[2].CancelChanged();
                Assert.False(cancel.Enabled);

                // A next request from the last page finishes the wizard just as the Next button
                // does.
                p[2].ReqNext();
                Assert.All(p, x => Assert.Equal(1, x.Finished));
                Assert.Equal(DialogResult.OK, w.DialogResult);
            }
        }

        [Fact]
        public void StepSetBeforeShowingIsShownWithItsButtons()
        {
            Page[] p;
            Wizard w = new Wizard();
            // Setting the index to 1 before Show makes B the first page shown, with all three
            // buttons enabled.
            using (Open(w, out p, x => w.CurrentStepIndex = 1))
            {
                Assert.True(p[1].Visible);
                Assert.All(new[] { "btnNext", "btnPrev", "btnCancel" }, b => Assert.True(Btn(w, b).Enabled));
            }
        }

        [Fact]
        public void ShowNavigationShowsAndHidesTheLeftPanel()
        {
            Page[] p;
            using (Wizard w = Open(new Wizard(), out p))
            {
                // The navigation panel is the attached control of Nav. ShowNavigation starts true
                // and toggles that control's Visible.
                Assert.True(w.ShowNavigation);
                Assert.True(w.Nav.AttachedControl.Visible);
                w.ShowNavigation = false;
                Assert.False(w.Nav.AttachedControl.Visible);
                w.ShowNavigation = true;
                Assert.True(w.Nav.AttachedControl.Visible);
            }
        }

        [Fact]
        public void BannerShowsPageTextsElseTheFormOnes()
        {
            Page[] p;
            Image formImage = new Bitmap(4, 4), pageImage = new Bitmap(4, 4);
            WizardWithBanner w = new WizardWithBanner { HeaderText = "H", StepDescription = "D", HeaderImage = formImage };
            // Only page A sets its own banner values. B leaves them unset, so after moving on the
            // banner falls back to the form's "H", "D" and formImage.
            using (Open(w, out p, x => { x[0].HeaderText = "HA"; x[0].StepDescription = "DA"; x[0].HeaderImage = pageImage; }))
            {
                Assert.Equal(new object[] { "HA", "DA", pageImage }, new object[] { w.Banner.Text, w.Banner.BriefText, w.Banner.HeadImage });
                Btn(w, "btnNext").PerformClick();
                Assert.Equal(new object[] { "H", "D", formImage }, new object[] { w.Banner.Text, w.Banner.BriefText, w.Banner.HeadImage });

                w.ShowHeader = false;
                // ShowHeader reads back as set and hides or shows the Banner with it.
                Assert.Equal(new[] { false, false }, new[] { w.ShowHeader, w.Banner.Visible });
                w.ShowHeader = true;
                Assert.Equal(new[] { true, true }, new[] { w.ShowHeader, w.Banner.Visible });
            }
        }
    }
}
