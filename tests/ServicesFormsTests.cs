/*
 * Tests the clock and weather forms on their own: the offset message extension, ClockControl and
 * ClockForm with a fixed offset, and NowcastForm showing one notice item. Offsets follow one sign:
 * negative means the local clock is ahead of the server, positive means it is behind.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Milaria.Forms;
using Milaria.Services.Clock.Forms;
using Milaria.Services.Weather;
using Milaria.Services.Weather.Forms;
using Xunit;

namespace Milaria.Tests
{
    public class ServicesFormsTests
    {
        [Fact]
        public void ClockConverter_TellsAheadBehindCorrectAndHours()
        {
            // -2350 ms reads as 2.3 seconds ahead, shown with one decimal.
            Assert.Equal("時計が 2.3 進み", TimeSpan.FromMilliseconds(-2350).ToMessage());
            Assert.Equal("時計が 5.0 遅れ", TimeSpan.FromMilliseconds(5040).ToMessage());
            // -99 ms is small enough to be reported as correct.
            Assert.Equal("時計が合っていますです。", TimeSpan.FromMilliseconds(-99).ToMessage());
            // Two hours gives the message for one hour or more instead of a count of seconds.
            Assert.Equal("時計が 1 時以上遅れ", TimeSpan.FromHours(2).ToMessage());
        }

        [Fact]
        public void ClockControl_ShowsBothClocksAndRaisesSync()
        {
            using (var form = new Form())
            {
                // -90 s means the local clock is 90 seconds ahead.
                var control = new ClockControl(TimeSpan.FromSeconds(-90)) { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                var synced = 0;
                control.Sync += (s, e) => ++synced;
                form.Show();

                var offset = Ui.Find<Label>(control, "OffsetLabel");
                Assert.True(Ui.WaitFor(() => offset.Text == "時計が 90.0 進み"));
                var local = DateTime.Parse(Ui.Find<Label>(control, "LocalClockLabel").Text);
                var server = DateTime.Parse(Ui.Find<Label>(control, "ServerClockLabel").Text);
                // The two labels are read a moment apart, so 90 ± 0.5 s is allowed.
                Assert.InRange((local - server).TotalSeconds, 89.5, 90.5);

                Ui.Find<FlatButton>(control, "SyncButton").PerformClick();
                Assert.Equal(1, synced);

                // Once disposed, the clock stops ticking.
                var clock = Ui.Find<Label>(control, "LocalClockLabel");
                // Disposing the form disposes the control; the label is kept to show that its text
                // stops changing over 300 ms of pumping.
                form.Dispose();
                var shown = clock.Text;
                Ui.Pump(300);
                Assert.Equal(shown, clock.Text);
            }
        }

        [Fact]
        public void ClockForm_ShowsOnTopAndPassesSyncOn()
        {
            var form = new ClockForm(TimeSpan.FromSeconds(3)) { Uri = new Uri("https://s.vendor.example/clock") };
            object sender = null;
            form.Sync += (s, e) => sender = s;
            form.Show();
            Ui.Pump(200);

            Assert.Equal(TimeSpan.FromSeconds(3), Ui.Find<ClockControl>(form, "ContentsControl").Offset);
            Assert.Equal("https://s.vendor.example/clock", Ui.Find<WebControl>(form, "PromotionWebBrowser").Url.ToString());
            Ui.Find<FlatButton>(form, "SyncButton").PerformClick();
            // The form raises Sync with itself as sender, not the inner control.
            Assert.Same(form, sender);
            // The form is placed inside the working area of its screen.
            Assert.True(Screen.FromControl(form).WorkingArea.Contains(form.Bounds));

            Ui.Find<FlatButton>(form, "ExitButton").PerformClick();
            Assert.True(Ui.WaitFor(() => form.IsDisposed));
        }

        [Fact]
        public void NowcastForm_ShowsTheNowcastForItsTime()
        {
            var nowcast = new Nowcast { Uri = new Uri("https://www.vendor.example/nowcast/13101.html"), Width = 320, Height = 240, Rain = true };
            // Rain makes the item Highest priority.
            var item = nowcast.ToNotifyItem(TimeSpan.FromMilliseconds(500), TimeSpan.Zero);
            Assert.Equal(NotifyPriority.Highest, item.Priority);

            var form = new NowcastForm();
            var completed = false;
            form.Completed += (s, e) => completed = true;
            form.Show(item);
            // IsBusy stays true from Show until Completed is raised.
            Assert.True(form.IsBusy);

            Assert.Equal(new Size(320, 240), form.Size);
            Assert.Equal(nowcast.Uri, Ui.Find<WebControl>(form, "WebBrowser").Url);
            Assert.True(Ui.WaitFor(() => form.Visible));
            Assert.True(Ui.WaitFor(() => completed));
            Assert.False(form.IsBusy);
            Assert.False(form.Visible);
            // After completing, the form hides and marks the item disabled.
            Assert.True(item.IsDisabled);
            form.Dispose();
        }
    }
}
