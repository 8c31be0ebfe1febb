using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iPhBook;
using Xunit;

namespace iPhBook.Tests
{
    // Starts Form1 as Main and the window manager do, on a contacts file and an init.txt the test writes.
    static class App
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
        public static readonly string Init = Path.Combine(Dir, "init.txt");

        public static Form1 Start(string contacts, string init = null)
        {
            string path = Path.Combine(Dir, "contacts.txt");
            File.WriteAllText(path, contacts);
            Environment.SetEnvironmentVariable("POOM_CONTACTS", path);
            File.Delete(Init);
            if (init != null) File.WriteAllText(Init, init);
            Form1 form = new Form1();
            form.Show();
            Call(form, "Form1_Activated", form, EventArgs.Empty);
            return form;
        }

        public static object Call(Form1 form, string method, params object[] args)
        {
            return typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        public static T Get<T>(Form1 form, string field)
        {
            return (T)typeof(Form1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        // The rows of list 0 (groups) or 1 (contacts), as they are drawn: the index letter before each header row.
        public static string[] Rows(Form1 form, int list)
        {
            return Get<List<AddressBook>[]>(form, "Addr")[list]
                .Select(a => ((list == 1 && a.TelType == 1) ? a.IndexChar + ": " : "") + (a.FirstName + " " + a.LastName).Trim())
                .ToArray();
        }
    }
}
