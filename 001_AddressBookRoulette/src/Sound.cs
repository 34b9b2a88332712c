using System.IO;
using System.Media;

namespace AddressBookRoulette
{
    /// <summary>
    /// A WAV sound loaded from a stream, played without blocking the caller.
    /// </summary>
    public class Sound
    {
        private readonly SoundPlayer player;

        public Sound(Stream stream)
        {
            player = new SoundPlayer(stream);
            player.Load();
        }

        public void Play()
        {
            player.Play();
        }
    }
}
