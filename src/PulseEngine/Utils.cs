using System;

namespace PulseEngine
{
    public static class Utils
    {
        /// <summary>
        /// The current Unix time in seconds.
        /// </summary>
        public static long TimeSeconds()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
