/*
 * Keeps an object passed at construction and exposes Rows, which returns a new one-element array
 * holding an empty string on every read.
 */
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.PB
{
    /// <summary>
    /// Summary description for DataWrapper.
    /// </summary>
    public class DataWrapper
    {
        private static FtDebug debug = new FtDebug("DataWrapper");

        private object data;

        public DataWrapper(object obj)
        {
            data = obj;
        }

        public object[] Rows
        {
            get 
            {
                debug.Trace("TODO : get_Rows");
                return new object[] {""};
            }
        }
    }
}
