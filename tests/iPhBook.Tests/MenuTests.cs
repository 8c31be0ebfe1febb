/*
 * Checks that the Help item toggles, that Exit closes the form, and that the About box, Form3,
 * shows its thank-you label only with Billing=True.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace iPhBook.Tests
{
    public class MenuTests
    {
        // Opens About as menuItem15 does and reads whether Form3 shows its thank-you, then closes it.
        static bool About(Form1 form)
        {
            bool thanks = false;
            // The helper relies on menuItem15_Click not returning until Form3 closes. The timer
            // ticks every 50 ms on the same message loop, reads label4 and closes Form3, so the
            // call can return.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form3 about in Application.OpenForms.OfType<Form3>().ToList())
                    {
                        thanks = about.label4.Visible;
                        about.Close();
                    }
                };
                timer.Start();
                App.Call(form, "menuItem15_Click", form, EventArgs.Empty);
            }
            return thanks;
        }

        [Fact]
        public void HelpTogglesAboutOpensForm3AndExitCloses()
        {
            Form1 form = App.Start("FirstName=Ann\n", "Billing=True\n");
            MenuItem help = App.Get<MenuItem>(form, "menuItem40");
            // Help starts on, so the first click clears both init_help_mode and the check, and the
            // second click sets the check again.
            App.Call(form, "menuItem40_Click", form, EventArgs.Empty);
            Assert.False(form.init_help_mode);
            Assert.False(help.Checked);
            App.Call(form, "menuItem40_Click", form, EventArgs.Empty);
            Assert.True(help.Checked);
            Assert.True(About(form));
            App.Call(form, "menuItem4_Click", form, EventArgs.Empty);
            Assert.True(form.IsDisposed);
            using (form = App.Start("FirstName=Ann\n"))
                Assert.False(About(form));
        }
    }
}
