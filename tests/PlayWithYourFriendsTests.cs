using System;
using System.Drawing;
using System.Windows.Forms;
using PlayWithYourFriends;
using Xunit;

namespace Tests
{
    public class PlayWithYourFriendsTests
    {
        private static void Run(Action<Form> test)
        {
            ProgramRunner.Run(typeof(GameForm).Assembly, test);
        }

        private static Bitmap Screenshot(Form form)
        {
            Bitmap shot = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
            using (Graphics graphics = Graphics.FromImage(shot))
            {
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
                for (int x = 0; x < first.Width; x += 2)
                    for (int y = 0; y < first.Height; y += 2)
                    {
                        Color pixel = first.GetPixel(x, y);
                        if (pixel.R != pixel.G || pixel.G != pixel.B)
                            coloured++;
                        if (pixel != later.GetPixel(x, y))
                            changed++;
                    }
                Assert.True(coloured > 500);
                Assert.True(changed > 100);
            });
        }

        [Fact]
        public void TheMoveMenuMovesTheTriangle()
        {
            Run(form =>
            {
                string[][] moves =
                {
                    new[] { "Left", "X:-0.2 Y:1 Z:0" }, new[] { "Right", "X:0 Y:1 Z:0" },
                    new[] { "Up", "X:0 Y:1.2 Z:0" }, new[] { "Down", "X:0 Y:1 Z:0" },
                    new[] { "Towards", "X:0 Y:1 Z:-0.2" }, new[] { "Away", "X:0 Y:1 Z:0" },
                };
                foreach (string[] move in moves)
                {
                    ProgramRunner.Menu(form, move[0]).PerformClick();
                    Assert.Equal(move[1], form.Text);
                }
            });
        }

        [Fact]
        public void TheArrowKeysAndEnterMoveTheTriangle()
        {
            Run(form =>
            {
                Keys[] keys = { Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Enter };
                string[] titles = { "X:-0.2 Y:1 Z:0", "X:0 Y:1 Z:0", "X:0 Y:1.2 Z:0", "X:0 Y:1 Z:0", "X:0 Y:1 Z:-0.2" };
                for (int i = 0; i < keys.Length; i++)
                {
                    ProgramRunner.PressKey(form, keys[i]);
                    Assert.Equal(titles[i], form.Text);
                }
            });
        }
    }
}
