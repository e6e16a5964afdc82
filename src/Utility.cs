namespace Tiny
{
    /// <summary>
    /// Class of utilities for working with Tiny.
    /// </summary>
    public class Utility
    {
        // Tier one classes should only have private constructors.
        private Utility()
        {
        }

        /// <summary>
        /// Pads an Integer with leading zeros and a sign ( + or - )  for memory dump.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string PadLeft( int n )
        {
            // A non-negative value gets a leading space so that it lines up with negative values
            // in the dump.
            string s;

            s = " ";
            if ( n < 0 )
            {
                s = "-";
            }
            // For example, -42 becomes "-00042" and 7 becomes " 00007". A value with more than
            // INTEGER_SIZE digits is not cut off, and int.MinValue makes Math.Abs throw.
            s = s + System.Math.Abs( n ).ToString().PadLeft( CConstants.INTEGER_SIZE, '0' );

            return s;
        }
    }
}
