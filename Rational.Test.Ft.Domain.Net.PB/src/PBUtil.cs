/*
 * Reads a public instance property from any object by name through reflection, logging the value
 * it finds. A null object or name, a missing property, or a getter or lookup that throws all give
 * null, and exceptions are caught and logged rather than passed on.
 */
using System;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using System.Reflection;

using System.Windows.Forms;

namespace Rational.Test.Ft.Domain.Net.PB
{
    class PBUtil
    {
        private static FtDebug debug = new FtDebug("RadioButtonProxy");

        public static object GetPowerBuilderPropertyValue(object obj, string propertyName)
        {
            object tt = null;

            if ((null == obj) || (null == propertyName))
            {
                debug.Trace("Input NULL for GetPowerBuilderPropertyValue");
                return null;
            }

            try
            {
                // GetProperty with only a name matches public properties and throws
                // AmbiguousMatchException on overloads; the catch below turns that into null.
                PropertyInfo thisPropInfo = obj.GetType().GetProperty(propertyName);
                if (null != thisPropInfo)
                {
                    tt = thisPropInfo.GetValue(obj, null);
                    if (null != tt)
                        debug.Trace("GetPowerBuilderPropertyValue(" + obj.GetType().Name + "," + propertyName + ") = " +
                            tt.ToString());
                }
            }
            catch (Exception e)
            {
                debug.Trace("Exception in getting PB Property " + e.Message);
            }

            return tt;
        }
    }
}
