using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using iPhBook;

namespace iPhBook.Tests
{
    // Starts Form1 as Main and the window manager do, on a contacts file and an init.txt the test writes,
    // and makes the user's actions by calling the handlers their events call.
    static class App
    {
        /// <summary>
        /// There is one init.txt, one contacts.txt and one POOM_CONTACTS per process, so two tests
        /// must not run Start at the same time.
        /// </summary>
        public static readonly string Dir = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
        public static readonly string Init = Path.Combine(Dir, "init.txt");
        public static readonly string Work = Path.Combine(Path.GetTempPath(), "iPhBook.Tests");

        public static Form1 Start(string contacts, string init = null)
        {
            Directory.CreateDirectory(Work);
            string path = Path.Combine(Work, "contacts.txt");
            File.WriteAllText(path, contacts);
            // This is set before the form is made, as the stub reads the file whenever a
            // ContactCollection is built.
            Environment.SetEnvironmentVariable("POOM_CONTACTS", path);
            File.Delete(Init);
            // With init null there is no init.txt at all, not even one left by an earlier test.
            if (init != null) File.WriteAllText(Init, init);
            Form1 form = new Form1();
            form.Show();
            Call(form, "Form1_Activated", form, EventArgs.Empty);
            return form;
        }

        // n contacts named after the letters, "A0 Name0", "B1 Name1", ...
        public static string Many(int n)
        {
            // Many(2) gives "FirstName=A0\nLastName=Name0\n\nFirstName=B1\nLastName=Name1\n\n".
            // Past n = 26 the letters run on into '[', '\\' and so on.
            return string.Concat(Enumerable.Range(0, n).Select(i => "FirstName=" + (char)('A' + i) + i + "\nLastName=Name" + i + "\n\n"));
        }

        public static object Call(Form1 form, string method, params object[] args)
        {
            // A wrong name makes GetMethod return null and Invoke throw NullReferenceException. An
            // exception from the handler comes wrapped in TargetInvocationException.
            return typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        public static T Get<T>(Form1 form, string field)
        {
            // For a value-type field, T must be its exact type, since the cast unboxes the value.
            return (T)typeof(Form1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static int ListNo(Form1 form) { return Get<int>(form, "ListNo"); }

        // The index of the selected row of a list.
        public static int Selected(Form1 form, int list) { return form.ItemTopIndex[list] + form.SelectedItemOffset[list]; }

        // The rows of list 0 (groups) or 1 (contacts) as drawn: the index letter before each header row.
        public static string[] Rows(Form1 form, int list)
        {
            // Trim drops the space when one of the names is empty, so a contact with only "Ann"
            // gives "Ann".
            return Get<List<AddressBook>[]>(form, "Addr")[list]
                .Select(a => ((list == 1 && a.TelType == 1) ? a.IndexChar + ": " : "") + (form.nameorder == 0 ? a.FirstName + " " + a.LastName : a.LastName + " " + a.FirstName).Trim())
                .ToArray();
        }

        // The items of the Information screen in order, "Label TelNo".
        public static string[] Items(Form1 form)
        {
            // Ad3 comes between Ad and Ad2, and the expected arrays of the tests follow this
            // order.
            return new[] { "Ad", "Ad3", "Ad2" }.SelectMany(f => Get<List<Address>>(form, f)).Select(a => a.Label + " " + a.TelNo).ToArray();
        }

        public static void Select(Form1 form) { Call(form, "menuItem3_Click", form, EventArgs.Empty); }

        public static KeyEventArgs Key(Form1 form, Keys key)
        {
            KeyEventArgs e = new KeyEventArgs(key);
            // Only KeyUp is sent, so a test that needs KeyDown calls it itself. The arguments are
            // returned so that Handled can be checked.
            Call(form, "Form1_KeyUp", form, e);
            return e;
        }

        public static void Mouse(Form1 form, string handler, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            Call(form, "Form1_" + handler, form, new MouseEventArgs(button, 1, x, y, 0));
        }

        public static void Tap(Form1 form, int x, int y)
        {
            // No move comes between press and release, so both fall on the same point.
            Mouse(form, "MouseDown", x, y);
            Mouse(form, "MouseUp", x, y);
        }

        // A press at (x, y) moved by (dx, dy) each step, then released.
        public static void Drag(Form1 form, int x, int y, int dx, int dy, int steps)
        {
            Mouse(form, "MouseDown", x, y);
            // Drag(form, 40, 40, 40, 0, 4) moves to x = 80, 120, 160 and 200, and releases at 200.
            for (int i = 1; i <= steps; i++) Mouse(form, "MouseMove", x + dx * i, y + dy * i);
            Mouse(form, "MouseUp", x + dx * steps, y + dy * steps);
        }

        public static void Tick(Form1 form, int times)
        {
            for (int i = 0; i < times; i++) Call(form, "timer1_Tick", form, EventArgs.Empty);
        }

        // A copy of the default skin with more skin.txt lines; returns the init.txt line that picks it.
        public static string Skin(string lines)
        {
            string skin = Path.Combine(Work, "skin");
            Directory.CreateDirectory(skin);
            // Copy overwrites, so each test can make the skin folder again.
            foreach (string png in Directory.GetFiles(Path.Combine(Dir, "iPhBook_Skin_v3_qvga"), "*.png"))
                File.Copy(png, Path.Combine(skin, Path.GetFileName(png)), true);
            // The lines are appended as they are, so the default skin.txt must end with a line
            // break, or the first line joins its last one.
            File.WriteAllText(Path.Combine(skin, "skin.txt"), File.ReadAllText(Path.Combine(Dir, "iPhBook_Skin_v3_qvga", "skin.txt")) + lines);
            // This ends with a line break so that more init.txt lines can follow it.
            return "SkinPath=" + skin + "\n";
        }

        // A script that records the arguments it is started with, a line each, in script.out.
        public static string Recorder()
        {
            Directory.CreateDirectory(Work);
            string script = Path.Combine(Work, "record.sh");
            // The arguments go to a .tmp file first and are moved to .out only when complete.
            // Recorded waits for .out to appear, so it never reads half a file. The script needs
            // /bin/sh and chmod.
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.out\"\n");
            // An .out left from an earlier run would end Recorded's wait at once.
            File.Delete(script + ".out");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            return script;
        }

        public static string[] Recorded(string script)
        {
            // This waits at most 100 × 50 ms = 5 s. If the file never comes, ReadAllLines throws
            // FileNotFoundException.
            for (int i = 0; i < 100 && !File.Exists(script + ".out"); i++) Thread.Sleep(50);
            string[] args = File.ReadAllLines(script + ".out");
            // The file is deleted so that the next Recorded waits for the next run.
            File.Delete(script + ".out");
            return args;
        }

        // What Phone.Talk prints while the action runs.
        public static string Output(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            // Console.Out is put back even when the action throws. Trim drops the line break that
            // WriteLine adds.
            try { action(); } finally { Console.SetOut(old); }
            return writer.ToString().Trim();
        }
    }
}
