using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net.Wpf;
using System;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
/// <summary>
/// <p>Base .NET proxy class for static content elements, such as System.Windows.Documents.Run, 
/// System.Windows.Documents.Span or System.Windows.FrameworkContentElement class.</p> 
/// </summary>
[ThreadingModelAttribute(ThreadingModel.STA)]
public class TextElementProxy : FrameworkContentElementProxy
{

 /// <summary>
 /// Adds no behaviour of its own; everything comes from FrameworkContentElementProxy.
 /// </summary>
 public TextElementProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
		: base(domain, channel, theTestObject) 
 {

 }

}
}
