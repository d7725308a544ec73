using System;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel.Internal
{
    /// <summary>
    /// Helper to ensure same object is marshalled only once
    /// per domain instance, ref counting for subsequent calls.
    /// </summary>
    public class SiebelCASProviderMarshalHelper
    {
        private static FtDebug   debug = new FtDebug("SiebelDomain");

        /// <summary>
        /// Keeping a static reference holds the provider alive for as long as it is published.
        /// </summary>
        static private MarshalByRefObject m_casProvider;
        private const string CASINFOPROVIDER = "SiebelCASProviderMarshalHelper";
        private static int m_refCount = 0;

        //< Private constructor to prevent client from creating an instance
        private SiebelCASProviderMarshalHelper(){}

        /// <summary>
        /// Helper method to setup CAS Provider object
        /// </summary>
        /// <param name="casProvider"></param>
        public static int MarshallCASInfoProvider(MarshalByRefObject casProvider)
        {
            debug.Debug("Marshalling object : RefCount: {0}", m_refCount);
            // Only the first call publishes the object; later calls just count up. When SetData
            // fails, the count stays zero and the next call tries again.
            if (m_refCount == 0)
            {
                try
                {
                    AppDomain.CurrentDomain.SetData(CASINFOPROVIDER, casProvider);
                    m_casProvider = casProvider; // remote and forget
                    m_refCount++;
                }
                catch (Exception ex)
                {
                    debug.Error("MarshalSiebelCASInfoProvider:Exception:" + ex.Message);
                }
            }
            else
            {
                m_refCount++;
            }
            return m_refCount;
        }

        /// <summary>
        /// Helper method to unmarshal CAS Provider object
        /// </summary>
        /// 
        public static int UnmarshallCASInfoProvider()
        {
            // The count is not guarded, so an extra unmarshal takes it below zero, and then it
            // never reaches zero again.
            m_refCount--;
            debug.Debug("UnMarshalSiebelCASInfoProvider - Unmarshalling object : RefCount: {0}", m_refCount);
            if (m_refCount == 0)
            {
                try
                {
                    // Unmarshall the setInstance so that GC can kick in and collect it.
                    AppDomain.CurrentDomain.SetData(CASINFOPROVIDER, null);
                }
                catch (Exception ex)
                {
                    debug.Error("UnMarshalSiebelCASInfoProvider:Exception:", ex.Message);
                }
                finally
                {
                    m_casProvider = null;

                    // remove linkages now that we are unmarshalling CAS Info Provider
                    System.GC.Collect();
                }
            }
            return m_refCount;
        }
    }
}
