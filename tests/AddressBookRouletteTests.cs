/*
 * Drives the address book roulette program through its form. Each test points the contacts and
 * outbox environment variables at its own temporary files and writes a contacts list. It then runs
 * the program, presses keys or clicks Send, and checks the labels, the text of any message box and
 * the lines appended to the outbox. The PocketOutlook classes used here read and write those
 * files, so the outbox shows what was sent, if anything.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddressBookRoulette;
using Xunit;

namespace Tests
{
    public class AddressBookRouletteTests : IDisposable
    {
        /// <summary>
        /// The messages a spin may pick; key 1 is expected to give the first.
        /// </summary>
        private static readonly string[] Messages =
            { "You are the greatest", "Get Lost", "I love You", "Marry Me", "Fancy a Drink?", "I know your secret" };
        private readonly string contactsFile = Path.GetTempFileName();
        private readonly string outbox = Path.GetTempFileName();

        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own two files, deleted
        /// again in Dispose.
        /// </summary>
        public AddressBookRouletteTests()
        {
            Environment.SetEnvironmentVariable("POCKETOUTLOOK_CONTACTS", contactsFile);
            Environment.SetEnvironmentVariable("POCKETOUTLOOK_OUTBOX", outbox);
        }

        public void Dispose()
        {
            File.Delete(contactsFile);
            File.Delete(outbox);
        }

        private void Run(string contacts, Action<Form> test)
        {
            File.WriteAllText(contactsFile, contacts);
            ProgramRunner.Run(typeof(AddressBookRouletteForm).Assembly, test);
        }

        /// <summary>
        /// Clicks Send and returns the text of the message box that it opens, closing it, or null
        /// where none opens.
        /// </summary>
        private static string Send(Form form)
        {
            string shown = null;
            // Clicking Send may open a modal box that blocks this thread, but a forms timer still
            // ticks inside the box's message loop. Each tick takes any open form other than the
            // tested one as the box, joins its private string fields with "|" so that caption and
            // text can both be matched, and closes it.
            Timer closer = new Timer();
            closer.Interval = 200;
            closer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open != form);
                if (box == null)
                    return;
                closer.Stop();
                shown = string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(field => field.FieldType == typeof(string)).Select(field => field.GetValue(box)));
                box.Close();
            };
            closer.Start();
            ProgramRunner.Menu(form, "Send").PerformClick();
            // Leaves the timer time to find a box; where none opens, shown stays null.
            ProgramRunner.Pause(500);
            closer.Dispose();
            return shown;
        }

        [Fact]
        public void SpinPicksAContactWithAMobileAndAMessage()
        {
            string contact = null, message = null;
            // Alex Doe's empty third field gives him no mobile number, so the spin must land on
            // one of the other two.
            Run("Alex,Doe,\nSam,Taylor,555 0101\nJo,Bloggs,555 0102\n", form =>
            {
                ProgramRunner.PressKey(form, Keys.Enter);
                contact = form.Controls["contactLabel"].Text;
                message = form.Controls["messageLabel"].Text;
                Send(form);
            });
            Assert.Contains(contact, new[] { "Sam Taylor", "Jo Bloggs" });
            Assert.Contains(message, Messages);
            string number = contact == "Sam Taylor" ? "555 0101" : "555 0102";
            Assert.Equal(number + "\t" + message + Environment.NewLine, File.ReadAllText(outbox));
        }

        [Fact]
        public void SpinWithNoMobileLeavesTheContactUnchosen()
        {
            Run("Alex,Doe,\n", form =>
            {
                ProgramRunner.PressKey(form, Keys.Enter);
                // The label keeps its starting text, so no contact was picked and Send opens no
                // box.
                Assert.Equal("Contact", form.Controls["contactLabel"].Text);
                Assert.Null(Send(form));
            });
            Assert.Equal("", File.ReadAllText(outbox));
        }

        [Fact]
        public void KeyOneChoosesAlexDoeAndTheFirstMessage()
        {
            // Alex Doe is listed second, so key 1 has to pick him by name rather than by place in
            // the file.
            Run("Sam,Taylor,555 0101\nAlex,Doe,555 0100\n", form =>
            {
                ProgramRunner.PressKey(form, Keys.D1);
                Assert.Equal("Alex Doe", form.Controls["contactLabel"].Text);
                Assert.Equal("You are the greatest", form.Controls["messageLabel"].Text);
            });
        }

        [Fact]
        public void SendGoesToTheChosenContactOnlyOnceOneIsChosen()
        {
            Run("Alex,Doe,555 0100\n", form =>
            {
                Assert.Null(Send(form));
                Assert.Equal("", File.ReadAllText(outbox));
                ProgramRunner.PressKey(form, Keys.D1);
                Assert.Contains("Message Sent", Send(form));
            });
            Assert.Equal("555 0100\tYou are the greatest" + Environment.NewLine, File.ReadAllText(outbox));
        }

        [Fact]
        public void SendToAContactWithNoMobileFails()
        {
            Run("Alex,Doe,\n", form =>
            {
                ProgramRunner.PressKey(form, Keys.D1);
                Assert.Contains("Send Message Failed", Send(form));
            });
            Assert.Equal("", File.ReadAllText(outbox));
        }
    }
}
