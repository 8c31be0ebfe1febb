/*
 * Checks how the group and contact lists are built: filtering by category, the name order, which
 * field gives the sort key, the index letters and header rows of scroll bar types 2 and 3, and
 * small photos in rows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace iPhBook.Tests
{
    public class ListTests
    {
        [Fact]
        public void ChoosingAGroupListsOnlyItsContacts()
        {
            // Categories are split at commas and trimmed, so " Work , Friends" gives Work and
            // Friends. Groups are sorted after All Contacts. Dee has no category and shows only
            // under All Contacts.
            const string contacts = "FirstName=Ann\nCategories=Friends,Family\n\nFirstName=Ben\nCategories= Work , Friends\n\nFirstName=Cy\nCategories=Work\n\nFirstName=Dee\n";
            using (Form1 form = App.Start(contacts, "SelectGroup=0\n"))
            {
                Assert.Equal(new[] { "All Contacts", "Family", "Friends", "Work" }, App.Rows(form, 0));
                // Two Downs move to row 2, Friends, which holds Ann and Ben.
                App.Key(form, Keys.Down);
                App.Key(form, Keys.Down);
                App.Select(form);
                Assert.Equal(new[] { "A: Ann", "B: Ben" }, App.Rows(form, 1));
            }
            using (Form1 form = App.Start(contacts, "SelectGroup=0\n"))
            {
                App.Select(form);
                Assert.Equal(new[] { "A: Ann", "B: Ben", "C: Cy", "D: Dee" }, App.Rows(form, 1));
            }
        }

        [Fact]
        public void ContactListShowsNamesInNameOrderAndNicknames()
        {
            // The contact with only a Nickname is listed as "Zed" under Z in both orders.
            // NameOrder=1 with YomiNotUse=1 sorts by last name.
            const string contacts = "FirstName=John\nLastName=Smith\n\nNickname=Zed\n\nFirstName=Amy\nLastName=Young\n";
            using (Form1 form = App.Start(contacts, "NameOrder=0\n"))
                Assert.Equal(new[] { "A: Amy Young", "J: John Smith", "Z: Zed" }, App.Rows(form, 1));
            using (Form1 form = App.Start(contacts, "NameOrder=1\nYomiNotUse=1\n"))
                Assert.Equal(new[] { "S: Smith John", "Y: Young Amy", "Z: Zed" }, App.Rows(form, 1));
        }

        [Fact]
        public void SortTypeAndYomiNotUsePickTheSortKey()
        {
            // The header letter shows which field is the sort key. With SortType=1 it is
            // YomiLastName (Alpha, Omega), with YomiNotUse=1 it is LastName (Beta, Zeta), and with
            // SortType=0 it is CompanyName (Acme, Mega).
            const string contacts = "FirstName=X\nLastName=Zeta\nYomiLastName=Alpha\nCompanyName=Mega\n\nFirstName=Y\nLastName=Beta\nYomiLastName=Omega\nCompanyName=Acme\n";
            using (Form1 form = App.Start(contacts, "NameOrder=1\nSortType=1\n"))
                Assert.Equal(new[] { "A: Zeta X", "O: Beta Y" }, App.Rows(form, 1));
            using (Form1 form = App.Start(contacts, "NameOrder=1\nSortType=1\nYomiNotUse=1\n"))
                Assert.Equal(new[] { "B: Beta Y", "Z: Zeta X" }, App.Rows(form, 1));
            using (Form1 form = App.Start(contacts, "NameOrder=1\nSortType=0\n"))
                Assert.Equal(new[] { "A: Beta Y", "M: Zeta X" }, App.Rows(form, 1));
        }

        [Fact]
        public void ScrollBarType2HasAHeaderAndAnIndexEntryForEachFirstLetter()
        {
            using (Form1 form = App.Start("FirstName=Amy\n\nFirstName=Bob\n\nFirstName=Ann\n", "ScrollBarType=2\n"))
            {
                // Only the first row of each letter carries the letter. scroll_index holds the
                // letters A and B, and scroll_index_no holds their first rows, 0 and 2.
                Assert.Equal(new[] { "A: Amy", "Ann", "B: Bob" }, App.Rows(form, 1));
                Assert.Equal(new[] { 'A', 'B' }, App.Get<List<char>[]>(form, "scroll_index")[1]);
                Assert.Equal(new[] { 0, 2 }, App.Get<List<int>[]>(form, "scroll_index_no")[1]);
            }
        }

        [Fact]
        public void ScrollBarType3GroupsTheFirstLettersByRow()
        {
            // Digits map to '0', Latin letters of either width to 'A', and kana of any form to the
            // head of its row (ダ to タ, ぴ to ハ). Other characters map to '記'. That makes thirteen
            // letters in all.
            var expected = new Dictionary<string, char> {
                { "7eleven", '0' }, { "bob", 'A' }, { "Ｚｅｄ", 'A' }, { "あき", 'ア' }, { "ｶﾅ", 'カ' }, { "さと", 'サ' }, { "ダイ", 'タ' },
                { "なみ", 'ナ' }, { "ぴの", 'ハ' }, { "ﾏﾘ", 'マ' }, { "ゆき", 'ヤ' }, { "ラン", 'ラ' }, { "ｦﾀ", 'ワ' }, { "Ωmega", '記' } };
            using (Form1 form = App.Start(string.Concat(expected.Keys.Select(n => "FirstName=" + n + "\n\n")), "ScrollBarType=3\n"))
            {
                var rows = App.Get<List<AddressBook>[]>(form, "Addr")[1];
                Assert.Equal(expected, rows.ToDictionary(a => a.FirstName, a => a.IndexChar));
                Assert.Equal(rows.Where(a => a.TelType == 1).Select(a => a.IndexChar), App.Get<List<char>[]>(form, "scroll_index")[1]);
                Assert.Equal(13, App.Get<List<char>[]>(form, "scroll_index")[1].Count);
            }
        }

        [Fact]
        public void SkinWithShowPictureShowsSmallPhotosInTheList()
        {
            Directory.CreateDirectory(App.Work);
            // The 80×60 photo is expected at 22 pixels high in the row, but only when the skin
            // sets Show_Picture=True.
            using (var photo = new System.Drawing.Bitmap(80, 60)) photo.Save(Path.Combine(App.Work, "photo.png"));
            const string contacts = "FirstName=Ann\nPicture=photo.png\n\nFirstName=Ben\n";
            using (Form1 form = App.Start(contacts, App.Skin("Show_Picture=True\n")))
            {
                var rows = App.Get<List<AddressBook>[]>(form, "Addr")[1];
                Assert.Equal(22, rows[0].PhotoImage.Height);
                Assert.Null(rows[1].PhotoImage);
            }
            using (Form1 form = App.Start(contacts))
                Assert.Null(App.Get<List<AddressBook>[]>(form, "Addr")[1][0].PhotoImage);
        }
    }
}
