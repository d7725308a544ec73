using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Domain.Siebel
{
    /// <summary>
    /// Interface to install Siebel listener and thereby
    /// notify Agent Services
    /// </summary>
    [ComVisible(true), Guid("C2D4E35C-0404-4a6f-93C4-3D78485192DB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInfestSiebel
    {
        /// <summary>
        /// Installs siebel listener 
        /// </summary>
        /// <param name="site"></param>
        void InfestSiebel([MarshalAs(UnmanagedType.IUnknown)]object site);
    }
}
