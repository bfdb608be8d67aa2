using System;
using System.Text;
using System.Globalization;

namespace DradeVik.Tplus.Utils
{
	/// <summary>
	/// Conversions of arrays to strings and an ordering of byte arrays.
	/// </summary>
	public class ArrayUtils
	{
        ///<summary>
        /// Wandelt einen Array in einen coplett umgewandelten StringArray um.
        ///</summary>
        ///<param name="array">zu wandelnder Array</param>
        ///<returns>
        /// StringArray mit den enthaltenen Werten des umgewandelten Arrays
        ///</returns>
        ///<exception cref="ArgumentOutOfRangeException"></exception>
        ///<exception cref="Exception"></exception>
        public static string[] ToStringArray(Array array)
	    {
	        // An empty array returns early because the range overload throws when fromIndex equals
	        // Length.
	        if (array.Length < 1)
	            return new string[0];
            return ToStringArray(array, 0, array.Length);
		}
	
        ///<summary>
        /// Wandelt einen Array in einen StringArray um.
        ///</summary>
        ///<param name="array">zu wandelnder Array</param>
        ///<param name="fromIndex">Startindex</param>
        ///<param name="length">Maximale Anzahl</param>
        ///<returns>
        /// StringArray mit den enthaltenen Werten des umgewandelten Arrays
        ///</returns>
        ///<exception cref="ArgumentOutOfRangeException"></exception>
        ///<exception cref="Exception"></exception>
		public static string[] ToStringArray(Array array, int fromIndex, int length)
		{
			// Negative fromIndex or length is not checked here and fails later in the array access
			// or allocation.
			if( fromIndex >= array.Length )
				throw new ArgumentOutOfRangeException("fromIndex");
			if ( fromIndex + length > array.Length )
				throw new ArgumentOutOfRangeException("length");

            // Element type is taken directly from the array type.
            Type baseType = array.GetType().GetElementType();
			string[] stringArray = new string[length];

			for( int index = fromIndex; index < fromIndex+length; index++)
			{
				// Values are converted with the current culture, so numbers and dates format per
				// machine settings.
				stringArray[index-fromIndex] = Convert.ToString(Convert.ChangeType(array.GetValue(index),baseType,CultureInfo.CurrentCulture));
			}

			return stringArray;
			
		}

        ///<summary>
        /// Wandelt einen Array in einen String um.
        ///</summary>
        ///<param name="array">zu wandelnder Array</param>
        ///<returns>
        /// String mit den enthaltenen Werten des umgewandelten Arrays
        ///</returns>
        ///<exception cref="ArgumentOutOfRangeException"></exception>
        ///<exception cref="Exception"></exception>
        public static string ToString(Array array)
        {
            if (array.Length < 1)
                return "";
            return ToString(array, 0, array.Length);
        }

        ///<summary>
        /// Wandelt einen Array in einen String um.
        ///</summary>
        ///<param name="array">zu wandelnder Array</param>
        ///<param name="fromIndex">Startindex</param>
        ///<param name="length">Maximale Anzahl</param>
        ///<returns>
        /// String mit den enthaltenen Werten des umgewandelten Arrays
        ///</returns>
        ///<exception cref="ArgumentOutOfRangeException"></exception>
        ///<exception cref="Exception"></exception>
        public static string ToString(Array array, int fromIndex, int length)
        {
            if (fromIndex >= array.Length)
                throw new ArgumentOutOfRangeException("fromIndex");
            if (fromIndex + length > array.Length)
                throw new ArgumentOutOfRangeException("length");

            Type baseType = array.GetType().GetElementType();
            
            // Byte arrays are decoded as UTF-8 text rather than joined as numbers.
            if (baseType == typeof(Byte))
                return Encoding.UTF8.GetString((byte[]) array, fromIndex, length);

            StringBuilder stringVal = new StringBuilder(length);

            for (int index = fromIndex; index < fromIndex + length; index++)
            {
                // Element strings are joined with no separator, so {1, 23} and {12, 3} give the
                // same result.
                stringVal.Append(Convert.ToString(Convert.ChangeType(array.GetValue(index), baseType, CultureInfo.CurrentCulture)));
            }

            if (stringVal.Length <= 0)
                return "";
            else
                return stringVal.ToString();
        }

        /// <summary>
        /// Null sorts before any array and a shorter array before a longer one; equal lengths
        /// compare byte by byte, unsigned.
        /// </summary>
        public static int Compare(byte[] x, byte[] y)
        {
            int val = 0;
            if (x != null && y == null)
                val = 1;
            else if (x == null && y != null)
                val = -1;
            else if (x == null && y == null)
                val = 0;
            else if (x.Length > y.Length)
                val = 1;
            else if (x.Length < y.Length)
                val = -1;
            else
            {
                for (int i = 0; i < x.Length; i++)
                {
                    val = x[i].CompareTo(y[i]);
                    if (val != 0)
                        break;
                }
            }
            return val;
        }
	}
}
