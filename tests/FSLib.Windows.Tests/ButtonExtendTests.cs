// ButtonExtend: the library picture per ImageType, and the shield sent as BCM_SETSHIELD.
using System;
using System.Linq;
using FSLib.Windows.Controls;
using Xunit;

namespace FSLib.Windows.Tests
{
    public class ButtonExtendTests
    {
        [Fact]
        public void ButtonImageSetsThePictureAndNoneClearsIt()
        {
            using (ButtonExtend b = new ButtonExtend())
            {
                // Every ImageType but None must find a resource of the same name; a missing one
                // leaves Image null and fails the assertion.
                foreach (ImageType t in Enum.GetValues(typeof(ImageType)).Cast<ImageType>().Where(t => t != ImageType.None))
                {
                    b.ButtonImage = t;
                    Assert.NotNull(b.Image);
                }
                b.ButtonImage = ImageType.None;
                Assert.Null(b.Image);
            }
        }

        [Fact]
        public void ShowShieldSendsSetShieldOnceTheHandleExists()
        {
            using (ButtonExtend b = new ButtonExtend())
            {
                IntPtr handle = IntPtr.Zero;
                // Before the handle exists the setter sends nothing; reading Handle creates the
                // window and OnHandleCreated sends the shield, so exactly one message with lParam
                // 1 is expected.
                string[] early = StubLog.Capture(() => { b.ShowShield = true; handle = b.Handle; });
                // Now the handle exists, so the setter sends at once, with lParam 0.
                string[] late = StubLog.Capture(() => b.ShowShield = false);
                string sent = string.Format("SendMessage hwnd=0x{0:x} msg=0x160c wParam=0 lParam=0x", handle.ToInt64());
                Assert.Equal(new[] { sent + "1" }, early.Where(l => l.Contains("msg=0x160c")));
                Assert.Equal(new[] { sent + "0" }, late.Where(l => l.Contains("msg=0x160c")));
            }
        }
    }
}
