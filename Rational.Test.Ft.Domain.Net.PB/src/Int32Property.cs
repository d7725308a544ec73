/*
 * Wraps a raw property value and reads its nested "Value" property through PBUtil on every access.
 * It gives -1 when that lookup yields null.
 */
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.PB
{
    /// <summary>
    /// Summary description for Int32Property.
    /// </summary>
    public class Int32Property
    {
        private static FtDebug debug = new FtDebug("Int32Property");

        private object int32Value = null;

        public Int32Property(object obj)
        {
            int32Value = obj;
        }

        public int Value
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(int32Value,"Value");
                // The cast requires a boxed int. -1 is the only sign that the value could not be
                // read.
                return (obj != null) ? (int)obj : -1;
            }
        }
    }
}
