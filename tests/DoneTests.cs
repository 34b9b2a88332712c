/*
 * Runs each of the three form programs, clicks its Done menu item and expects Run to report that
 * the program ended.
 */
using System;
using Xunit;

namespace Tests
{
    public class DoneTests
    {
        [Theory]
        [InlineData(typeof(AddressBookRoulette.AddressBookRouletteForm))]
        [InlineData(typeof(Headset.HeadsetForm))]
        [InlineData(typeof(PlayWithYourFriends.GameForm))]
        public void DoneEndsTheProgram(Type form)
        {
            Assert.True(ProgramRunner.Run(form.Assembly, shown => ProgramRunner.Menu(shown, "Done").PerformClick()));
        }
    }
}
