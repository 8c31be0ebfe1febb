/*
 * Exercises the Information screen (ListNo 2): the items it lists and their order, the photo,
 * opening it by Select, tap or swipe, scrolling a tall screen, the SMS or light-mail item each
 * device type gets, and the ways back one screen. Ticks of timer1 run after a screen change and
 * before a tap or drag.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace iPhBook.Tests
{
    public class InformationTests
    {
        /// <summary>
        /// This contact has every kind of item. Picture names a file beside the contacts file,
        /// which the first test writes into App.Work.
        /// </summary>
        const string Hana = "FirstName=Hana\nLastName=Sato\nCompanyName=Acme\nPicture=hana.png\nRadioTelephoneNumber=070-1111-2222\nMobileTelephoneNumber=090-3333-4444\n"
            + "BusinessTelephoneNumber=03-5555-6666\nHomeTelephoneNumber=045-777-8888\nEmail1Address=hana@acme.example\nWebPage=http://acme.example/\n"
            + "BusinessAddressPostalCode=100-0001\nBusinessAddressState=Tokyo\nBusinessAddressCity=Chiyoda\nBusinessAddressStreet=1-1 Marunouchi\n"
            + "HomeAddressPostalCode=220-0011\nHomeAddressState=Kanagawa\nHomeAddressCity=Yokohama\nHomeAddressStreet=2-3 Minatomirai\n\n";

        [Fact]
        public void SelectTapOrSwipeShowsTheContactsInformation()
        {
            Directory.CreateDirectory(App.Work);
            using (var photo = new System.Drawing.Bitmap(60, 80)) photo.Save(Path.Combine(App.Work, "hana.png"));
            using (Form1 form = App.Start(Hana + "FirstName=Ken\nLastName=Abe\n"))
            {
                App.Select(form);
                Assert.Equal(2, App.ListNo(form));
                Assert.Equal("Sato Hana", form.sel_name);
                // The 60×80 photo is expected to be scaled to 22 pixels high.
                Assert.Equal(22, form.PhotoImage.Height);
                // Phones come first, as Work, Home, Mobile and PHS (the radio number), followed by
                // Mail, Web and SMS on the mobile number. Each address comes last, with the postal
                // code, then state and city, then street on three lines.
                Assert.Equal(new[] { "Work 03-5555-6666", "Home 045-777-8888", "Mobile 090-3333-4444", "PHS 070-1111-2222", "Mail hana@acme.example",
                    "Web http://acme.example/", "SMS 090-3333-4444", "Work 100-0001\nTokyo Chiyoda\n1-1 Marunouchi", "Home 220-0011\nKanagawa Yokohama\n2-3 Minatomirai" }, App.Items(form));
                // Select on the Information screen goes back to the list. The tap then opens the
                // second row, Ken, who has no picture, so PhotoImage is null.
                App.Select(form);
                App.Tick(form, 4);
                App.Tap(form, 100, 26 + 42 + 10);
                Assert.Equal(2, App.ListNo(form));
                Assert.Equal("Abe Ken", form.sel_name);
                Assert.Null(form.PhotoImage);
                App.Select(form);
                App.Tick(form, 4);
                // A 160-pixel drag to the right on the list is expected to open Information again,
                // this time for Hana.
                App.Drag(form, 40, 40, 40, 0, 4);
                Assert.Equal(2, App.ListNo(form));
                Assert.Equal("Sato Hana", form.sel_name);
            }
        }

        [Fact]
        public void InformationScrollsWhenTallerThanTheWindowAndStopsAtBothEnds()
        {
            using (Form1 form = App.Start(Hana.Replace("Picture=hana.png\n", "").Replace("Email1", "Email2").Trim() + "\nEmail1Address=a@b.example\nEmail3Address=c@d.example\n"))
            {
                App.Select(form);
                App.Tick(form, 4);
                Assert.True(form.sel_height > form.ClientSize.Height);
                // A 600-pixel drag upward, with 40 ticks to let it settle, is expected to stop
                // once the last item reaches the bottom. The drag back down stops at 0.
                App.Drag(form, 100, 250, 0, -40, 15);
                App.Tick(form, 40);
                Assert.Equal(form.ClientSize.Height - 26 - form.sel_height, form.sel_pos_y);
                App.Drag(form, 100, 40, 0, 40, 15);
                App.Tick(form, 40);
                Assert.Equal(0, form.sel_pos_y);
                Assert.Equal(2, App.ListNo(form));
            }
        }

        [Fact]
        public void SmsOrLightMailFollowTheDevice()
        {
            // A has mobile 070-1 and PHS 070-9, B has mobile 090-2 and PHS 070-8, and C has only
            // mobile 090-3. The rows come in that order.
            const string contacts = "FirstName=A\nMobileTelephoneNumber=070-1\nRadioTelephoneNumber=070-9\n\nFirstName=B\nMobileTelephoneNumber=090-2\nRadioTelephoneNumber=070-8\n\nFirstName=C\nMobileTelephoneNumber=090-3\n";
            string sms = "SMS 070-1|SMS 090-2|SMS 090-3", light = "ﾗｲﾄﾒｰﾙ 070-1|ﾗｲﾄﾒｰﾙ 070-8|";
            // The first three device types give an SMS item on each mobile number. The Willcom and
            // W-ZERO3 types give a light-mail item: on 070-1 for A, on the PHS 070-8 for B, and
            // none for C. docomo_T01A gives none at all.
            var expected = new[] { new[] { "Other", sms }, new[] { "SoftbankMobile", sms }, new[] { "EMobile_S21HT", sms }, new[] { "Willcom03", light },
                new[] { "W-ZERO3", light }, new[] { "Advanced/W-ZERO3es", light }, new[] { "HybridW-ZERO3", light }, new[] { "docomo_T01A", "||" } };
            foreach (string[] device in expected)
                using (Form1 form = App.Start(contacts, "UseDeviceType=" + device[0] + "\n"))
                {
                    string[] got = Enumerable.Range(0, 3).Select(row =>
                    {
                        // Setting the offset picks the row directly. The first Select opens it,
                        // and the second goes back so the next row can be opened.
                        form.SelectedItemOffset[1] = row;
                        App.Select(form);
                        string ad3 = string.Join("", App.Get<System.Collections.Generic.List<Address>>(form, "Ad3").Select(a => a.Label + " " + a.TelNo));
                        App.Select(form);
                        return ad3;
                    }).ToArray();
                    Assert.Equal(device[1], string.Join("|", got));
                }
        }

        [Fact]
        public void BackSoftKeyTitleTapSwipeAndBackKeyReturnOneScreen()
        {
            // BackKeyCode is hexadecimal: 1b is 27, the value of Keys.Escape, which the end of the
            // test presses.
            using (Form1 form = App.Start("FirstName=Ann\n\nFirstName=Bob\n", "BackKeyCode=1b\n"))
            {
                App.Select(form);
                App.Tick(form, 4);
                App.Select(form);
                Assert.Equal(1, App.ListNo(form));
                App.Tick(form, 4);
                App.Select(form);
                App.Tick(form, 4);
                // Each way back lowers ListNo by one, from Information to contacts and then to
                // groups: two taps at (20, 10), then two leftward drags, then Escape twice.
                App.Tap(form, 20, 10);
                Assert.Equal(1, App.ListNo(form));
                App.Tick(form, 4);
                App.Tap(form, 20, 10);
                Assert.Equal(0, App.ListNo(form));
                App.Tick(form, 4);
                App.Select(form);
                App.Tick(form, 4);
                App.Select(form);
                App.Tick(form, 4);
                App.Drag(form, 190, 150, -40, 0, 4);
                Assert.Equal(1, App.ListNo(form));
                App.Tick(form, 4);
                App.Drag(form, 190, 150, -40, 0, 4);
                Assert.Equal(0, App.ListNo(form));
                App.Tick(form, 4);
                App.Select(form);
                App.Select(form);
                App.Key(form, Keys.Escape);
                Assert.Equal(1, App.ListNo(form));
                App.Key(form, Keys.Escape);
                Assert.Equal(0, App.ListNo(form));
            }
        }
    }
}
