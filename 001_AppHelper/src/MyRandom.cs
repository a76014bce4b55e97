/*
 * Each call seeds a fresh Random from a shared counter bumped by one, so values repeat across
 * runs.
 */
using System;

namespace AppHelper
{
    public static class MyRandom
    {
        static int seed = 11100;
        public static int GetRandom(int max = 0)
        {
            var rnd = new Random(seed = seed + 1);
            if (max == 0)
                return rnd.Next();
            else
                return rnd.Next(max);
        }
    }
}
