/*
 * Wraps a graphic object and reads its Name, Empty, X and Y values through PBUtil on each access.
 * Missing values fall back to an empty name and to Empty being true. X and Y are not read
 * directly: the raw value is handed to Int32Property, whose Value getter performs a second lookup.
 */
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.PB
{
    /// <summary>
    /// Summary description for GraphicObject.
    /// </summary>
    public class GraphicObjectWrapper
    {
        private static FtDebug debug = new FtDebug("GraphicObject");

        public object graphicObject = null;

        public GraphicObjectWrapper(object obj)
        {
            graphicObject = obj;
        }

        public string Name
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(graphicObject,"Name");
                return (obj != null) ? (string)obj : "";
            }
        }
 
        public bool Empty
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(graphicObject,"Empty");
                return (obj != null) ? (bool)obj : true;
            }
        }

        public Int32Property X
        {	
            get 
            {
                return new Int32Property(PBUtil.GetPowerBuilderPropertyValue(graphicObject,"X"));
            }
        }

        public Int32Property Y
        {	
            get 
            {
                return new Int32Property(PBUtil.GetPowerBuilderPropertyValue(graphicObject,"Y"));
            }
        }
    }
}
