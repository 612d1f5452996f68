// Stands in for CenterSpace.Free.MersenneTwister: its bounds over MathNet.Numerics' Mersenne Twister.
using System;

namespace CenterSpace.Free
{
    public class MersenneTwister
    {
        readonly MathNet.Numerics.Random.MersenneTwister random;

        public MersenneTwister(int seed)
        {
            random = new MathNet.Numerics.Random.MersenneTwister(seed);
        }

        /// <summary>An integer from the closed range [min, max].</summary>
        public int Next(int min, int max)
        {
            return (int)Math.Floor(min + ((double)max - min + 1) * random.NextDouble());
        }

        /// <summary>An integer from the closed range [0, max].</summary>
        public int Next(int max)
        {
            return Next(0, max);
        }

        /// <summary>A real number from [0, 1).</summary>
        public double NextDouble()
        {
            return random.NextDouble();
        }

        /// <summary>A real number from (0, 1).</summary>
        public double NextDoublePositive()
        {
            double d;
            while ((d = random.NextDouble()) == 0) { }
            return d;
        }
    }
}
