/*
 * Wraps an object returned by DataWindowWrapper.Get_dwObject and reads its Name through PBUtil on
 * each access, giving an empty string when the value is null.
 */
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.PB
{
    /// <summary>
    /// Summary description for dwObjectWrapper.
    /// </summary>
    public class dwObjectWrapper
    {
        private static FtDebug debug = new FtDebug("dwObject");

        private object dwObject = null;

        public dwObjectWrapper(object obj)
        {
            dwObject = obj;
        }

        public string Name
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(dwObject,"Name");
                return (obj != null) ? (string)obj : "";
            }
        }
    }
}
