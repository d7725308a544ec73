using Privaro.Test.Ft;
using Privaro.Test.Ft.Domain;
using Privaro.Test.Ft.Domain.Net.Wpf;
using System;

namespace Privaro.Test.Ft.Domain.Net.Wpf
{
/// <summary>
/// <p>Base .NET proxy class for static content elements, such as System.Windows.Documents.Run, 
/// System.Windows.Documents.Span or System.Windows.FrameworkContentElement class.</p> 
/// </summary>
[ThreadingModelAttribute(ThreadingModel.RUN_NOT_ON_HOST)]
public class TextElementProxy : FrameworkContentElementProxy
{

 /// <summary>
 /// Adds no behaviour of its own; everything comes from FrameworkContentElementProxy.
 /// </summary>
 public TextElementProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
		: base(domain, channel, theTestObject) 
 {

 }

}
}
