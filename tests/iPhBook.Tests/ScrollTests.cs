/*
 * Checks dragging and flicking the contact list of twenty contacts from App.Many, the stops at
 * both ends, and jumps by the index bar. Ticks of timer1 carry a flick on after release.
 */
using System.Collections.Generic;
using Xunit;

namespace iPhBook.Tests
{
    public class ScrollTests
    {
        [Fact]
        public void DragMovesTheListAndAFlickDeceleratesToAStop()
        {
            using (Form1 form = App.Start(App.Many(20)))
            {
                App.Mouse(form, "MouseDown", 100, 200);
                // A 50-pixel drag up is expected to scroll one whole row off the top plus 8 more
                // pixels, which are kept in s_y as -8.
                App.Mouse(form, "MouseMove", 100, 150);
                Assert.Equal(1, form.ItemTopIndex[1]);
                Assert.Equal(-8, App.Get<int[]>(form, "s_y")[1]);
                App.Mouse(form, "MouseMove", 100, 120);
                App.Mouse(form, "MouseMove", 100, 90);
                App.Mouse(form, "MouseUp", 100, 90);
                Assert.Equal(80, form.scroll_length);
                int top = form.ItemTopIndex[1];
                // Thirty ticks slow the flick to a stop: scroll_length reaches 0 and the timer
                // stops. The list is expected to end more than three rows past where it was
                // released, without opening anything.
                App.Tick(form, 30);
                Assert.Equal(0, form.scroll_length);
                Assert.False(form.timer1.Enabled);
                Assert.True(form.ItemTopIndex[1] > top + 3);
                Assert.Equal(1, App.ListNo(form));
            }
        }

        [Fact]
        public void PointerMovingWithNoButtonPressedLeavesTheListWhereItIs()
        {
            using (Form1 form = App.Start(App.Many(20)))
            {
                int[] before = { App.ListNo(form), form.ItemTopIndex[1], form.SelectedItemOffset[1], App.Get<int[]>(form, "s_y")[1] };
                foreach (int y in new[] { 200, 100, 40 })
                    App.Mouse(form, "MouseMove", 100, y, System.Windows.Forms.MouseButtons.None);
                Assert.Equal(before, new[] { App.ListNo(form), form.ItemTopIndex[1], form.SelectedItemOffset[1], App.Get<int[]>(form, "s_y")[1] });
            }
        }

        [Fact]
        public void FlicksStopAtBothEnds()
        {
            using (Form1 form = App.Start(App.Many(20)))
            {
                // Five 180-pixel flicks up are expected to stop with the last of the 20 rows,
                // index 19, at the top and no offset. Five flicks down come back to row 0.
                for (int i = 0; i < 5; i++)
                {
                    App.Drag(form, 100, 250, 0, -60, 3);
                    App.Tick(form, 40);
                }
                Assert.Equal(19, form.ItemTopIndex[1]);
                Assert.Equal(0, App.Get<int[]>(form, "s_y")[1]);
                Assert.Equal(0, form.scroll_length);
                for (int i = 0; i < 5; i++)
                {
                    App.Drag(form, 100, 40, 0, 60, 3);
                    App.Tick(form, 40);
                }
                Assert.Equal(0, form.ItemTopIndex[1]);
                Assert.Equal(0, App.Get<int[]>(form, "s_y")[1]);
                Assert.Equal(0, form.scroll_length);
            }
        }

        [Fact]
        public void SlowDragScrollsAndOpensNothing()
        {
            using (Form1 form = App.Start(App.Many(20)))
            {
                // Four 8-pixel moves, 32 pixels in all, open no contact. They leave scroll_length
                // set, since no tick runs.
                App.Drag(form, 100, 200, 0, -8, 4);
                Assert.Equal(1, App.ListNo(form));
                Assert.NotEqual(0, form.scroll_length);
            }
        }

        [Fact]
        public void DraggingAlongTheIndexBarJumpsToTheLetter()
        {
            using (Form1 form = App.Start(App.Many(20)))
            {
                int bar = App.Get<System.Drawing.Bitmap>(form, "Grid_Image4").Height;
                // With one letter per contact, the bar has 20 entries. The test aims 2 pixels into
                // the sixth entry, F, which is expected to put row 5 at the top.
                int entry = (form.ClientSize.Height - 16 - bar) / 20;
                App.Mouse(form, "MouseDown", 230, 100);
                App.Mouse(form, "MouseMove", 230, bar + 8 + entry * 5 + 2);
                App.Mouse(form, "MouseUp", 230, bar + 8 + entry * 5 + 2);
                Assert.Equal('F', App.Get<List<char>[]>(form, "scroll_index")[1][5]);
                Assert.Equal(5, form.ItemTopIndex[1]);
                Assert.Equal(1, App.ListNo(form));
            }
        }
    }
}
