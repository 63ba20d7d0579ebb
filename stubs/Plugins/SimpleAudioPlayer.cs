// Stand-in for the Plugin.SimpleAudioPlayer package: a player that makes no sound and prints
// what it would play.
using System;

namespace Plugin.SimpleAudioPlayer
{
    /// <summary>
    /// Load always succeeds without reading the file; Play and Stop only print its name.
    /// </summary>
    public interface ISimpleAudioPlayer
    {
        bool Load(string fileName);

        void Play();

        void Stop();
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer CreateSimpleAudioPlayer()
        {
            return new SilentPlayer();
        }

        private class SilentPlayer : ISimpleAudioPlayer
        {
            private string _fileName;

            public bool Load(string fileName)
            {
                _fileName = fileName;
                return true;
            }

            public void Play()
            {
                Console.WriteLine($"[audio] playing {_fileName}");
            }

            public void Stop()
            {
                Console.WriteLine($"[audio] stopped {_fileName}");
            }
        }
    }
}
