/*
 * Converts values between pixels and units along an axis. It does this through reflection, calling
 * a same-named method on a Utility type in a separately loaded assembly. Both public methods share
 * GetConvertedValue, which yields 0 whenever the conversion cannot run.
 */
using System;
using System.Reflection;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.PB
{
    public class UtilityWrapper
    {
        private static FtDebug debug = new FtDebug("UtilityWrapper");

        public UtilityWrapper()
        {
        }

        private static int GetConvertedValue(string convType,int val,Axis axis)
        {
            int retVal = 0;
            try
            {
                // The assembly, type and instance are looked up again on every call. If the
                // assembly cannot be loaded, the catch turns that into 0, as it does for a missing
                // type or method.
                Assembly assem = Assembly.Load("Sybase.PowerBuilder.DataWindow.Win");
                Type type = assem.GetType("Sybase.DataWindow.Utility");
                if (type != null)
                {
                    debug.Trace("Type Found");
                    object theTestObject = Activator.CreateInstance(type);
                    MethodInfo m = theTestObject.GetType().GetMethod(convType);
                    if (m != null)
                    {
                        debug.Trace("Method '" + convType + "' Found");
                        // Arguments are passed in (value, axis) order, and the result must unbox
                        // to int.
                        retVal = (int)m.Invoke(theTestObject,new object[] {val,axis});
                        debug.Trace("RetVal = " + retVal);
                    }
                }
            }
            catch(Exception e)
            {
                debug.Trace("Exception = " + e.Message);
            }
            return retVal;
        }

        public static int PixelsToUnits(int PixelValue, Axis Axis)
        {
            debug.Trace("Utility : PixelsToUnits (" + PixelValue + "," + Axis + ")");
            return GetConvertedValue("PixelsToUnits", PixelValue, Axis);
        }

        public static int UnitsToPixels(int UnitValue, Axis Axis)
        {
            debug.Trace("Utility : UnitsToPixels");
            return GetConvertedValue("UnitsToPixels", UnitValue, Axis);
        }

    }
}
