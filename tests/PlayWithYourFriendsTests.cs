/*
 * Tests the triangle program by screenshots, menu clicks and key presses. It checks that coloured
 * pixels appear and change over time, and that each move shifts the position shown in the form's
 * title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PlayWithYourFriends;
using Xunit;

namespace Tests
{
    public class PlayWithYourFriendsTests
    {
        // The title after each move of Left, Right, Up, Down, Towards and Away in turn.
        private static readonly string[] Titles =
            { "X:-0.2 Y:1 Z:0", "X:0 Y:1 Z:0", "X:0 Y:1.2 Z:0", "X:0 Y:1 Z:0", "X:0 Y:1 Z:-0.2", "X:0 Y:1 Z:0" };

        private static void Run(Action<Form> test)
        {
            ProgramRunner.Run(typeof(GameForm).Assembly, test);
        }

        private static Bitmap Screenshot(Form form)
        {
            Bitmap shot = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
            using (Graphics graphics = Graphics.FromImage(shot))
            {
                // CopyFromScreen reads what the screen shows, so the form must be visible and
                // uncovered for the frame to be seen.
                graphics.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, shot.Size);
            }
            return shot;
        }

        [Fact]
        public void TheTriangleShowsAndTurns()
        {
            Run(form =>
            {
                ProgramRunner.Pause(300);
                Bitmap first = Screenshot(form);
                ProgramRunner.Pause(500);
                Bitmap later = Screenshot(form);
                int coloured = 0, changed = 0;
                // Every second pixel in each direction is sampled; one whose red, green and blue
                // differ counts as coloured.
                for (int x = 0; x < first.Width; x += 2)
                    for (int y = 0; y < first.Height; y += 2)
                    {
                        Color pixel = first.GetPixel(x, y);
                        if (pixel.R != pixel.G || pixel.G != pixel.B)
                            coloured++;
                        if (pixel != later.GetPixel(x, y))
                            changed++;
                    }
                // More than 500 coloured samples show the triangle is drawn, and more than 100
                // changed ones show it moved between the shots.
                Assert.True(coloured > 500);
                Assert.True(changed > 100);
            });
        }

        [Fact]
        public void TheMoveMenuMovesTheTriangle()
        {
            Run(form =>
            {
                string[] moves = { "Left", "Right", "Up", "Down", "Towards", "Away" };
                for (int i = 0; i < moves.Length; i++)
                {
                    ProgramRunner.Menu(form, moves[i]).PerformClick();
                    Assert.Equal(Titles[i], form.Text);
                }
            });
        }

        [Fact]
        public void TheArrowKeysAndEnterMoveTheTriangle()
        {
            Run(form =>
            {
                // Enter stands for Towards, so the five keys match the first five titles.
                Keys[] keys = { Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Enter };
                for (int i = 0; i < keys.Length; i++)
                {
                    ProgramRunner.PressKey(form, keys[i]);
                    Assert.Equal(Titles[i], form.Text);
                }
            });
        }
    }
}
