/*
 * Wraps one WPF Visual so the test framework can treat it as a graphical test object: it maps it
 * into the object tree, answers coordinate queries and drives mouse actions on it. Parents come
 * from the visual tree. When there is no visual parent, the code falls back through the hosting
 * window handle to a Windows Forms control. Children come from the visual tree, with the logical
 * tree and hit testing offered as other routes, and are wrapped through domain.GetProxy. Mouse
 * actions first raise the top window and check visibility, then turn object-relative points into
 * screen points and hand them to BaseChannelScreen. Subclasses supply the real client rectangle,
 * clickable point and state checks; the base versions here return zero sizes, the origin or false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Interfaces.WPF;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;


namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Summary description for VisualProxy.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.STA)]
	public class VisualProxy : ObjectProxy, IWpfGraphical, IGraphical
	{
		#region DisconnectObject class names
		/// <summary>
		/// Class names handed to the ObjectMap for disconnected objects. The new modifier marks
		/// each one as hiding any same-named member of the base class. In this class only
		/// WPFVISUALTESTOBJECT_CLASSNAME is returned, by GetTestObjectClassName.
		/// </summary>
		public	 new	 const	string	WPFVISUALTESTOBJECT_CLASSNAME	=	"WpfVisualTestObject";
		public	 new	 const	string	WPFGUITESTOBJECT_CLASSNAME									=	"WpfGuiTestObject";
		public	 new	 const	string	WPFGUISUBITEMTESTOBJECT_CLASSNAME							=	"WpfGuiSubitemTestObject";
		public	 new	 const	string	WPFSTATELESSGUISUBITEMTESTOBJECT_CLASSNAME					=	"WpfStatelessGuiSubitemTestObject";			
		public	 new	 const	string	WPFTOPLEVELSUBITEMTESTOBJECT_CLASSNAME						=	"WpfTopLevelSubitemTestObject";		    
		public	 new	 const	string	WPFTOPLEVELTESTOBJECT_CLASSNAME								=	"WpfTopLevelTestObject";							
		public	 new	 const	string	WPFFRAMETESTOBJECT_CLASSNAME								=	"WpfFrameTestObject";			
		public	 new	 const	string	WPFFRAMESUBITEMTESTOBJECT_CLASSNAME							=	"WpfFrameSubitemTestObject";				
		public	 new	 const	string	WPFTEXTGUISUBITEMTESTOBJECT_CLASSNAME						=	"WpfTextGuiSubitemTestObject";				
		public	 new	 const	string	WPFTEXTSELECTGUISUBITEMTESTOBJECT_CLASSNAME					=	"WpfTextSelectGuiSubitemTestObject";			
		public	 new	 const	string	WPFTOGGLEGUITESTOBJECT_CLASSNAME							=	"WpfToggleGUITestObject";				
		public   new	 const  string  WPFTOGGLETESTOBJECT_CLASSNAME								=   "WpfToggleTestObject";
		public	 new	 const	string	WPFTRACKBARTESTOBJECT_CLASSNAME								=	"WpfTrackbarTestObject";				    
		public	 new	 const	string	WPFSELECTGUISUBITEMTESTOBJECT_CLASSNAME						=	"WpfSelectGuiSubitemTestObject";
		#endregion DisconnectObject class names
		#region Members
		/// <summary>
		/// The WPF test object being described.
		/// </summary>
		private Visual myTestObject= null;
		/// <summary>
		/// Keys for recognition properties added to children. GetMappableChildren attaches
		/// CLASSINDEX to every mappable child and ROLEINDEX to radio buttons only.
		/// </summary>
		protected const string CLASSINDEX = ".classIndex";
		protected const string PRIORLABEL = ".priorLabel";
		public 	const string ROLEINDEX = ".roleIndex";
		#endregion Members

		/// <summary>
		/// Instance lists filled by the hit-test callbacks during GetChildrenAtPoint. They are
		/// cleared at the start of each call, so results from an earlier call do not carry over.
		/// </summary>
		protected ArrayList hitTestRslts = new ArrayList();
		protected ArrayList c = new ArrayList();
		#region Constructors
		///Method: Constructor
		///<summary>
		///Constructor for VisualProxy.
		///</summary>
		///<param name="domain">
		///The NET domain.
		///</param>
		///<param name="channel">
		///The channel over which to communicate.
		///</param>
		///<param name="theTestObject">
		///The test object to be described.
		///</param>
		///<precon>
		///None.
		///</precon>
		///<postcon>
		///None.
		///</postcon>
		///
		public VisualProxy(NetTestDomainImplementation domain, IChannel channel,object theTestObject) : base(domain, channel,theTestObject)
		{
			// Keeps the same object as the base theTestObject, typed as Visual for the coordinate
			// calls. A non-null argument that is not a Visual makes this cast throw
			// InvalidCastException, so construction fails.
			myTestObject = (Visual)theTestObject;
		}
		#endregion Constructors	
		#region ProxyTestObject methods

		/// <summary>
		/// Method:		GetTestObjectClassName
		/// <summary> Return the disconnect class name for use by the ObjectMap.
		/// </summary>
		/// <returns>A string containing the disconnect class name for use by the ObjectMap.</returns>
		/// <precons>None.</precons>
		/// <postcons>None.</postcons>
		///
		public override string GetTestObjectClassName()
		{
			return WPFVISUALTESTOBJECT_CLASSNAME;
		}
		protected 	 System.Windows.Media.HitTestResultBehavior HitTestResultFunc(System.Windows.Media.HitTestResult result) 
		{
			// Records each visual the hit test reports. Returning Continue lets WPF go on
			// reporting every visual under the point instead of stopping at the first, which is
			// topmost.
			System.Windows.DependencyObject directlyUnderMouse = result.VisualHit;
			hitTestRslts.Add(directlyUnderMouse);
			return System.Windows.Media.HitTestResultBehavior.Continue;
		}
		protected  System.Windows.Media.HitTestFilterBehavior HitTestFilterFunc(System.Windows.DependencyObject potentialHitTestTarget)
		{
			// Sees every candidate the hit test visits, including ones away from the point.
			// Returning Continue keeps all of them in the test.
			c.Add(potentialHitTestTarget);
			return System.Windows.Media.HitTestFilterBehavior.Continue;
		}

		public virtual ProxyTestObject[] GetChildrenAtPoint(System.Drawing.Point screenPt)
		{
			ProxyTestObject[] _children = null;

			// The screen point is converted into this visual's own coordinates, because
			// PointHitTestParameters expects a point relative to the visual being hit-tested.
			System.Windows.Point ptIncurrentTestObjectCoords = ((Visual)this.theTestObject).PointFromScreen( WpfConverter.GetWpfPoint(screenPt));
			hitTestRslts.Clear();
			c.Clear();

			System.Windows.Media.VisualTreeHelper.HitTest((Visual)this.theTestObject,
				new System.Windows.Media.HitTestFilterCallback(HitTestFilterFunc),
				new System.Windows.Media.HitTestResultCallback(HitTestResultFunc),
				new System.Windows.Media.PointHitTestParameters(ptIncurrentTestObjectCoords));

			// Builds proxies from the visuals HitTestResultFunc recorded as hit; the filter's list
			// also holds visuals away from the point. Null is returned, not an empty array, when
			// nothing is found.
			if(hitTestRslts.Count > 0)
			{
				_children = new ProxyTestObject[hitTestRslts.Count];
				for(int i = 0; i < hitTestRslts.Count; i++)
				{
					// Each hit visual is wrapped in a proxy in the order hit testing reported it,
					// topmost first.
					_children[i] = this.domain.GetProxy(hitTestRslts[i],this.channel);
				}
			}
			return _children;
		}
		/// <summary>
		/// Returns the unwrapped logical parent as a ProxyTestObject.
		/// </summary>
		/// <returns></returns>
		public virtual	ProxyTestObject GetLogicalParent()
		{
			ProxyTestObject	_parent = null;
			// Only a parent that is itself a Visual becomes a proxy. A logical parent that is not
			// a Visual, or no parent at all, yields null.
			DependencyObject logicalParent = LogicalTreeHelper.GetParent((Visual)this.theTestObject);
			if(logicalParent!=null)
			{
				if(logicalParent is Visual)
				{
					_parent = this.domain.GetProxy((System.Windows.Media.Visual)logicalParent,this.channel);
				}
			}

			return _parent;
		}
		public virtual	ProxyTestObject[] GetLogicalChildren()
		{
			ArrayList	a = new ArrayList();

			try
			{
				// Logical children may include non-visual items such as plain strings or content
				// elements; only Visual children are wrapped.
				IEnumerator childen = LogicalTreeHelper.GetChildren((Visual)this.theTestObject).GetEnumerator();
				while(childen.MoveNext())
				{
					object	obj = childen.Current;
					if(obj!=null)
					{
						if(obj is System.Windows.Media.Visual)
						{
							a.Add(this.domain.GetProxy((System.Windows.Media.Visual)obj,this.channel));
						}
					}
				}
			}
			catch(Exception e)
			{
				// An exception while enumerating is logged, and whatever proxies were already
				// collected are still returned.
				debug.Debug(e.Message);
				debug.Debug(e.StackTrace);
			}

			ProxyTestObject[] childObjects = null;
			if(a.Count > 0)
			{
				childObjects = new ProxyTestObject[a.Count];
				// Null rather than an empty array is returned when no Visual children were found.
				a.CopyTo(childObjects);
			}
			return childObjects;
		}

		/// <summary>
		/// Returns a list of unwrapped Visual children for the given Visual object.
		/// </summary>
		/// <param name="parent">Visual object.</param>
		/// <returns>A list of Visual objects that are children of the given object.</returns>
		protected List<Visual> GetVisualChildren(Visual parent)
		{
			List<Visual> children = new List<Visual>();

			try
			{
				// Children are read by index from VisualTreeHelper. If it throws partway, the
				// children gathered so far are returned and the error is only logged.
				int nChildren = VisualTreeHelper.GetChildrenCount(parent);
				for (int i=0; i<nChildren; i++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(parent, i);
					if ( child != null && child is Visual )
						children.Add((Visual) child);
				}
			}
			catch(Exception e)
			{
				debug.Debug(e.Message);
				debug.Debug(e.StackTrace);
			}

			return children;
		}

		/// <summary>
		/// Returns an array of Visual objects from GetVisualChildren.
		/// </summary>
		/// <returns>An array of Visual objects.</returns>
		public virtual	ProxyTestObject[] GetVisualChildren()
		{
			List<Visual> list = GetVisualChildren((Visual) this.theTestObject);
			ProxyTestObject[] children = null;
			if (list.Count>0)
			{
				children = new ProxyTestObject[list.Count];
				for (int i=0; i<list.Count; i++ )
				{
					try 
					{
						// A proxy that fails to build is logged, and its slot in the array stays
						// null, so callers may see null entries.
						children[i] = this.domain.GetProxy(list[i], this.channel);
					}
					catch(Exception e)
					{
						debug.Error("UnExpected Exception: " + e.Message);
						debug.Error(e.StackTrace);
					}
				}
			}
			return children;
		}

		/// <summary>
		/// Method:		GetVisualParent
		/// <summary>Returns the visual parent or null if it is not a member of the visual tree
		/// </summary>
		/// <returns>A Visual.</returns>
		/// <precons>None.</precons>
		/// <postcons>None.</postcons>
		//
		protected Visual  GetVisualParent(Visual obj)
		{
			Visual _parent = null;
			DependencyObject tempParent = null;
			try
			{
				// A direct call is tried first. If it throws InvalidOperationException, the same
				// call is repeated through the visual's Dispatcher.Invoke, which runs it on the
				// thread that owns the visual.
				tempParent = System.Windows.Media.VisualTreeHelper.GetParent(obj);
			}
			catch(System.InvalidOperationException)
			{
				if(Rational.Test.Ft.Util.FtDebug.DEBUG)
				{
					debug.debug("InvalidOperation in GetVisualParent. Using delegate..");
				}

				Delegate_GetParent  dd = new Delegate_GetParent(System.Windows.Media.VisualTreeHelper.GetParent);
				// Dispatcher.Invoke returns object, so the result is type-checked before use; a
				// non-DependencyObject result leaves tempParent null.
				object rslt = obj.Dispatcher.Invoke(dd,new object[]{obj});
				if(rslt is DependencyObject)
				{
					tempParent =  (DependencyObject)rslt;
				}
			}
			catch (Exception e)
			{
				if(Rational.Test.Ft.Util.FtDebug.DEBUG)
				{
					debug.Error("UnExpected Exception in GetParent:  " +	e.GetType().ToString());
				}
				debug.Error(e.StackTrace);
			}

			//Check tempParent type
			if(tempParent is Visual)
			{
				_parent = (Visual)tempParent;
			}	
				

			return _parent;
		}
		/// <summary>
		/// This is the delgate for thread marshalling.
		/// </summary>
		/// <param name="visual"></param>
		/// <returns></returns>
		private delegate System.Windows.PresentationSource Delegate_FromVisual(System.Windows.Media.Visual visual);

		
		// returns null or a ProxyTestObject
		public virtual ProxyTestObject GetVisualParent()
		{
			ProxyTestObject _parent = null;

			// Wraps the Visual returned by the protected overload in a proxy; null stays null.
			Visual obj = GetVisualParent((Visual) this.theTestObject);
			if(obj!=null)
			{
				_parent = this.domain.GetProxy(obj, this.channel);
			}
			return _parent;
		}

		/// <summary>
		/// Has the signature of VisualTreeHelper.GetParent so it can be passed to Dispatcher.Invoke
		/// in GetVisualParent.
		/// </summary>
		public delegate DependencyObject Delegate_GetParent(DependencyObject obj);

		// returns the unwrapped top mappable parent as a ProxyTestObject
		public override ProxyTestObject GetTopMappableParent()
		{
			ProxyTestObject _parent = null;

			// The root is found first. If the root is not to be mapped, the search is handed on to
			// the root's own GetTopMappableParent.
			ProxyTestObject topParent = GetTopParent();
			if(topParent!=null)
			{
				if(!topParent.ShouldBeMapped())
				{
					_parent = topParent.GetTopMappableParent();
				}
				else
				{
					_parent = topParent;
				}
			}
			else
			{
				if(this.ShouldBeMapped())
				{
					_parent = this;
				}
			}

			return _parent;
		}

		// returns the unwrapped top of an object as a ProxyTestObject
		public override ProxyTestObject GetTopParent()
		{
			ProxyTestObject _parent = this;
			// Climbs GetParent to the last non-null ancestor. Each step can pass from the visual
			// tree to the hosting window, as GetParent does. With no parent at all the result is
			// this object.
			for (ProxyTestObject obj = this.GetParent(); obj!=null; obj=obj.GetParent())
			{ 
				_parent = obj;
			}
			return _parent;
		}
		
		// return the unwrapped mappable parent as a ProxyTestObject
		public override ProxyTestObject GetMappableParent()
		{
			// Unmappable ancestors are skipped by recursion. The first ancestor whose
			// ShouldBeMapped is true is returned, or null when the chain runs out.
			ProxyTestObject obj = GetParent();
			if(obj!=null)
			{
				if(!obj.ShouldBeMapped())
				{
					obj = obj.GetMappableParent();
				}
			}
			return obj;
		}

		#region Strategy IGuiMapping implementation

		/// <summary>
		///  return the parent as a test object
		/// </summary>
		/// <returns></returns>
		public override ProxyTestObject GetParent()
		{
			// The visual tree is tried first. The window-handle route below runs only when there
			// is no visual parent, typically at the root of a WPF window.
			ProxyTestObject obj =   GetVisualParent();
			if(obj==null)
			{
				if(Rational.Test.Ft.Util.FtDebug.DEBUG)
				{
					debug.debug("VisualParent " + (obj==null ? "<NULL>": obj.GetType().ToString()));
				}

				PresentationSource ps = null;
				try
				{
					// FromVisual finds the PresentationSource hosting this visual. On
					// InvalidOperationException the call is repeated through the visual's
					// Dispatcher.
					ps = System.Windows.PresentationSource.FromVisual(this.myTestObject);
				}
				catch(Exception e)
				{
					if(Rational.Test.Ft.Util.FtDebug.DEBUG)
					{
						debug.StackTrace("exception calling FromVisual,will use delegate " + e.GetType().ToString(),e,Rational.Test.Ft.Util.DebugTrace.MessageLevel.CRITICAL);
					}
					if(e is System.InvalidOperationException)
					{
						Delegate_FromVisual dd = new Delegate_FromVisual(System.Windows.PresentationSource.FromVisual);
						object rslt = myTestObject.Dispatcher.Invoke(dd,new object[]{myTestObject});
						if(rslt is PresentationSource)
						{
							ps = (PresentationSource)rslt;
						}
						if(Rational.Test.Ft.Util.FtDebug.DEBUG)
						{
							debug.verbose("FromHandle using delegate gave  " + (rslt==null ? "<NULL>" : rslt.GetType().ToString()));
						}
					}
				}
				if(ps!=null)
				{
					// Only an HwndSource has a window handle. For other presentation sources the
					// parent stays null.
					if(ps is System.Windows.Interop.HwndSource)
					{
						IntPtr hndl = ((System.Windows.Interop.HwndSource)ps).Handle;
						Rational.Test.Ft.Domain.Pdf.IWinControl win = new Rational.Test.Ft.Domain.Pdf.Win32Object(hndl);
				
						IntPtr hwndParent = System.IntPtr.Zero;
						// The first accessible parent is read. If its HWND is zero, the loop keeps
						// climbing until it finds a non-zero handle or runs out of parents.
						Rational.Test.Ft.Domain.Pdf.IWinControl accessibleParent = win.AccessibleParent;
						if(accessibleParent!=null)
						{
							hwndParent = accessibleParent.HWND; 
						}
						bool bAbort = false;
						while(hwndParent == System.IntPtr.Zero)
						{
							win = win.AccessibleParent;
							if(win!=null)
							{
								hwndParent = win.HWND;
							}
							else
							{
								bAbort = true;
								break;
							}
						}

						// When the climb ran out of parents, bAbort is set and null is returned.
						if(!bAbort)
						{
							// Control.FromHandle gives a Windows Forms control only when the
							// handle belongs to one; otherwise it gives null, and that null is
							// what reaches domain.GetProxy.
							System.Windows.Forms.Control c = System.Windows.Forms.Control.FromHandle(hwndParent);
				
							obj = domain.GetProxy(c);
						}
					}
				}
			}
			return obj;
		}

		/// <summary>Return the mappable children of the object as an array TestObjects
		/// </summary>
		/// <returns>ProxyTestObject[]</returns>
		/// <precons>None.</precons>
		/// <postcons></postcons>
		///
		public override ProxyTestObject[] GetMappableChildren()
		{
			ProxyTestObject[]	o = null;
			// Children come from GetChildren, which here means the visual tree. Unmappable
			// children are replaced by their own mappable descendants, found recursively, so the
			// result is a flattened list.
			ProxyTestObject[]	list = GetChildren();
			if(Rational.Test.Ft.Util.FtDebug.DEBUG)
			{
				debug.Debug(this.theTestObject.ToString() +"->GetMappableChildren () children=" + list);
			}
			if(list!=null)
			{
				ArrayList al = new ArrayList(list.Length);
				for (int i=0; i<list.Length; i++)
				{
					if(list[i].ShouldBeMapped())
					{
						al.Add(list[i]);
					}
					else
					{
						ProxyTestObject[] moreChildren = list[i].GetMappableChildren();
						for(int m = 0; moreChildren!=null && m < moreChildren.Length; m++)
							al.Add(moreChildren[m]);
					}
				}

				if(al.Count > 0)
				{
					o = new ProxyTestObject[al.Count];
					for(int x=0; x < al.Count; x++)
						o[x] = (ProxyTestObject) al[x];
				}
			}

			// When the first entry is a DescribedObjectReference, the list is returned without
			// adding any index properties.
			if ( o!=null && o[0] is DescribedObjectReference )
				return o;

			// Indices are added only when this object is itself mapped. Each mappable child is
			// numbered within its class name from 0 in list order; for example, children Button,
			// Button, TextBox get classIndex 0, 1 and 0.
			if(o!=null && this.ShouldBeMapped())
			{
				Hashtable h = new Hashtable();
				Hashtable h2 = new Hashtable();
				for (int i=0; i<o.Length; i++)
				{
					string name = o[i].GetObjectClassName();
					if(h.Contains(name))
					{
						// A new RecognitionIndex is stored for each step, so every child keeps its
						// own index object instead of sharing one that later changes.
						h[name] = new RecognitionIndex(((RecognitionIndex)h[name]).GetRecognitionIndex()+1);
					}
					else
					{
						h[name] = new RecognitionIndex(0);
					}
					o[i].AddRecognitionProperty(CLASSINDEX,h[name],50);

					// Radio buttons also get a role index counted only among radio buttons, with
					// weight 75 against 50 for the class index.
					string role = o[i].GetRole();
					if(role=="RadioButton")
					{
						if(h2.Contains(role))
						{
							h2[role] = new RecognitionIndex(((RecognitionIndex)h2[role]).GetRecognitionIndex()+1);
						}
						else
						{
							h2[role] = new RecognitionIndex(0);
						}
						o[i].AddRecognitionProperty(ROLEINDEX,h2[role],75);
					}
				}
			}

			return o;
		}
		#endregion

		#region WPF implementations

		/// <summary>
		/// Looks up the tree until the first object of a certain child type 
		/// is found.
		/// </summary>
		/// <typeparam name="childItem"></typeparam>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected childItem FindVisualParent<childItem>(DependencyObject obj) 
			where childItem : DependencyObject
		{
			// Walks upward from the parent of obj, so obj itself is never returned even if it
			// matches. Null is returned when the root is reached without a match.
			DependencyObject parent = VisualTreeHelper.GetParent(obj);

			while (parent != null && !(parent is childItem))
				parent = VisualTreeHelper.GetParent(parent);

			if ((parent!=null) &&(parent is childItem))
				return (childItem)parent;
			
			return null;
		}

		/// <summary>
		/// Looks down the tree until the first object of a certain child type 
		/// is found.
		/// </summary>
		/// <typeparam name="childItem"></typeparam>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected childItem FindVisualChild<childItem>(DependencyObject obj) 
			where childItem : DependencyObject
		{
			// Depth-first, in child order: each child is tested before its own subtree is
			// searched, and the first match ends the search.
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);
				if (child != null && child is childItem)
					return (childItem)child;

				childItem childOfChild = FindVisualChild<childItem>(child);
				if (childOfChild != null)
					return childOfChild;
			}
			return null;
		}

		/// <summary>
		/// Looks down the tree to find all children of a certain child type.
		/// </summary>
		/// <typeparam name="childItem"></typeparam>
		/// <param name="obj"></param>
		/// <returns>A List of child type objects.</returns>
		protected List<childItem> FindVisualChildren<childItem>(DependencyObject obj) 
			where childItem : DependencyObject
		{
			List<childItem> list = new List<childItem>();
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);
				// A matching child is added, and its descendants are not searched. Only
				// non-matching children are descended into, so nested matches below a match are
				// skipped.
				if (child != null && child is childItem)
					list.Add((childItem) child);
				else
					list.AddRange(FindVisualChildren<childItem>(child));
			}
			return list;
		}
		#endregion WPF implementations

		#endregion ProxyTestObject methods

		#region IGroupProvider Members

		/// <summary>
		/// Method:		GetChildren
		/// <summary>Will return the children of the object as an array of ProxyTestObjects
		/// </summary>
		/// <returns>ProxyTestObject[]</returns>
		/// <precons>None.</precons>
		/// <postcons>None.</postcons>
		///
		public override ProxyTestObject[] GetChildren() 
		{
			// The group children are the visual children, so GetMappableChildren also works on the
			// visual tree.
			return GetVisualChildren();
		}

		#endregion

		protected DependencyObject getTopParent(DependencyObject child)
		{
			// Climbs the visual tree alone, with no window-handle fallback, and returns child
			// itself when it has no visual parent.
			DependencyObject result = child;
			DependencyObject parent = VisualTreeHelper.GetParent(child);

			while (parent != null)
			{
				result = parent;
				parent = VisualTreeHelper.GetParent(parent);
			}

			return result;
		}

		#region IGraphical interface 

		public void Click(MouseModifiers modifiers, System.Drawing.Point pt)
		{
			// The System.Drawing overloads in this region only wrap their points in DPoint and
			// forward to the DPoint versions, which do the work.
			this.Click(modifiers, new DPoint(pt));
		}
		
		public void Click(System.Drawing.Point pt)
		{
			this.Click(new DPoint(pt));
		}

		public virtual void Click()
		{
			this.Click(MouseModifiers.Left());
		}

		public virtual void Click(MouseModifiers modifiers)
		{
			// Click without a point aims at the centre of the client rectangle, while DoubleClick,
			// Drag and Hover without a point use GetClickablePoint.
			System.Windows.Point pt = this.GetCenterPoint();
			this.Click(modifiers, new DPoint(pt.X, pt.Y));
		}

		public void DoubleClick(MouseModifiers modifiers, System.Drawing.Point pt)
		{
			this.DoubleClick(modifiers, new DPoint(pt));
		}

		public void DoubleClick(System.Drawing.Point pt)
		{
			this.DoubleClick(MouseModifiers.Left(), pt);
		}

		public virtual void DoubleClick()
		{
			this.DoubleClick(MouseModifiers.Left());
		}

		public virtual void DoubleClick(MouseModifiers modifiers)
		{
			// In this base class GetClickablePoint is (0, 0), the object's top-left corner, unless
			// a subclass overrides it.
			System.Windows.Point pt = this.GetClickablePoint();
			this.DoubleClick(modifiers, new DPoint(pt.X, pt.Y));
		}

		public void Drag(MouseModifiers modifiers, System.Drawing.Point pt1, System.Drawing.Point pt2)
		{
			this.Drag(modifiers, new DPoint(pt1), new DPoint(pt2));
		}

		public void Drag(System.Drawing.Point pt1, System.Drawing.Point pt2)
		{
			this.Drag(MouseModifiers.Left(), new DPoint(pt1), new DPoint(pt2));
		}

		public virtual void Drag()
		{
			this.Drag(MouseModifiers.Left());
		}

		public void DragToScreenPoint(MouseModifiers modifiers, System.Drawing.Point objectPt, System.Drawing.Point screenPt)
		{
			this.DragToScreenPoint(modifiers, new DPoint(objectPt), new DPoint(screenPt));
		}

		public void DragToScreenPoint(System.Drawing.Point objectPt, System.Drawing.Point screenPt)
		{
			this.DragToScreenPoint(MouseModifiers.Left(), objectPt, screenPt);
		}

		public void DragToScreenPoint(System.Drawing.Point screenPt)
		{
			this.DragToScreenPoint(new DPoint(screenPt));
		}

		public object GetChildAtPoint(System.Drawing.Point pt)
		{
			return this.GetChildAtPoint(new DPoint(pt));
		}

		public void Hover(double secondDelay, System.Drawing.Point pt)
		{
			this.Hover(secondDelay, new DPoint(pt));
		}

		public void Hover(System.Drawing.Point pt)
		{
			this.Hover(new DPoint(pt));
		}

		public bool IsPointInObject(System.Drawing.Point screenPt)
		{
			return this.IsPointInObject(new DPoint(screenPt));
		}

		public void MouseMove(MouseModifiers modifiers, System.Drawing.Point pt)
		{
			this.MouseMove(modifiers, new DPoint(pt));
		}

		public void MouseMove(System.Drawing.Point pt)
		{
			this.MouseMove(MouseModifiers.Left(), pt);
		}

		public void NClick(int clickCount, MouseModifiers modifiers, System.Drawing.Point pt)
		{
			this.NClick(clickCount, modifiers, new DPoint(pt));
		}

		public void NClickDrag(int clickCount, MouseModifiers modifiers, System.Drawing.Point pt1, System.Drawing.Point pt2)
		{
			this.NClickDrag(clickCount, modifiers, new DPoint(pt1), new DPoint(pt2));
		}

		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, System.Drawing.Point objectPt, System.Drawing.Point screenPt)
		{
			this.NClickDragToScreenPoint(clickCount, modifiers, new DPoint(objectPt), new DPoint(screenPt));
		}

		///<summary>Drags an object from the center point to the bottom right corner.
		///</summary>
		///<param name="modifiers">
		///Mouse modifiers.
		///</param>
		///<precon>None.</precon>
		///<postcon>None.</postcon>
		public virtual void Drag(MouseModifiers modifiers)
		{
			// The drag starts at the clickable point and ends one unit inside the far corner of
			// the client rectangle; for a 100 by 40 rectangle the end point is (99, 39), both in
			// object coordinates.
			System.Windows.Point pt1 = this.GetClickablePoint();
			System.Windows.Rect pt2 = this.GetClientRectangle();
			System.Windows.Point pt = new System.Windows.Point(pt2.Width-1, pt2.Height-1);
			this.Drag(modifiers, new DPoint(pt1.X, pt1.Y), new DPoint(pt.X, pt.Y));
		}

		///<summary>Return the clipped screen rectangle.
		///</summary>
		///<returns>System.Drawing.Rectangle.</returns>
		///<precon>None.</precon>
		///<postcon>None.</postcon>
		public virtual System.Drawing.Rectangle GetClippedScreenRectangle()
		{
			// The object's screen rectangle is intersected with the clipped rectangle of its
			// mappable parent, which recurses up the mappable chain, so the result is the part
			// visible through every mapped ancestor.
			System.Drawing.Rectangle rcScreenClient = this.GetScreenRectangle();
			ObjectProxy.debug.Verbose("GetClippedScreenRect : ScreenRectangle for " + this.myTestObject.GetType().ToString()  + " is " + rcScreenClient.ToString());

			ProxyTestObject mappableParent = this.GetMappableParent();
			// Mappable parents that do not implement IWpfGraphical add no clipping; the rectangle
			// is then returned unclipped.
			if(mappableParent!=null && mappableParent is IWpfGraphical)
			{
				System.Drawing.Rectangle rcParentScreenClient = ((FrameworkElementProxy)mappableParent).GetClippedScreenRectangle();

				// An empty parent rectangle means nothing of the parent is visible, so this object
				// counts as not visible either. Intersect also yields Empty when the two
				// rectangles do not overlap.
				if (!rcParentScreenClient.IsEmpty)
				{
					rcScreenClient.Intersect(rcParentScreenClient);
				}
				else
				{
					return System.Drawing.Rectangle.Empty;
				}
			}
			
			return rcScreenClient;
		}

		public virtual System.Drawing.Point GetScreenPoint()
		{
			System.Windows.Point clientPt = this.GetClickablePoint();
			// The clickable point is turned into a System.Drawing point and then goes back through
			// DPoint to ObjectPointToScreen.
			return GetScreenPoint(WpfConverter.GetNetPoint(clientPt));
		}

		public virtual System.Drawing.Point GetScreenPoint(DPoint pt)
		{
			return this.ObjectPointToScreen(pt);
		}
		public virtual System.Drawing.Point GetScreenPoint(System.Windows.Point clientPt)
		{
			return this.ObjectPointToScreen(clientPt);
		}

		public virtual System.Drawing.Point GetScreenPoint(System.Drawing.Point pt)
		{
			return this.GetScreenPoint(new DPoint(pt));
		}

		public virtual System.Drawing.Rectangle GetScreenRectangle()
		{
			try
			{
				// Only the origin is transformed to screen coordinates; width and height come from
				// GetClientRectangle unscaled. The (int) casts truncate, so an origin of 10.7
				// becomes 10.
				System.Windows.Point pt = myTestObject.PointToScreen(new System.Windows.Point(0.0,0.0));

				System.Windows.Size rect = this.GetClientRectangle().Size;

				return new System.Drawing.Rectangle((int)pt.X, (int)pt.Y, (int)rect.Width, (int)rect.Height);
			}
			catch(System.InvalidOperationException )
			{
				// This object probably doesn't have a window handle. Just return 0,0,0,0.
			}

			// A zero rectangle here makes GetClippedScreenRectangle, and so NClick, treat the
			// object as not visible.
			return new System.Drawing.Rectangle(0,0,0,0);
		}

		public virtual bool HasFocus()
		{
			// This and IsEnabled, IsOpaque and IsShowing answer false in this base class;
			// subclasses are expected to override them.
			return false;
		}

		public virtual void Hover()
		{
			System.Windows.Point pt = this.GetClickablePoint();
			this.Hover(new DPoint(pt.X, pt.Y));
		}

		public virtual void Hover(double secondDelay)
		{
			System.Windows.Point pt = this.GetClickablePoint();
			this.Hover(secondDelay, new DPoint(pt.X, pt.Y));
		}

		public virtual bool IsEnabled()
		{
			return false;
		}

		public virtual bool IsOpaque()
		{
			return false;
		}

		public virtual bool IsShowing()
		{
			return false;
		}

		#endregion IGraphical interface

		#region IGraphical extension methods
		public virtual void Click(DPoint pt)
		{
			this.Click(MouseModifiers.Left(), pt);
		}

		public virtual void DoubleClick(DPoint pt)
		{
			this.DoubleClick(MouseModifiers.Left(), pt);
		}

		public virtual void Click(MouseModifiers modifiers, DPoint pt)
		{
			this.NClick(1, modifiers, pt);
		}

		public virtual void DoubleClick(MouseModifiers modifiers, DPoint pt)
		{
			this.NClick(2, modifiers, pt);
		}

		public virtual void Drag(DPoint pt1, DPoint pt2)
		{
			this.Drag(MouseModifiers.Left(), pt1, pt2);
		}

		public virtual void DragToScreenPoint(DPoint objectPt, DPoint screenPt)
		{
			this.DragToScreenPoint(MouseModifiers.Left(), objectPt, screenPt);
		}

		public virtual void MouseMove(DPoint pt)
		{
			this.MouseMove(MouseModifiers.Left(), pt);
		}

		protected virtual bool IsPointWithinObject(System.Windows.Point objectPoint)
		{
			return this.GetClientRectangle().Contains(objectPoint);
		}

		public virtual bool IsPointInObject(DPoint screenPt)
		{
			// With the base IsShowing always false, this returns false unless a subclass overrides
			// IsShowing. The test uses the unclipped screen rectangle.
			if (this.IsShowing())
			{
				return this.GetScreenRectangle().Contains(screenPt.GetPoint());
			}
			return false;
		}

		public virtual void NClick(int clickCount, MouseModifiers modifiers, DPoint pt)
		{
			// Raises the top window and scrolls if needed before any coordinates are read, so the
			// later screen positions reflect the updated layout.
			GetObjectReadyForAction(pt);

			// Throws UnableToPerformActionException when the client rectangle is WPF's Rect.Empty.
			System.Windows.Point controlLocalPoint = CheckPointInObject(pt);

			System.Windows.UIElement theControl = (System.Windows.UIElement) this.theTestObject;

			System.Drawing.Rectangle	visible = this.GetClippedScreenRectangle();
			if (FtDebug.DEBUG)
			{
				debug.Verbose("NClick-ClippeRect: " + visible);
			}
			System.Drawing.Point		screenPt = this.ObjectPointToScreen(pt);
			// The click is sent only when the screen point lies inside the visible, clipped
			// rectangle.
			if (!visible.IsEmpty && visible.Contains(screenPt))
			{
				if (FtDebug.DEBUG)
				{
					debug.Verbose("NClick -object point to screen: " + screenPt); 
				}
				BaseChannelScreen.NClick(clickCount, modifiers, screenPt);
			}
			else if(screenPt!=System.Drawing.Point.Empty)
			{
				if (FtDebug.DEBUG)
				{
					debug.Error("VisualProxy:NClick: screen point is outside the visible rectangle, not going to click anywhere");
				}
			}
			else
			{
				// ObjectPointToScreen returns (0, 0) when the conversion fails. That equals
				// Point.Empty, so a failed conversion ends here with an exception rather than
				// being logged and skipped.
				throw new UnableToPerformActionException ("No point found for subobject");
			}
		}

		public virtual void Drag(MouseModifiers modifiers, DPoint pt1, DPoint pt2)
		{
			// Unlike NClick, the drag and move methods convert their points straight to screen
			// coordinates without clipping checks; only the DragToScreenPoint variants call
			// GetObjectReadyForAction first.
			BaseChannelScreen.Drag(modifiers, this.ObjectPointToScreen(pt1), this.ObjectPointToScreen(pt2));
		}

		public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, DPoint pt1, DPoint pt2)
		{
			BaseChannelScreen.NClickDrag(clickCount, modifiers, this.ObjectPointToScreen(pt1), this.ObjectPointToScreen(pt2));
		}

		///<summary>Drags this object from its center to the specified point.</summary>
		///<param name="screenPt">
		///The point to drag the mouse to.
		///</param>
		///<precon>None.</precon>
		///<postcon>None.</postcon>
		public virtual void DragToScreenPoint(DPoint screenPt)
		{
			System.Windows.Point objectPt = this.GetClickablePoint();
			this.DragToScreenPoint(MouseModifiers.Left(), new DPoint(objectPt.X, objectPt.Y), screenPt);
		}

		///<summary>Drags the mouse to the specified point using the specifed mouse buttons.</summary>
		///<param name="objectPt">The point of origin.</param>
		///<param name="screenPt">The destination point.</param>
		///<param name="modifiers">The mouse buttons to be used - Left, right.</param>
		///<example>
		///		Dim point1 As Point4, point2 As Point4
		///		' locations are relative to this object.
		///		point1.X = 2: point1.Y = 3
		///		point2.X = 10: point2.Y = 10
		///
		///		' drag point1 to point2
		///		ParentGroupbox.txtName.DragToScreenPoint point1, ParentGroupbox.txtFirstName.GetScreenPoint(point2)
		///</example>
		///<precon>None.</precon>
		///<postcon>None.</postcon>
		public virtual void DragToScreenPoint(MouseModifiers modifiers, DPoint objectPt, DPoint screenPt)
		{
			this.GetObjectReadyForAction();
			// Only the starting point is relative to this object; the destination is already a
			// screen point and is passed through as is.
			BaseChannelScreen.DragToScreenPoint(modifiers, this.ObjectPointToScreen(objectPt), screenPt.GetPoint());
		}

		public virtual void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, DPoint objectPt, DPoint screenPt)
		{
			this.GetObjectReadyForAction();
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, this.ObjectPointToScreen(objectPt), screenPt.GetPoint());
		}

		public virtual void MouseMove(MouseModifiers modifiers, DPoint pt)
		{
			BaseChannelScreen.MouseMove(modifiers, this.ObjectPointToScreen(pt));
		}

		public virtual void Hover(DPoint pt)
		{
			// A delay of 0 is passed, so this hover uses no extra wait.
			this.Hover(0, pt);
		}
    
		public virtual void Hover(double secondDelay, DPoint pt)
		{
			BaseChannelScreen.Hover(secondDelay, this.ObjectPointToScreen(pt));
		}

		public virtual object GetChildAtPoint(DPoint pt)
		{
			return null;
		}

		#endregion IGraphical extension methods

		#region logic extracted from visual proxy to support DSF WrapperControlProxy (e.g. to WPFGUIBaseProxy)

		protected virtual bool ScrollIntoView()
		{
			return true;
		}

		protected virtual System.Drawing.Point ScrollIntoView(DPoint Pt)
		{
			// The base does no scrolling: it only turns the point into a screen point. Subclasses
			// that can scroll return the point after scrolling.
			return GetScreenPoint( Pt.GetPoint() );
		}

		protected virtual System.Drawing.Point ScrollIntoView(System.Windows.Point clientPt)
		{
			return this.ScrollIntoView(new DPoint(clientPt.X,clientPt.Y));
		}

		protected virtual System.Drawing.Point ScrollIntoView(System.Drawing.Point Pt)
		{
			return this.ScrollIntoView(new DPoint(Pt));
		}

		protected virtual System.Windows.Point GetCenterPoint()
		{
			System.Windows.Rect rect = this.GetClientRectangle();
			// Halves the client size; for a 100 by 40 rectangle the centre is (50, 20). The
			// rectangle's own offset is not added.
			return new System.Windows.Point(rect.Width/2, rect.Height/2);
		}
 
		protected virtual System.Windows.Point GetClickablePoint()
		{
			return new System.Windows.Point(0, 0); 
		}

		protected virtual System.Drawing.Rectangle GetClippedClientRectangleToScreen()
		{
			return this.GetClippedScreenRectangle();
		}

		protected virtual System.Windows.Rect GetClientRectangle()
		{
			// The base size is zero. Such a rectangle is not WPF's Rect.IsEmpty, so
			// CheckPointInObject still runs; with width 0, X is first set to -1 and then raised to
			// 1.
			return new System.Windows.Rect(0, 0, 0, 0);
		}

		protected virtual bool BringWindowToFront()
		{
			bool onTop = false;

			// Only a top parent that implements ITopWindow can be raised. It is also cast to
			// IFrame to restore it when iconified, and then activated.
			ProxyTestObject oParent = this.GetTopParent();
			if (oParent is ITopWindow)
			{
				if(((IFrame)((ITopWindow)oParent)).IsIconified())
				{
					((IFrame)((ITopWindow)oParent)).Restore();
				}
				((ITopWindow)oParent).Activate();
				onTop = true;
			}

			return onTop;
		}

		protected virtual bool GetObjectReadyForAction()
		{
			bool bFullyVisible = true;

			// When the window could not be raised, visibility is not checked and the action goes
			// ahead as is.
			if (this.BringWindowToFront())
			{
				// make sure the object is fully visible 
				// check the visibility of the whole object

				System.Drawing.Rectangle rcVisible = this.GetClippedScreenRectangle();
				if (rcVisible == System.Drawing.Rectangle.Empty)
				{
					// Base ScrollIntoView returns true. A false answer from a subclass aborts the
					// action; otherwise UpdateLayout makes WPF apply the scroll before coordinates
					// are read.
					if(this.ScrollIntoView() == false)
					{
						throw new UnableToPerformActionException ("controlproxy.objectnotinview");
					}
					((System.Windows.UIElement)this.theTestObject).UpdateLayout();
				}
			}
			// bFullyVisible is never changed, so every path that returns gives true; failure is
			// signalled by the exception instead.
			return bFullyVisible;
		}


		// try to make sure the point is fully visible
		protected virtual bool GetObjectReadyForAction(DPoint pt)
		{
			bool bFullyVisible = true;

			if (this.BringWindowToFront())
			{
				// make sure the object is fully visible 
				// check the visibility of the whole object

				System.Drawing.Rectangle rcVisible = this.GetClippedScreenRectangle();
				if (rcVisible == System.Drawing.Rectangle.Empty)
				{
					// The scroll result is ignored and nothing is thrown. NClick finds out later
					// from the clipped rectangle whether the point is visible.
					this.ScrollIntoView(pt);
					((System.Windows.UIElement)this.theTestObject).UpdateLayout();
				}
			}

			return bFullyVisible;
		}

		// Method:  CheckPointInObject
		///<summary>Make sure the pt is within the bounds of the object - Point.
		///
		///</summary>
		///<Exception cref="UnableToPerformActionException">Thrown when unable to locate the point in the object.</Exception>
		///<returns>System.Windows.Point.</returns>
		protected virtual System.Windows.Point CheckPointInObject(DPoint dpt)
		{
			System.Windows.Point wpt = WpfConverter.GetWpfPoint(dpt);

			System.Windows.Rect rect = this.GetClientRectangle();
			// Clamps the point to the range 1 to size - 1 on each axis. For a 100 by 40 rectangle,
			// (150, -5) becomes (99, 1), and an edge value of 0 becomes 1.
			if (!rect.IsEmpty)
			{
				if(wpt.X >= rect.Width)
				{
					wpt.X = rect.Width-1;
				}
				if(wpt.X <= 0)
				{
					wpt.X = 1;
				}
				if(wpt.Y >= rect.Height)
				{
					wpt.Y = rect.Height-1;
				}
				if(wpt.Y <= 0)
				{
					wpt.Y = 1;
				}
			}
			else
			{
				throw new UnableToPerformActionException ("No point found for subobject.");
			}

			return wpt;
		}

		// Method:  ObjectPointToScreen
		protected virtual System.Drawing.Point ObjectPointToScreen(DPoint pt)
		{
			return this.ObjectPointToScreen(WpfConverter.GetWpfPoint(pt));
		}

		protected virtual System.Drawing.Point ObjectPointToScreen(System.Windows.Point pt)
		{
			try
			{
				// PointToScreen throws InvalidOperationException when the visual is not connected
				// to a PresentationSource. That case is turned into (0, 0), which NClick treats as
				// having no point.
				System.Windows.Point clientPt = this.myTestObject.PointToScreen(pt);

				return WpfConverter.GetNetPoint(clientPt);
			}
			catch(System.InvalidOperationException)
			{
				// This object probably doesn't have a window handle. Just return 0,0.
			}
			return new System.Drawing.Point(0,0);
		}

		protected virtual System.Windows.Point PointToClient(System.Windows.Point screenPt)
		{
			try
			{
				// Converts the other way, from screen into this visual's coordinates, with the
				// same (0, 0) result when the visual is not connected.
				return this.myTestObject.PointFromScreen(screenPt);
			}
			catch(System.InvalidOperationException)
			{
				// This object probably doesn't have a window handle. Just return 0,0.
			}
			return new System.Windows.Point(0,0);
		}

		protected virtual System.Windows.Point PointToClient(System.Drawing.Point screenPt)
		{
			return this.PointToClient(WpfConverter.GetWpfPoint(screenPt));
		}

		protected virtual System.Drawing.Rectangle RectangleToScreen(System.Windows.Rect rect)
		{
			try
			{
				// Only the rectangle's corner is transformed; its width and height are copied
				// unscaled and truncated to integers.
				System.Windows.Point pt = this.myTestObject.PointToScreen(new System.Windows.Point(rect.X, rect.Y));

				return new System.Drawing.Rectangle((int)pt.X, (int)pt.Y, (int)rect.Width, (int)rect.Height);
			}
			catch(System.InvalidOperationException )
			{
				// This object probably doesn't have a window handle. Just return 0,0,0,0.
			}

			return new System.Drawing.Rectangle(0,0,0,0);
		}
		#endregion logic from VisualProxy
	}
}
