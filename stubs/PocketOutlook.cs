// Stand-in for the Windows Mobile device's contact store (Microsoft.WindowsMobile.PocketOutlook).
// It reads the contacts from the UTF-8 file named by the environment variable POOM_CONTACTS:
// a block of "Member=value" lines per contact, blocks parted by a blank line.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    /// <summary>
    /// Dispose here only disposes the contacts' pictures; the library's OutlookSession.Dispose also
    /// ends the session with the device's contact store.
    /// </summary>
    public class OutlookSession : IDisposable
    {
        public ContactFolder Contacts = new ContactFolder();

        // Releases the pictures the session has read.
        public void Dispose()
        {
            foreach (Contact contact in Contacts.Items)
                if (contact.Picture != null) contact.Picture.Dispose();
        }
    }

    public class ContactFolder
    {
        public ContactCollection Items = new ContactCollection();
    }

    public class ContactCollection : Collection<Contact>
    {
        public ContactCollection()
        {
            // Unlike the library, which reads the device's store, contacts come from the file
            // named by POOM_CONTACTS. If the variable is unset or the file is missing, the
            // collection stays empty and no error is raised.
            string path = Environment.GetEnvironmentVariable("POOM_CONTACTS");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return;
            Contact contact = null;
            foreach (string line in File.ReadAllLines(path, System.Text.Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq < 0)
                {
                    contact = null;
                    continue;
                }
                if (contact == null)
                {
                    contact = new Contact();
                    Add(contact);
                }
                string member = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1);
                if (member == "Picture")
                    contact.Picture = new Bitmap(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), value));
                else if (member == "WebPage")
                    contact.WebPage = new Uri(value);
                else
                    typeof(Contact).GetProperty(member).SetValue(contact, value, null);
            }
        }
    }

    public class Contact
    {
        public string Categories { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string Nickname { get; set; } = "";
        public string YomiFirstName { get; set; } = "";
        public string YomiLastName { get; set; } = "";
        public string CompanyName { get; set; } = "";
        public string YomiCompanyName { get; set; } = "";
        public string RadioTelephoneNumber { get; set; } = "";
        public string MobileTelephoneNumber { get; set; } = "";
        public string CompanyTelephoneNumber { get; set; } = "";
        public string BusinessTelephoneNumber { get; set; } = "";
        public string Business2TelephoneNumber { get; set; } = "";
        public string HomeTelephoneNumber { get; set; } = "";
        public string Home2TelephoneNumber { get; set; } = "";
        public string Email1Address { get; set; } = "";
        public string Email2Address { get; set; } = "";
        public string Email3Address { get; set; } = "";
        public string BusinessAddressPostalCode { get; set; } = "";
        public string BusinessAddressState { get; set; } = "";
        public string BusinessAddressCity { get; set; } = "";
        public string BusinessAddressStreet { get; set; } = "";
        public string HomeAddressPostalCode { get; set; } = "";
        public string HomeAddressState { get; set; } = "";
        public string HomeAddressCity { get; set; } = "";
        public string HomeAddressStreet { get; set; } = "";
        public Uri WebPage { get; set; }
        public Bitmap Picture { get; set; }
    }
}
