/*
 * Treats an open ToolStripDropDown as a mappable test object by climbing the chain of owner items
 * back to the strip it came from. That climb gives a text path of item names joined by "->", the
 * proxy the drop-down is mapped under, and the list subitem that names the item under a screen
 * point. A list subitem can also be resolved level by level, with hidden intermediate items
 * clicked along the way.
 */
using System;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using System.Drawing;
using System.Windows.Forms;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;


namespace Rational.Test.Ft.Domain.Net
{
	[ThreadingModel( ThreadingModel.MultiThreaded )]
	public class ToolStripDropDownProxy : ToolStripProxy
	{
		#region member_variables

		private ToolStripDropDown myTestObject;

		protected const string PARENTHIERARCHY = "ParentHierarchy";
		protected const string PATH_SEPARATOR = "->";

		#endregion member_variables

		public ToolStripDropDownProxy( NetTestDomainImplementation domain, IChannel channel, 
			object theTestObject ) : base( domain, channel, theTestObject )
		{
			this.myTestObject = (ToolStripDropDown)theTestObject;
		}
		/// <summary>
		/// Climbs from this drop-down's owner item through the owner of each enclosing drop-down,
		/// collecting item texts, and stops at an item whose parent is not a drop-down. The list is
		/// emitted in reverse, so the outermost item comes first and this drop-down's window handle
		/// comes last: a drop-down opened from Edit and then Find gives "Edit-&gt;Find-&gt;"
		/// followed by the handle.
		/// </summary>
		protected String GetParentHierarchy()
		{
			String hierarchy = String.Empty;

			System.Collections.ArrayList items = new System.Collections.ArrayList();
			items.Add( this.myTestObject.Handle );
			ToolStripItem owner = this.myTestObject.OwnerItem;
			ToolStripDropDown dropDown = null;
			while( owner != null )
			{
				items.Add( this.GetItemText( owner ) );
				if ( owner.GetCurrentParent() is ToolStripDropDown )
				{
					dropDown = (ToolStripDropDown)owner.GetCurrentParent();
					owner = dropDown.OwnerItem;
				}
				else
					owner = null;
			}
			for ( int i = items.Count-1; i >= 0 ; i-- )
			{
				hierarchy += items[ i ].ToString();
				if ( i != 0)
					hierarchy += PATH_SEPARATOR;
			}
			return hierarchy;
		}

