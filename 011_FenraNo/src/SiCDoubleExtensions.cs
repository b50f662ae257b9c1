namespace FenraNo
{
    using System;

    /// <summary>
    /// Class provides additional behaviors to the double type.
    /// </summary>
    public static class SiCDoubleExtensions
    {
        internal const double EPSILON = 2.220446049250313E-16;

        /// <summary>
        /// Determines if value1 is greater than or closer to value2 within
        /// epsilon.
        /// </summary>
        /// <param name="value1">The first value to compare.</param>
        /// <param name="value2">The second value to compare.</param>
        /// <returns>True or false.</returns>
        public static bool GreaterThanOrClose(
            this double value1,
            double value2)
        {
            return (value1 > value2 || AreClose(value1, value2)) ? true : false;
        }

        /// <summary>
        /// Determines if value1 is closer to value2 within epsilon.
        /// </summary>
        /// <param name="value1">The first value to compare.</param>
        /// <param name="value2">The second value to compare.</param>
        /// <returns>True or false.</returns>
        public static bool AreClose(this double value1, double value2)
        {
            bool retVal = false;
            
            // in case they are Infinities (then epsilon check does not work)
            if(value1 == value2)
            {
                retVal = true;
            }
            else
            {
                // This computes (|X-Y| / (|X|+|Y|+10.0)) < DBL_EPSILON.
                // (i.e. N == 1) See
                // http://fresh.t-systems-sfr.com/unix/src/lib/c/DEC-C/inc/float.h.html
                // Some problems with exact comparisons
                // http://www.devarticles.com/cprog/article.php/3310441/Comparing-Floats-and-the-Tolerance-Concept.htm
                // Some hints to choose a good epsilon
                // http://www.cygnus-software.com/papers/comparingfloats/comparingfloats.htm
                // In addition, an huge introduction can be found under
                // http://www.cs.princeton.edu/introcs/91float/
                double eps = (Math.Abs(value1) +
                    Math.Abs(value2) + 10.0) * EPSILON;

                double delta = value1 - value2;
                retVal = (-eps < delta) && (eps > delta);
            }

            return retVal;
        }

        /// <summary>
        /// Determines if value1 is less than or closer to value2 within
        /// epsilon.
        /// </summary>
        /// <param name="value1">The first value to compare.</param>
        /// <param name="value2">The second value to compare.</param>
        /// <returns>True or false.</returns>
        public static bool LessThanOrClose(this double value1, double value2)
        {
            return (value1 < value2 || AreClose(value1, value2)) ? true : false;
        }
    }
}
