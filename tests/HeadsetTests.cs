/*
 * Tests the headset program through the system-state file. Each test points SYSTEMSTATE_FILE at
 * its own temporary file, writes the headset line into it, runs the program and reads the text of
 * the form's first control.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Headset;
using Xunit;

namespace Tests
{
    public class HeadsetTests : IDisposable
    {
        private readonly string stateFile = Path.GetTempFileName();

        public HeadsetTests()
        {
            Environment.SetEnvironmentVariable("SYSTEMSTATE_FILE", stateFile);
        }

        public void Dispose()
        {
            File.Delete(stateFile);
        }

        private void SetHeadset(int present)
        {
            File.WriteAllText(stateFile, "HardwareHeadsetPresent=" + present + "\n");
        }

        private static string RunAndReadLabel()
        {
            string text = null;
            ProgramRunner.Run(typeof(HeadsetForm).Assembly, form => text = form.Controls[0].Text);
            return text;
        }

        [Fact]
        public void TheLabelShowsTheStateAtStart()
        {
            SetHeadset(1);
            Assert.Equal("Headset Present", RunAndReadLabel());
            SetHeadset(0);
            Assert.Equal("No Headset", RunAndReadLabel());
            // With no state file the value is null, which must also show as No Headset.
            File.Delete(stateFile);
            Assert.Equal("No Headset", RunAndReadLabel());
        }

        [Fact]
        public void PluggingAndPullingTheHeadsetChangesTheLabel()
        {
            SetHeadset(0);
            ProgramRunner.Run(typeof(HeadsetForm).Assembly, form =>
            {
                Label label = (Label)form.Controls[0];
                SetHeadset(1);
                // The state is only polled on a timer, so the label can change only after a wait.
                Assert.True(ProgramRunner.WaitFor(() => label.Text == "Headset Present"));
                SetHeadset(0);
                Assert.True(ProgramRunner.WaitFor(() => label.Text == "No Headset"));
            });
        }
    }
}
