/*
 * Two value-type wrappers over the object describing what lies under the pointer.
 * ObjectAtPointerWrapper reads Band, RowNumber and Gob through PBUtil on each access. It wraps
 * Band in DataWindowBand, which in turn reads Type, and wraps Gob in GraphicObjectWrapper. Missing
 * values fall back to BandType.None and to row -1. A default-constructed instance of either struct
 * holds null and passes it straight to PBUtil.
 */
using System;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.PB
{
    /// <summary>
    /// Summary description for DataWindowBand.
    /// </summary>
    public struct DataWindowBand
    {
        private static FtDebug debug = new FtDebug("DataWindowBand");

        private object bandObj;

        public DataWindowBand(object obj) {bandObj = obj;}

        public BandType Type
		{	
			get 
			{
                object obj = PBUtil.GetPowerBuilderPropertyValue(bandObj,"Type");
                return (obj != null) ? (BandType)obj : BandType.None;
			}
		}
    }

    public struct ObjectAtPointerWrapper
    { 
        private static FtDebug debug = new FtDebug("ObjectAtPointer");

        private object objectAtPointer;

        public ObjectAtPointerWrapper(object obj) {objectAtPointer = obj;}

        public DataWindowBand Band
		{	
			get 
			{
                return new DataWindowBand(PBUtil.GetPowerBuilderPropertyValue(objectAtPointer,"Band"));
			}
		}

        public int RowNumber
		{	
			get 
			{
                object obj = PBUtil.GetPowerBuilderPropertyValue(objectAtPointer,"RowNumber");
                return (obj != null) ? (int)obj : -1;
			}
		}
 
        public GraphicObjectWrapper Gob
		{	
			get 
			{
                return new GraphicObjectWrapper(PBUtil.GetPowerBuilderPropertyValue(objectAtPointer,"Gob"));
			}
		}
    }
}
