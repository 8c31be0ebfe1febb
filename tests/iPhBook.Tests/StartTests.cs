/*
 * Tests that starting the app from contact text sets the screen orientation back to upright,
 * builds a sorted contact list and a group list, and reopens the group remembered in the settings
 * text or shows the group list with that group selected.
 */
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace iPhBook.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Blank lines separate three records; the lowercase "alice" checks case-insensitive
        /// sorting, and Bob has no categories.
        /// </summary>
        const string Contacts = "FirstName=Carol\nLastName=Clark\nCategories=Work\n\nFirstName=alice\nLastName=Adams\nCategories=Friends, Work\n\nFirstName=Bob\nLastName=Brown\n";

        [Fact]
        public void StartShowsTheContactListAndTheGroups()
        {
            // Starting from a rotated screen shows that Start resets the orientation to Angle0.
            SystemSettings.ScreenOrientation = ScreenOrientation.Angle90;
            using (Form1 form = App.Start(Contacts))
            {
                Assert.False(form.Loading);
                Assert.Equal(ScreenOrientation.Angle0, SystemSettings.ScreenOrientation);
                Assert.Equal(1, App.ListNo(form));
                Assert.Equal(new[] { "a: alice Adams", "B: Bob Brown", "C: Carol Clark" }, App.Rows(form, 1));
                Assert.Equal(new[] { "All Contacts", "Friends", "Work" }, App.Rows(form, 0));
                App.Tick(form, 1);
                // Disposed GDI+ Graphics objects throw ArgumentException when a property is read.
                Assert.Throws<System.ArgumentException>(() => App.Get<System.Drawing.Graphics>(form, "g").DpiX); // each frame releases its Graphics
            }
        }

        [Fact]
        public void StartComesBackToTheRememberedGroupOrToTheGroupList()
        {
            // GroupNo=2 is "Work" in the group list, so only the Work contacts are listed, and
            // ItemLocation=1 becomes the list's top row.
            using (Form1 form = App.Start(Contacts, "SelectGroup=1\nGroupNo=2\nItemLocation=1\n"))
            {
                Assert.Equal(1, App.ListNo(form));
                Assert.Equal(new[] { "a: alice Adams", "C: Carol Clark" }, App.Rows(form, 1));
                Assert.Equal(1, form.ItemTopIndex[1]);
            }
            using (Form1 form = App.Start(Contacts, "SelectGroup=0\nGroupNo=1\n"))
            {
                Assert.Equal(0, App.ListNo(form));
                Assert.Equal(1, App.Selected(form, 0));
            }
        }
    }
}
