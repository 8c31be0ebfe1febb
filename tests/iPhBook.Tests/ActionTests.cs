/*
 * Checks that actions on the Information screen pass the item on. A tap on a number goes to
 * Phone.Talk, whose stub prints "Talk <number>", and each action starts the skin's app with its
 * header and the item.
 */
using System.IO;
using Xunit;

namespace iPhBook.Tests
{
    public class ActionTests
    {
        [Fact]
        public void TapOnANumberDialsItCleanedThenAutoCloseSavesAndCloses()
        {
            Form1 form = App.Start("FirstName=Ann\nHomeTelephoneNumber=(03) 3123-45.67\n");
            App.Select(form);
            App.Tick(form, 4);
            // The number reaches Talk without its brackets, spaces, hyphens or dots: "(03)
            // 3123-45.67" becomes "0331234567".
            Assert.Equal("Talk 0331234567", App.Output(() => App.Tap(form, 100, 26 + 100 + 5)));
            // With no init.txt the defaults apply, and the form is expected to close after the
            // call and to write init.txt.
            Assert.True(form.IsDisposed);
            Assert.True(File.Exists(App.Init));
        }

        [Fact]
        public void ActionsHandTheItemToTheSkinsApps()
        {
            string rec = App.Recorder();
            // In Mail_Header, %1 and %2 take the address and MailAccount. %ADDRESS% takes the
            // business address with its spaces dropped, giving "TokyoChiyoda1-1Marunouchi".
            // AutoClose=False keeps the form open through all five actions.
            string init = App.Skin("Tel_App=" + rec + "\nTel_Header=tel:\nSms_App=" + rec + "\nSms_Header=sms:\nMail_App=" + rec + "\nMail_Header=mail:%1;from:%2\nWeb_App=" + rec
                + "\nSearchMap_App=" + rec + "\nSearchMap_Query=https://maps.example/?q=%ADDRESS%&z=1\n") + "AutoClose=False\nUseDeviceType=W-ZERO3\nMailAccount=me\n";
            const string contacts = "FirstName=Ann\nMobileTelephoneNumber=070-1234-5678\nEmail1Address=ann@example.com\nWebPage=http://web.example/\n"
                + "BusinessAddressState=Tokyo\nBusinessAddressCity=Chiyoda\nBusinessAddressStreet=1-1 Marunouchi\n";
            string[] expected = { "tel:07012345678", "mail:ann@example.com;from:me", "http://web.example/", "sms:07012345678", "https://maps.example/?q=TokyoChiyoda1-1Marunouchi&z=1" };
            using (Form1 form = App.Start(contacts, init))
            {
                App.Select(form);
                for (int i = 0; i < expected.Length; i++)
                {
                    form.SelectedActionIndex = i;
                    form.telexec();
                    Assert.Equal(new[] { expected[i] }, App.Recorded(rec));
                }
                Assert.False(form.IsDisposed);
            }
        }
    }
}
