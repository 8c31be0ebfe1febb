/*
 * Checks key handling on the group list (0) and the contact list (1): Up and Down wrap round,
 * init.txt can remap keys, and the key with code 131 is taken on only one device type.
 */
using System.Windows.Forms;
using Xunit;

namespace iPhBook.Tests
{
    public class KeyTests
    {
        /// <summary>
        /// Two categories give the group list three rows, including All Contacts; the third contact
        /// has no category.
        /// </summary>
        const string Contacts = "FirstName=Ann\nCategories=X\n\nFirstName=Bob\nCategories=Y\n\nFirstName=Cy\n";

        [Fact]
        public void UpAndDownWrapRoundAtBothEndsOfEachList()
        {
            using (Form1 form = App.Start(Contacts, "SelectGroup=0\n"))
            {
                // Up from the first row wraps to the last, row 2, and Down from there wraps back
                // to 0.
                App.Key(form, Keys.Up);
                Assert.Equal(2, App.Selected(form, 0));
                App.Key(form, Keys.Down);
                Assert.Equal(0, App.Selected(form, 0));
                App.Select(form);
                App.Key(form, Keys.Down);
                Assert.Equal(1, App.Selected(form, 1));
                App.Key(form, Keys.Up);
                App.Key(form, Keys.Up);
                Assert.Equal(2, App.Selected(form, 1));
                App.Key(form, Keys.Down);
                Assert.Equal(0, App.Selected(form, 1));
            }
        }

        [Fact]
        public void KeyCodesFromInitTxtMoveOpenAndGoBack()
        {
            // Key codes are hexadecimal Keys values: 70 is F1 (112), 71 is F2, d is Enter (13) and
            // 1b is Escape (27). F1 and F2 then act as Up and Down.
            using (Form1 form = App.Start(Contacts, "SelectGroup=0\nUpKeyCode=70\nDownKeyCode=71\nEnterKeyCode=d\nBackKeyCode=1b\n"))
            {
                App.Key(form, Keys.F2);
                Assert.Equal(1, App.Selected(form, 0));
                App.Key(form, Keys.F1);
                Assert.Equal(0, App.Selected(form, 0));
                App.Key(form, Keys.Enter);
                Assert.Equal(1, App.ListNo(form));
                App.Key(form, Keys.F2);
                App.Key(form, Keys.Enter);
                Assert.Equal(2, App.ListNo(form));
                Assert.Equal("Bob", form.sel_name.Trim());
                App.Key(form, Keys.Escape);
                Assert.Equal(1, App.ListNo(form));
                App.Key(form, Keys.Escape);
                Assert.Equal(0, App.ListNo(form));
            }
        }

        [Fact]
        public void XCrawlKeyIsTakenOnlyOnAdvancedWZero3es()
        {
            using (Form1 form = App.Start(Contacts, "UseDeviceType=Advanced/W-ZERO3es\n"))
            {
                // On Advanced/W-ZERO3es, both KeyDown and KeyUp of code 131 are marked handled and
                // the selection stays on row 0. On the default device, KeyDown is left unhandled.
                var down = new KeyEventArgs((Keys)131);
                App.Call(form, "Form1_KeyDown", form, down);
                Assert.True(down.Handled);
                Assert.True(App.Key(form, (Keys)131).Handled);
                Assert.Equal(0, App.Selected(form, 1));
            }
            using (Form1 form = App.Start(Contacts))
            {
                var down = new KeyEventArgs((Keys)131);
                App.Call(form, "Form1_KeyDown", form, down);
                Assert.False(down.Handled);
            }
        }
    }
}
