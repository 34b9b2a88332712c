/*
 * Loads the phone's contacts that have a mobile number. On Enter, it spins through random contacts
 * and then random phrases, with click sounds and growing pauses, and lands on one of each. The
 * chosen contact and phrase stay in fields so the Send menu item can text that phrase to that
 * contact's mobile number as an SMS. Pressing 1 sets both fields directly instead. Both sounds
 * come from embedded wave resources loaded in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.WindowsMobile.PocketOutlook;


namespace AddressBookRoulette
{
    public partial class AddressBookRouletteForm : Form
    {
        readonly Assembly assembly = Assembly.GetExecutingAssembly();
        Sound clickSound;
        Sound winSound;
        OutlookSession outlook = new OutlookSession();
        Random rand = new Random();
        Contact contact = null;
        string message = "";
        /// <summary>
        /// Filled once at construction, so contacts added later are not offered until the form is
        /// recreated.
        /// </summary>
        List<Contact> contactsWithMobilesList = new List<Contact>();

        string[] messages = { "You are the greatest", "Get Lost", "I love You", "Marry Me", "Fancy a Drink?", "I know your secret" };
        public AddressBookRouletteForm()
        {
            InitializeComponent();

            clickSound = new Sound(assembly.GetManifestResourceStream("AddressBookRoulette.click.wav"));
            winSound = new Sound(assembly.GetManifestResourceStream("AddressBookRoulette.burp.wav"));
            findMobileContacts();
        }

        private void findMobileContacts()
        {
            // A contact qualifies only when its mobile number is not the empty string.
            foreach (Contact c in outlook.Contacts.Items)
                if (c.MobileTelephoneNumber != "")
                    contactsWithMobilesList.Add(c);
        }

        private Contact pickContact()
        {
            // With no candidates this returns null, which sendMessage treats as nothing to send.
            if (contactsWithMobilesList.Count == 0)
                return null;
            int index=0;
            Contact c=null;
            // Delta gains a quarter of itself each pass before i advances, so the sleeps run 20,
            // 32, 47, 65 ms and so on, stopping once i reaches 1000.
            for (int delta = 10, i = 20; i < 1000; i += delta)
            {
                clickSound.Play();
                System.Threading.Thread.Sleep(i);
                delta += delta / 4;
                index = rand.Next(contactsWithMobilesList.Count);
                c = contactsWithMobilesList[index];
                contactLabel.Text = c.ToString();
                // Refresh repaints right away, since Sleep blocks the UI thread and it would not
                // paint otherwise.
                contactLabel.Refresh();
            }
            winSound.Play();
            return c;
        }

        private string pickMessage()
        {
            int index = 0;
            // The loop always runs at least once, so index holds a valid pick when it is returned.
            for (int delta = 10, i = 20; i < 1000; i += delta)
            {
                clickSound.Play();
                System.Threading.Thread.Sleep(i);
                delta += delta / 4;
                index = rand.Next(messages.Length);
                messageLabel.Text = messages[index];
                messageLabel.Refresh();
            }
            winSound.Play();
            return messages[index];
        }

        private void sendMessage()
        {
            // Returns silently if neither Enter nor the 1 key has set a contact yet.
            if (contact == null)
                return;
            SmsMessage smsMessage = new SmsMessage(contact.MobileTelephoneNumber,message);
            try
            {
               smsMessage.Send();
            }
            catch
            {
                MessageBox.Show("Send Message Failed");
                return;
            }
            MessageBox.Show("Message Sent");
        }
        private void cheatMessage()
        {
            Cursor.Current = Cursors.WaitCursor;
            // Always the first phrase, and contact keeps its previous value if no contact matches
            // the name check below.
            message = messages[0];
            messageLabel.Text = message;
            foreach (Contact c in outlook.Contacts.Items)
                if (c.FirstName == "Alex" && c.LastName == "Doe")
                {
                    contact = c;
                    contactLabel.Text = c.ToString();
                    break;
                }
            Cursor.Current = Cursors.Default;
        }

        private void AddressBookRouletteForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                contact = pickContact();
                message = pickMessage();
            }

            if (e.KeyCode == Keys.D1)
            {
                cheatMessage();
            }
        }

        private void sendMenuItem_Click(object sender, EventArgs e)
        {
            sendMessage();
        }

        private void doneMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

    }
}
