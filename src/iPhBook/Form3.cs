/*
 * Builds a fixed-size About dialog entirely in code: a bold title, the version read from the
 * assembly's metadata, and a thank-you line that starts hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace iPhBook
{
    //バージョン情報
    public class Form3 : Form
    {
        public bool kanpa;
        public Label label4;

        public Form3()
        {
            Label label1 = new Label();
            label1.Text = "iPhBook";
            label1.Font = new Font("Tahoma", 12, FontStyle.Bold);
            label1.SetBounds(8, 8, 224, 24);
            Label label2 = new Label();
            // Version.ToString() with no argument gives all four parts, for example 1.2.0.0.
            label2.Text = "Version " + typeof(Form3).Assembly.GetName().Version.ToString();
            label2.SetBounds(8, 40, 224, 20);
            // Kept as a public field so code outside the form can set Visible to show the thanks.
            label4 = new Label();
            label4.Text = "Thank you for your donation.";
            label4.SetBounds(8, 72, 224, 20);
            label4.Visible = false;
            Text = "About";
            ClientSize = new Size(240, 268);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(label4);
        }
    }
}
