/*
 * Checks init.txt and skin.txt: each key is read at start and written back when the form closes,
 * the next start returns to the last group and row, skin keys take effect with a fallback skin
 * folder, and Japanese text appears under a ja-JP UI culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace iPhBook.Tests
{
    public class SettingsTests
    {
        const string Contacts = "FirstName=Ann\nCategories=X\n\nFirstName=Bob\nCategories=X\n\nFirstName=Cy\nCategories=X\n\nFirstName=Dee\n";

        [Fact]
        public void EveryKeyOfInitTxtTakesEffectAndIsWrittenBackAtClose()
        {
            // GroupNo=1 picks category X, so Dee is left out. The three members of X are expected
            // under a single header, '記'.
            string init = "ItemLocation=1\nSelectGroup=1\nGroupNo=1\nLRSense=4\nSortType=0\nYomiNotUse=1\nAutoClose=False\nUpKeyCode=70\nDownKeyCode=71\nEnterKeyCode=d\nBackKeyCode=1b\n"
                + "UseDeviceType=SoftbankMobile\nAutoStopSense=6\nScrollBarType=3\nHelp=False\nNameOrder=1\nMailAccount=me@example.com\n";
            Form1 form = App.Start(Contacts, init + "Billing=True\nNotify=False\n");
            Assert.Equal(new[] { "記: Ann", "Bob", "Cy" }, App.Rows(form, 1));
            form.Close();
            // The file is expected to be written back with SkinPath first and the keys in the
            // order given. Billing and Notify are kept only while Billing is True. \r is dropped
            // before comparing.
            Assert.Equal("SkinPath=\\My Documents\\iPhBook\n" + init + "Billing=True\nNotify=False\n", File.ReadAllText(App.Init).Replace("\r", ""));
            App.Start(Contacts, init + "Billing=False\nNotify=True\n").Close();
            Assert.Equal("SkinPath=\\My Documents\\iPhBook\n" + init, File.ReadAllText(App.Init).Replace("\r", ""));
        }

        [Fact]
        public void NextStartComesBackToTheSameGroupAndPlace()
        {
            Form1 form = App.Start(Contacts, "SelectGroup=1\nGroupNo=0\n");
            // The tap at (20, 10) goes back to the group list. Down and Select open X, then two
            // Downs and Select open Cy, and Exit saves that place for the second start.
            App.Tap(form, 20, 10);
            App.Tick(form, 4);
            App.Key(form, Keys.Down);
            App.Select(form);
            App.Key(form, Keys.Down);
            App.Key(form, Keys.Down);
            App.Select(form);
            Assert.Equal("Cy", form.sel_name.Trim());
            App.Call(form, "menuItem4_Click", form, EventArgs.Empty);
            using (form = App.Start(Contacts, File.ReadAllText(App.Init)))
            {
                Assert.Equal(new[] { "A: Ann", "B: Bob", "C: Cy" }, App.Rows(form, 1));
                Assert.Equal(2, App.Selected(form, 1));
            }
        }

        [Fact]
        public void SkinTxtKeysTakeEffectAndSkinPathPicksTheFolder()
        {
            // FontColor is hexadecimal RGB: 102030 gives 0x10, 0x20 and 0x30.
            string init = App.Skin("FontName=Serif\nFontSize=11\nTelNo_Left=70\nFontColor=102030\nTel_Header=call:\n");
            using (Form1 form = App.Start(Contacts, init))
            {
                Assert.Equal(Path.Combine(App.Work, "skin"), form.init_skin_path);
                Assert.Equal("Serif", form.skin_fontname);
                Assert.Equal(11, form.skin_fontsize);
                Assert.Equal(70, form.skin_telno_left);
                Assert.Equal(new[] { 0x10, 0x20, 0x30 }, new[] { form.skin_normal_color_r, form.skin_normal_color_g, form.skin_normal_color_b });
                Assert.Equal("call:", form.skin_tel_header);
            }
            // A folder that does not exist falls back to \My Documents\iPhBook, with its default
            // TelNo_Left of 64.
            using (Form1 form = App.Start(Contacts, "SkinPath=/nowhere\n"))
            {
                Assert.Equal("\\My Documents\\iPhBook", form.init_skin_path);
                Assert.Equal(64, form.skin_telno_left);
            }
        }

        [Fact]
        public void JapaneseUiCultureShowsJapaneseAndLastNameFirst()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // The culture is restored in finally so that later tests on this thread keep their own
            // culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
            try
            {
                using (Form1 form = App.Start("FirstName=Hanako\nLastName=Yamada\nYomiFirstName=はなこ\nYomiLastName=やまだ\nCategories=友人\n\n"
                    + "FirstName=Taro\nLastName=Sato\nYomiFirstName=たろう\nYomiLastName=さとう\nMobileTelephoneNumber=090-1\nHomeTelephoneNumber=03-2\n"))
                {
                    Assert.Equal(new[] { "すべての連絡先", "友人" }, App.Rows(form, 0));
                    // Under ja-JP, names show last name first and take their header and order from
                    // the yomi, so さとう comes before やまだ. Item labels and the back soft key are in
                    // Japanese.
                    Assert.Equal(new[] { "さ: Sato Taro", "や: Yamada Hanako" }, App.Rows(form, 1));
                    App.Select(form);
                    App.Tick(form, 5);
                    Assert.Equal(new[] { "自宅 03-2", "携帯電話 090-1", "SMS 090-1" }, App.Items(form));
                    Assert.Equal("戻る", App.Get<MenuItem>(form, "menuItem3").Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
