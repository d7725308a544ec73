/*
 * Proxy for a ProgressBar whose only change is to report the role "ProgressBar". Range values such
 * as Minimum, Maximum and Value come from RangeBaseProxy. The constructor cast throws
 * InvalidCastException for any other object.
 */
using System;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using System.Windows.Controls;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class ProgressBarProxy : RangeBaseProxy
    {
        ProgressBar myTestObject;
        public ProgressBarProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            myTestObject = (ProgressBar)theTestObject;
            
        }

        public override String GetRole()
        {
            return "ProgressBar";
        }
    }
}
