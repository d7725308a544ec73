using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using Rectangle = System.Drawing.Rectangle;
using String = System.String;
using System.Security.Policy;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary>
    /// Proxy for the PDF outline (bookmark) tree; subitems are addressed by a List of Text names
    /// ordered from the root down.
    /// </summary>
    public class OutlineProxy : GenericProxy 
    {
        protected const string TESTDATA_TREE = "tree";
        protected string TESTDATA_TREE_DESCRIPTION = Message.Fmt("pdfsupport.outlineproxy.tree");

	
        public OutlineProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
			: base (domain, channel, theTestObject)
		{
		}

        /// <summary>
        /// With a outline proxy, you must pass a List object where the sublist is a sequence
        /// of components starting from the root to the outlineitem list. Also, if you are selecting a tree
        /// item, it is the last thing on the list.
        /// 
        /// For example, if going to all apps -> add remove programs -> the list should be
        /// { All apps, add remove programs }
        /// 
        /// Also note that this is making use of things tha are "hidden" by the outline control. The only way you
        /// can find out info is with that List object. Said List object must exactly match the hierarchy that we have
        /// found the page under. We just need to concatenate things together.
        /// </summary>
        public override object GetSubitem(Subitem item)
        {
            if (item is Rational.Test.Ft.Script.List) 
            {
                Rational.Test.Ft.Script.List theList = (Rational.Test.Ft.Script.List)item;
                Subitem[] allItems = theList.GetSubitems();
                ProxyTestObject foundItem = null;

                ProxyTestObject[] children = GetChildren();
                // othw keeps its position across list entries, so each later name is searched only
                // after the child matched by the previous one. Entries must therefore appear in
                // child order.
                int othw = -1;
                for ( int i= 0; i < allItems.Length; ++i )
                {
                    // cnt counts matching names seen so far, so a Text index of 1 selects the
                    // second child with that name.
                    int cnt = -1;
                    // When no child matches, othw runs to the end and every later entry finds
                    // nothing, and foundItem is left null.
                    if ( allItems[i] is Text )
                    {
                        foundItem = null;
                    }
                    for ( ++othw; othw < children.Length; ++othw )
                    {
                        if ( allItems[i] is Text )
                        {
                            Rational.Test.Ft.Script.Text t = (Rational.Test.Ft.Script.Text)allItems[i];
                            String s_text = t.GetText();
                            int text_index = t.GetIndex();

                            if ( s_text == (String)children[othw].GetProperty( PropertyNames.PROPERTY_NAME ) )
                            {
                                ++cnt;
                                if ( cnt == text_index )
                                {
                                    foundItem = children[othw];
                                    break;
                                }
                            }
                        }
                    }
                }
                // Returns the item matched by the last name, or null when any name matches nothing;
                // this method never throws for a List.
                return foundItem;
            }
            throw new UnsupportedSubitemException(item);
        }



        public override System.Drawing.Rectangle GetClippedScreenRectangle() 
        {
 
            // The unclipped rectangle is returned, so parts of the outline scrolled out of view
            // are still included.
            return base.GetScreenRectangle();
        }


        /// <summary>
        /// Returns only the children whose text is "0"; if there are none, all children are returned.
        /// </summary>
        public override ProxyTestObject[] GetChildren() 
        {
            ProxyTestObject[] parentsChildren = base.GetChildren();

            ArrayList retVal = new ArrayList();

            for ( int i= 0; i < parentsChildren.Length; ++i )
            {
                IWinControl c = ( IWinControl ) parentsChildren[i].GetObject();

                // If no child has text "0", this filter keeps nothing and the fallback below
                // returns every child.
                if ( c.Text == "0" )
                {
                    retVal.Add( parentsChildren[i] );
                }
            }

            if ( retVal.Count == 0 )
            {
                // Calls the base again rather than reusing parentsChildren, so the children are
                // fetched twice.
                return base.GetChildren();
            }

            return ( ProxyTestObject[] ) retVal.ToArray( typeof( ProxyTestObject ) );

        }


        public ProxyTestObject[] GetClikablechildren()
        {
            ArrayList retVal = new ArrayList();
            ArrayList outlineList = new ArrayList();

            // Fills the list depth first, with each item added after its own descendants.
            this.GetAllItems( this,outlineList );
             
            for (int i = 0; i < outlineList.Count; ++i )
            {
                ProxyTestObject thisproxy = ( ProxyTestObject ) outlineList[ i ];
                retVal.Add(thisproxy);
            }
        
            return ( ProxyTestObject[] ) retVal.ToArray( typeof( ProxyTestObject ) );
        }



        public void GetAllItems( ProxyTestObject thisproxy, ArrayList outlineItems )
        {
            ProxyTestObject[] children = null;

            if (thisproxy  is OutlineProxy)
            {
                // For the outline itself the base children are used, so the "0" filter in
                // GetChildren never applies during the walk.
                children = base.GetChildren();
            }
            else
            {
                children = thisproxy.GetChildren();
            }

            if ( children == null ) { return; }

            for ( int i= 0; ( children != null ) && ( i < children.Length ); ++i )
            {
                GetAllItems(children[ i ],outlineItems);
                outlineItems.Add( children[ i ] );
            }
        }


        public ProxyTestObject[] GetAllChildren() 
        {
            return base.GetChildren();
            
        }


        /// <summary>
        /// This function allows us to ignore the plus/minus button when we click an outlineitem.
        /// </summary>
        protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point point) 
        {
            ArrayList arrayList = new ArrayList();

            // This math is not 100% accurate. There are times where this call
            // returns the same outlineitem as what is passed into this function. If that scenario
            // does not occur, we call our original function down below.
            Point shiftedPointOver45 = new Point( point.X + 45, point.Y );

            IWinControl winControl = ( IWinControl ) GetObject();
            IWinControl child = winControl.GetChildAtPoint( shiftedPointOver45 );

            // A click that has no item to its right is recorded as an ordinary click.
            if ( child == null || (string)child.ClassName != ".Outlineitem" )
            {
                return base.GetActionArgs( point );
            }
            else
            {
                // Instead of returning the outlineitem, grab the list object of its location
                // in the tree, and append the plus/minus location.
                ProxyTestObject childProxy = this.domain.GetProxy( child, this.channel );
                Rational.Test.Ft.Script.List pathFromTreeRoot = this.GetPathFromTreeRoot( childProxy );

                // If this is where it gets a little iffy. We are combining a List that we assume will be
                // interpred by the GetChildAtPoint below. Also, even if the user passed in an Outlineitem object,
                // if we return a list with a plus/minus location, that's what will get sent down for the Click.
                pathFromTreeRoot.Append( new Location( "PLUS_MINUS" ) );
                arrayList.Add( pathFromTreeRoot );

                return arrayList;
            }
        }


        private Rational.Test.Ft.Script.List GetPathFromTreeRoot( ProxyTestObject proxy )
        {
            // Don't forget to add ourselves!
            Rational.Test.Ft.Script.List retVal = new Rational.Test.Ft.Script.List();

            IWinControl winControl = (IWinControl) proxy.GetObject();
            ProxyTestObject runner = proxy;

            ArrayList itemsFromTop = new ArrayList();

            // Climbs parents until it reaches the ".Outline" control. If that control is never an
            // ancestor, GetParent eventually gives out and the loop fails.
            while ( (string)winControl.ClassName != ".Outline" )
            {
                itemsFromTop.Add( new Rational.Test.Ft.Script.Text( winControl.Name ) );
                runner = runner.GetParent();
                winControl = (IWinControl) runner.GetObject();
            }

            // Names are gathered from leaf to root, so they are appended in reverse to give
            // root-first order.
            for ( int i= ( itemsFromTop.Count -1 ); i >= 0; --i )
            {
                retVal.Append( (Subitem) itemsFromTop[ i ] );
            }

            return retVal;
        }



        /// <summary>
        /// Click accepts a list object. Each text object in the list
        /// object will be checked agaisted the children's names to see if there's a match
        /// </summary>
	    public override void Click(Subitem subitem) 
        {
            if ( subitem is Rational.Test.Ft.Script.List )
            {
                Rational.Test.Ft.Script.List theList = (Rational.Test.Ft.Script.List)subitem;
                
                bool clickedPlus = false;
                int cnt= theList.GetSubitemCount();
                int sanitizedCount= 0;
                Subitem td = theList.GetLastSubitem();
                if (     td is Rational.Test.Ft.Script.Location 
                    &&   ((Rational.Test.Ft.Script.Location)td).IsPlusMinus() )
                {
                    // The trailing plus/minus location is not a name, so it is left out of the
                    // name walk.
                    sanitizedCount = cnt -1 ;
                    clickedPlus = true;
                }
                else
                {
                    sanitizedCount = cnt;
                    clickedPlus = false;
                }

                GuiProxy gp = this ;

                for ( int i= 0; i < sanitizedCount; ++i )
                {
                    // Each pass searches only the children of the item matched by the previous
                    // name.
                    ProxyTestObject[] c = gp.GetChildren();
                    if (c != null && c.Length > 0)
                    {
                        ProxyTestObject t = c[0];
                        IWinControl win = ( IWinControl ) t.GetObject();
                        if ( (String)win.ClassName != ".Outlineitem" )
                        {	
                            // If the direct children are not outline items, the search widens to
                            // every item in the whole tree.
                            c= GetClikablechildren();
                        }
                    }
                    // The cast assumes every entry before any trailing plus/minus is a Text; any
                    // other subitem throws InvalidCastException.
                    gp = ( GuiProxy ) this.FindProxyWithValue(	c, ((Rational.Test.Ft.Script.Text)theList.GetSubitem(i)).GetText() );

                    if ( gp == null )
                    {
                        throw new Rational.Test.Ft.SubitemNotFoundException(subitem);
                    }

                }

                if ( ( gp != null ) && ( gp is OutlineitemProxy ) )
                {
                    if ( clickedPlus )
                    {
                        Rectangle r = gp.GetScreenRectangle();
                    
                        // The button sits to the left of the item label, so the click goes 30
                        // pixels left of it and 5 pixels below its top edge.
                        int x = r.Left -30 ;  // The magic number 30
                        int y = r.Top + 5 ;   // The magic number 5

                        BaseChannelScreen.Click( Rational.Test.Ft.Script.MouseModifiers.Left(), new Point( x,y) );
                    }
                    else
                    {
                        gp.Click();
                    }
                }
                else
                {
                    // An empty List leaves gp as this proxy, not an outline item, so it ends up
                    // here.
                    throw new Rational.Test.Ft.SubitemNotFoundException(subitem);
                }
            }
            else
            {
                throw new UnsupportedSubitemException(subitem);
            }
	    }


        #region test_data

		public override ITestData GetTestData(string testDataType) 
		{
			ITestData returnValue = null;
			// name and role are read but not used in building the result.
			String name = theTestObject.Name;
			object role = theTestObject.AccessibleRole;

			switch (testDataType) 
			{
				case TESTDATA_TREE: returnValue = this.GetTestDataTree();
					break;
			}
			// Any type other than "tree" returns null.
			return returnValue;
		}



		private ITestDataTree GetTestDataTree() 
		{			
			ProxyTestObject[] children = this.GetChildren();
            // Nodes are built from the filtered GetChildren, so the root level can differ from the
            // items Click searches.
            ArrayList alReturn = new ArrayList( children.Length );

            for ( int i= 0; i < children.Length; ++i )
            {
                IWinControl win = (IWinControl) children[i].GetObject();

                string name = win.Name;
                if ( name != null )
                {
                    TestDataTreeNode temp = new TestDataTreeNode( name );
                    // Children whose Name is null are dropped together with their whole subtree.
                    this.SetHierarchy( children[ i ], temp );
                    alReturn.Add( temp );
                }
            }

            TestDataTreeNodes list = new TestDataTreeNodes( (ITestDataTreeNode[]) alReturn.ToArray( typeof( TestDataTreeNode ) ) );
            TestDataTree retVal = new TestDataTree( list );

            return retVal;
		}


        private void SetHierarchy( ProxyTestObject pto, TestDataTreeNode rootNode )
        {
            if ( pto == null ) { return; }

            ProxyTestObject[] children = pto.GetChildren();

            if (    children == null
                 || children.Length == 0 )
            {
                return;
            }

            ArrayList al = new ArrayList( children.Length );

            for ( int i=0; i < children.Length; ++i )
            {
                IWinControl win = (IWinControl) children[i].GetObject();

                string name = win.Name;
                if( name != null )
                {
                    TestDataTreeNode retVal = new TestDataTreeNode( name );
                    this.SetHierarchy( children[ i ], retVal );
                    al.Add( retVal );
                }
            }

            // Leaf children never reach this line, so their node children are left unset rather
            // than empty.
            rootNode.SetChildren( (ITestDataTreeNode[]) al.ToArray( typeof( TestDataTreeNode ) ) );
        }





		public override Hashtable GetTestDataTypes() 
		{
			Hashtable dataTypes = new HashtableEx();
			dataTypes.Add(TESTDATA_TREE, TESTDATA_TREE_DESCRIPTION);			
            return dataTypes;
		}

        private ProxyTestObject FindProxyWithValue(ProxyTestObject[] proxies, string name)
        {
            if (proxies == null) { return null; }

            for (int i = 0; i < proxies.Length; ++i)
            {
                IWinControl win = (IWinControl)proxies[i].GetObject();

                // Only outline items can match, and the name must equal exactly, case included.
                // The first match wins.
                if ((String)win.ClassName == ".Outlineitem" && name == win.Name)
                {
                    return proxies[i];
                }

            }
            return null;
        }
							 

        #endregion test_data




    }


}
