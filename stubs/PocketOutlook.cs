// Stand-in for the device's contact store and SMS radio (Microsoft.WindowsMobile.PocketOutlook).
// The contacts come from the file named by POCKETOUTLOOK_CONTACTS, one a line as
// "FirstName,LastName,MobileTelephoneNumber"; a sent message is appended as "number<TAB>body" to
// the file named by POCKETOUTLOOK_OUTBOX.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Contact
    {
        public string FirstName = "";
        public string LastName = "";
        public string MobileTelephoneNumber = "";

        public override string ToString()
        {
            return (FirstName + " " + LastName).Trim();
        }
    }

    public class ContactFolder
    {
        private readonly List<Contact> items = new List<Contact>();

        public ContactFolder(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim() == "")
                    continue;
                string[] fields = line.Split(',');
                Contact contact = new Contact();
                contact.FirstName = fields[0].Trim();
                contact.LastName = fields.Length > 1 ? fields[1].Trim() : "";
                contact.MobileTelephoneNumber = fields.Length > 2 ? fields[2].Trim() : "";
                items.Add(contact);
            }
        }

        /// <summary>
        /// The library gives a ContactCollection with a count and an indexer here; this gives only
        /// an enumeration of the contacts read from the file.
        /// </summary>
        public IEnumerable<Contact> Items
        {
            get { return items; }
        }
    }

    public class OutlookSession
    {
        private readonly ContactFolder contacts =
            new ContactFolder(Environment.GetEnvironmentVariable("POCKETOUTLOOK_CONTACTS"));

        public ContactFolder Contacts
        {
            get { return contacts; }
        }
    }

    public class SmsMessage
    {
        private readonly string number;
        private readonly string body;

        public SmsMessage(string number, string body)
        {
            this.number = number;
            this.body = body;
        }

        public void Send()
        {
            if (string.IsNullOrEmpty(number))
                throw new InvalidOperationException("The message has no recipient.");
            string outbox = Environment.GetEnvironmentVariable("POCKETOUTLOOK_OUTBOX");
            if (string.IsNullOrEmpty(outbox))
                throw new InvalidOperationException("POCKETOUTLOOK_OUTBOX names no outbox file.");
            File.AppendAllText(outbox, number + "\t" + body + Environment.NewLine);
        }
    }
}
