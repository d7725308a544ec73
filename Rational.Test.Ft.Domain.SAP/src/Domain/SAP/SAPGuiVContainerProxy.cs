using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiVContainerProxy : SAPGuiVComponentProxy
	{
		protected const string PROPERTY_CHILDREN = "Children";
		public ProxyTestObject mappedFirstChild = null;
		public ProxyTestObject firstChild = null;
		public int childCount = -1;
		public int mappedChildCount = -1;

		public SAPGuiVContainerProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) :
			base(domain, channel, theTestObject)
		{
		}
		public override ProxyTestObject[] GetChildren()
		{
			return GetProxies(((GuiContainer)theTestObject).Children);
		}

		public override ProxyTestObject[] GetMappableChildren()
		{
			// check cache
			ProxyTestObject[] mappableChildren = null;

			// childCount is never set in the code shown, so it stays -1 and the cache branch is
			// skipped. Children are rebuilt on every call.
			if (childCount != -1)
			{
				mappableChildren = new ProxyTestObject [mappedChildCount];
				ProxyTestObject temp = mappedFirstChild;

				int i =0;
				for (; i < mappedChildCount ; i++)
				{
					if (temp != null)
					{
						mappableChildren[i] = temp;
						temp = ((SAPGuiVComponentProxy)temp).mappedNextCtrl;
					}
				}

				// The loop always ends with i equal to mappedChildCount. A chain that breaks early
				// leaves null entries in the array instead of forcing a rebuild.
				if (i == mappedChildCount)
				{
					debug.Error("GetMappableChildren(): returning the cachedChildren");
					return mappableChildren;
				}					
			}
			
			ProxyTestObject[] children = GetChildren();
			if (children != null)
			{
				// See if any children are mappable.
				ArrayList mappable = new ArrayList(children.Length);
				
				for (int i = 0; i < children.Length; i++)
				{
					// Unmappable children, such as nested containers, are flattened. Their own
					// mappable descendants take their place, in order.
					if (children[i].ShouldBeMapped())
					{
						mappable.Add(children[i]);
					}
					else
					{
						ProxyTestObject[] mappableChild = children[i].GetMappableChildren();
						for (int j = 0; mappableChild != null && j < mappableChild.Length; j++)
						{
							mappable.Add(mappableChild[j]);
						}
					}
				}
				// With no mappable children this returns null, not an empty array. Callers such as
				// SetPriorLabelProperty would throw on null.
				if (mappable.Count > 0)
				{
					mappedChildCount = mappable.Count;
					mappableChildren = new ProxyTestObject [mappedChildCount];
					ProxyTestObject priorCtrl = null;
					for (int i = 0; i < mappable.Count; i++)
					{ 
						mappableChildren[i] = (ProxyTestObject)mappable[i];
						// for caching the Instance Variables
						if (mappableChildren[i] is SAPGuiVComponentProxy)
						{
							if (i == 0)
							{
								mappedFirstChild = mappableChildren[i];						
							}

							((SAPGuiVComponentProxy) mappableChildren[i]).mappedParentCtrl = this;
							((SAPGuiVComponentProxy) mappableChildren[i]).mappedPriorCtrl  = priorCtrl;

							if (priorCtrl != null)
							{
								((SAPGuiVComponentProxy) mappableChildren[i-1]).mappedNextCtrl = mappableChildren[i];
							}
						}
						// priorCtrl moves forward even for children that are not
						// SAPGuiVComponentProxy. In that case the cast on mappableChildren[i-1] in
						// the next step would fail.
						priorCtrl = mappableChildren[i];
					}
				}
			}
			return mappableChildren;
		}

		///<summary>
		/// Indicates whether a Recorder object should "map" this object, i.e. whether a region object 
		/// should be created for this object or regions should be created for its children.
		///
		/// All Container object are not to be Mapped. This was done in order to make a
		/// singke tap on the container work instead of two or more. By not mapping the
		/// container, we record only the children, example, Dialogs. Its assumed that 
		/// a container will not be targetted
		///</summary>
		public override bool ShouldBeMapped()
		{
			// Containers are never recorded themselves. Their children are recorded in their
			// place, and GetMappableParent and GetTopMappableParent skip over containers.
			return false;
		}
		///<summary>
		/// Sets the value of a given (settable) property, if it exists on the object.  This is 
		/// overriden to look for and use the proxy's PROPERTY_CHILDREN property.
		///
		/// Description 
		/// We override this because its possible that setting some properties could affect others.  
		/// The primary example is the value property.  Many times after the value is changed, the X,  
		/// Y, Width, and/or Height properties may change to reflect the new text and size of the 
		/// checkbox.
		///
		/// If for some reason you cannot set an object's property, you should throw a PropertyAccessException
		/// with an appropriate message.  If the property is not found on the object, you should throw a
		/// PropertyNotFoundException.
		///</summary>
		///<param name="propertyName">The name of the property to set</param>
		///<param name="propertyValue">The value of the property to set</param>
		///<seealso cref="Rational.Test.Ft.PropertyAccessException">Rational.Test.Ft.PropertyAccessException</seealso>
		///<seealso cref="Rational.Test.Ft.PropertyNotFoundException">Rational.Test.Ft.PropertyNotFoundException</seealso>
		public override void SetProperty(String propertyName,
			object propertyValue)
		{
			if (propertyName == PROPERTY_CHILDREN)
			{
				throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));
			}

			base.SetProperty(propertyName, propertyValue);
		}
		///<summary>
		/// Returns the properties of this object, including the "value properties" as defined by the 
		/// object's GetValueProperties()
		/// </summary>
		public override System.Collections.Hashtable GetProperties()
		{
			System.Collections.Hashtable props = base.GetProperties();
			return props;
		}

		///<summary>
		/// GetNonValueProperties
		///
		/// Description
		/// Since a container's recognition properties do not contain the PROPERTY_CHILDREN property, we
		/// can't just let the super class call GetProperty on the recognition properties because it will not find it.
		///</summary>
		public override System.Collections.Hashtable GetNonValueProperties()
		{
			System.Collections.Hashtable props = base.GetNonValueProperties();
			// Children is added here as a non-value property. It is not in the recognition
			// properties, and setting it is refused in SetProperty.
			props.Add(PROPERTY_CHILDREN, GetPropertyInternal(PROPERTY_CHILDREN));
			return props;
		}

		public ProxyTestObject FindById(string id, bool raise)
		{
			return domain.GetProxy(Invoke("FindById", null, new object[] { id, raise }), channel);
		}

		public ProxyTestObject FindByName(string name, string type)
		{
			return domain.GetProxy(Invoke("FindByName", null, new object[] { name, type }), channel);
		}

		/// <summary>
		/// The proxy of the first component with that name and type number (TypeAsNumber).
		/// </summary>
		public ProxyTestObject FindByNameEx(string name, long type)
		{
			return domain.GetProxy(Invoke("FindByNameEx", null, new object[] { name, type }), channel);
		}

		public ProxyTestObject[] FindAllByName(string name, string type)
		{
			return GetProxies((GuiComponentCollection)Invoke("FindAllByName", null, new object[] { name, type }));
		}

		/// <summary>
		/// The proxies of all the components with that name and type number (TypeAsNumber).
		/// </summary>
		public ProxyTestObject[] FindAllByNameEx(string name, long type)
		{
			return GetProxies((GuiComponentCollection)Invoke("FindAllByNameEx", null, new object[] { name, type }));
		}

		/// <summary>
		/// The proxy of the first component of that type that follows a label with that text.
		/// </summary>
		public ProxyTestObject FindByLabel(string text, string type)
		{
			return domain.GetProxy(Invoke("FindByLabel", null, new object[] { text, type }), channel);
		}

		/// <summary>
		/// A recorded scroll bar position is the Position that SetVerticalScrollBar and
		/// SetHorizontalScrollBar take, as the user area and the table control record it.
		/// </summary>
		protected override SAPMethodInfo GetProxyMethodInfo(GuiComponent component, object[] commandArray)
		{
			SAPMethodInfo info = base.GetProxyMethodInfo(component, commandArray);
			if ((info.method == "SetVerticalScrollBar" || info.method == "SetHorizontalScrollBar") && info.args.Length == 1)
			{
				info.args[0] = new Position(int.Parse(info.args[0].ToString()));
			}
			return info;
		}

		public void SetVerticalScrollBar(Position pos)
		{
			Invoke("SetVerticalScrollBar", null, new object[] { pos });
		}

		public void SetHorizontalScrollBar(Position pos)
		{
			Invoke("SetHorizontalScrollBar", null, new object[] { pos });
		}
	}
}