		/// <summary>
		/// Climbs the same owner chain to find the mapping parent. An item on a plain strip yields
		/// that strip's proxy, and a drop-down with no owner item yields its own proxy. If this
		/// drop-down has no owner item at all, it is returned itself.
		/// </summary>
		protected override ProxyTestObject GetToolStripParent()
		{
			ProxyTestObject cachedMapping = this;	// itself
			ToolStripItem owner = this.myTestObject.OwnerItem;
			while( owner != null )
			{
				if ( owner.GetCurrentParent() is ToolStripDropDown )
				{
					ToolStripDropDown dropDown = (ToolStripDropDown)owner.GetCurrentParent();

					if ( dropDown.OwnerItem == null )
					{
						cachedMapping = this.domain.GetProxy( dropDown, this.channel );
					}
					owner = dropDown.OwnerItem;
				}	
				else
				{
					cachedMapping = this.domain.GetProxy( owner.GetCurrentParent(), this.channel );		// the ToolStrip
					owner = null; // since we're finished with this loop
				}
			}
			return cachedMapping;
		}
		public override bool ShouldBeMapped()
		{
			return true;
		}
		public override object GetChildAtPoint(Point pt)
		{
			object child = base.GetChildAtPoint(pt);
			return child;
		}
		/// <summary>
		/// Resolves a script subitem to its item and rectangle. A list is walked one entry per
		/// level, and each entry is looked up in the owner from getOwnerAtLevel(listCount - 1 - i),
		/// so a three-entry list asks for levels 2, 1 and 0. Hidden intermediate items are clicked
		/// through their strip's proxy before the next entry is looked up. Only the last entry sets
		/// the rectangle, so a failed lookup leaves an empty rectangle and a null item. Other
		/// subitems use the base rectangle.
		/// </summary>
		protected SubitemInfo FindSubitem_old( Rational.Test.Ft.Script.Subitem subitem )
		{			
			if ( FtDebug.DEBUG )
			{
				debug.Debug( String.Format( "Entered {1}.GetSubItemRect with item={0}", subitem, GetObjectName()));

				this.PrintObjectItems(this.myTestObject);
			}

			Rectangle rc = Rectangle.Empty;
			ToolStripItem t = null;
			ToolStripSubItemInfo subItemInfo = new ToolStripSubItemInfo(); 

			if ( subitem is Rational.Test.Ft.Script.List )
			{
				Rational.Test.Ft.Script.List list = (Rational.Test.Ft.Script.List)subitem;
				int listCount = list.GetSubitemCount();
				if ( listCount > 0 )
				{
					Rational.Test.Ft.Script.Subitem[] subitems = list.GetSubitems();
					ToolStripItem item = null;
					ToolStrip owner = null;
					for (int i = 0; i < listCount; i++)
					{
						Rational.Test.Ft.Script.Subitem singleSubitem = subitems[ i ];

						owner = this.getOwnerAtLevel(listCount - 1 - i);
						item = FindToolStripItem( singleSubitem, owner );

						// check if it returned a null object for subitem in List
						if(item == null)
						{
							break;
						}
						else
						{
							if ( FtDebug.DEBUG )
							{
								debug.Debug( String.Format("item={0} , visible ={1}", singleSubitem, item.Visible));
							}

							if ( i == listCount-1 )	// final item
							{
								Rectangle itemRect = this.GetItemRect( item, owner );
								if ( FtDebug.DEBUG )
								{
									debug.Debug( String.Format( "Rect returned for<{0}> with itemRect={1} ",
										item.Text, itemRect ));
								}
								rc = itemRect;
								t = item;
							}
							else 
							{
								if ( !item.Visible )
								{
									ToolStripProxy proxy = (ToolStripProxy)this.domain.GetProxy( 
										owner, this.channel );

									if ( FtDebug.DEBUG )
									{
										debug.Debug( String.Format("Click called at {0} for subitem <{1}> ",
											this.GetObjectName(owner), singleSubitem ) );
									}
									proxy.Click( singleSubitem );
								} 
							}
						}
					}
				}
			}
			else
				rc = base.GetSubitemRect( subitem );

			subItemInfo.SetNetControl(t);
			subItemInfo.SetSubitemRect( rc );
			return subItemInfo;
		}
		/// <summary>
		/// Only points that land on an item count; gaps and margins between items do not.
		/// </summary>
		public override bool IsPointInObject(Point pt)
		{
			bool result = false;

			ToolStripItem item = myTestObject.GetItemAt( pt );
			if (item != null)
				result = true;

			return result;
		}
		/// <summary>
		/// Converts the screen point to client coordinates for GetItemAt and returns null when no
		/// item lies there.
		/// </summary>
		public override Rational.Test.Ft.Script.Subitem GetSubitemAtPoint(Point point)
		{
			Point ptClient = this.myTestObject.PointToClient( point );
			ToolStripItem item = myTestObject.GetItemAt( ptClient );

			Rational.Test.Ft.Script.Subitem subItem = null;

			if (item != null)
			{
				subItem = this.GetPathSubItemForToolStripItem(item);
			}
			return subItem;
		}

		/// <summary>
		/// Joins the display texts of the item and each of its owner items into one path string,
		/// outermost first; "Find" under "Edit" becomes a list built from "Edit-&gt;Find".
		/// </summary>
		protected virtual Rational.Test.Ft.Script.Subitem GetPathSubItemForToolStripItem(ToolStripItem toolStripItem)
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			ToolStripItem item = toolStripItem;
			while (item != null)
			{
				items.Add(this.GetItemText(item));
				item = item.OwnerItem;
			}
			String pathString = string.Empty;
			for (int i = items.Count-1 ; i >= 0; i--)
			{
				pathString += items[ i ].ToString();
				if (i > 0)
					pathString += PATH_SEPARATOR;
			}
			return new Rational.Test.Ft.Script.List(pathString);
		}
		/// <summary>
		/// Keeps each level as its own subitem instead of one joined string, which gives a list
		/// with one entry per level.
		/// </summary>
		protected virtual Rational.Test.Ft.Script.Subitem GetPathSubItemForToolStripItem_final(ToolStripItem toolStripItem)
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			ToolStripItem item = toolStripItem;
			Rational.Test.Ft.Script.Subitem subItem = null;
			while (item != null)
			{
				subItem = this.GetSubItemForToolStripItem(item);
				items.Add(subItem);
				item = item.OwnerItem;
			}
			Rational.Test.Ft.Script.Subitem[] subitems = new Rational.Test.Ft.Script.Subitem[items.Count];
			// Copies in reverse index order, so the array is root first.
			for (int i = items.Count-1 ; i >= 0; i--)
			{
				subitems[ items.Count-1-i ] = (Rational.Test.Ft.Script.Subitem)items[i];
			}

			return new Rational.Test.Ft.Script.List(subitems);
		}
	}
}
