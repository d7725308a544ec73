/*
 * Base proxy for WPF framework content elements that builds the mapped view of the tree. Parents
 * come from the element's logical Parent, and unmapped ancestors are skipped when looking for a
 * mappable parent. Unmapped children are replaced by their own mappable descendants. When this
 * element is itself mapped, its mappable children get class and role indexes as recognition
 * properties. IsLoaded and BringIntoView are forwarded to the element.
 */
using System;
using System.Collections;
using System.Windows;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Domain.Net;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class FrameworkContentElementProxy : ContentElementProxy
	{
		#region Consts
		protected const string CLASSINDEX = ".classIndex" ;
		protected const string PRIORLABEL = ".priorLabel" ;
		public const String ROLEINDEX = ".roleIndex";
		#endregion

		public FrameworkContentElementProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base (domain, channel, theTestObject)
		{
		}
		
		public override ProxyTestObject GetMappableParent()
		{
			ProxyTestObject parentProxy = GetParent();
			// Recurses upward until a mapped ancestor is found, and returns null once the top of
			// the logical tree is reached.
			if (parentProxy != null && !parentProxy.ShouldBeMapped()) 
			{
				parentProxy = parentProxy.GetMappableParent();
			}		
			return parentProxy;
		}
		
		public override ProxyTestObject[] GetMappableChildren()
		{
			ProxyTestObject[] children = null;
			
			ProxyTestObject[] children2 = this.GetChildren();
			debug.Debug(this.theTestObject.ToString() + "->GetMappableChildren () children=" + children2);
			if (children2 != null) 
			{
				ArrayList theKids = new ArrayList(children2.Length);
				for (int i = 0; i < children2.Length; ++i) 
				{
					if (children2[i].ShouldBeMapped()) 
					{
						theKids.Add(children2[i]);
					}	
					else
					{
						// Unmapped children are flattened away, and their mappable children, found
						// recursively, take their place in the same order.
						ProxyTestObject[] grandchildren = children2[i].GetMappableChildren();
						for (int j = 0; grandchildren != null && j < grandchildren.Length; ++j)
						{
                            theKids.Add(grandchildren[j]);
						}
					}
				}
				// If no mappable children were found, children stays null rather than becoming an
				// empty array.
				if (theKids.Count > 0) 
				{
					children = new ProxyTestObject[theKids.Count];
					for (int i = 0; i < theKids.Count; ++i) 
					{
						children[i] = (ProxyTestObject) theKids[i];
					}
				}
			}
			// A list that starts with a DescribedObjectReference is returned without any indexes
			// being set.
			if (children != null && children[0] is DescribedObjectReference)
				return children;

			// Set classIndex and roleIndex of the mapped children
			if (children != null && ShouldBeMapped()) 
			{
				Hashtable tableClasses = new Hashtable ();
				Hashtable tableRoles = new Hashtable ();

				for (int i = 0; i < children.Length; ++i) 
				{
					String className = children [i].GetObjectClassName ();

					// Indexes count per class name in list order: for example, Button, Label,
					// Button get classIndex 0, 0 and 1, each added with 50.
					if (tableClasses.Contains (className))
						tableClasses [className] = new RecognitionIndex (((RecognitionIndex)tableClasses [className]).GetRecognitionIndex () + 1);
					else
						tableClasses [className] = new RecognitionIndex (0);

					children [i].AddRecognitionProperty (CLASSINDEX, tableClasses [className], 50);

					String roleName = children[i].GetRole();
					// Only children whose role is RadioButton get a roleIndex, counted the same
					// way and added with 75.
					if (roleName == "RadioButton")
					{
						if (tableRoles.Contains(roleName))
							tableRoles [roleName] = new RecognitionIndex (((RecognitionIndex)tableRoles [roleName]).GetRecognitionIndex () + 1);
						else
							tableRoles [roleName] = new RecognitionIndex (0);

						children [i].AddRecognitionProperty (ROLEINDEX, tableRoles [roleName], 75);
					}
				}
			}

			return children;
		}
		
		public override ProxyTestObject GetParent()
		{
			ProxyTestObject parent = null;
			DependencyObject myParent = ((FrameworkContentElement) theTestObject).Parent;
			if (myParent != null)
			{
				parent = domain.GetProxy(myParent, channel);
			}
			return parent;
		}
		
		public virtual bool IsLoaded()
		{
			return ((FrameworkContentElement) theTestObject).IsLoaded;
		}
		
		public virtual void BringIntoView()
		{
			((FrameworkContentElement) theTestObject).BringIntoView();
		}		
	}
}
