using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;

using System.Drawing;
using System.Drawing.Imaging;
using Action = Rational.Test.Ft.Script.Action;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// This class serves to:
	/// - Extend ProxyTestObject to the Pdf Tree View domain.
	/// </summary>
	[Supports(Action.DeselectAll)]
	[Supports(Action.CollapseAndExtendSelect)]
	public class TreeViewProxy : BaseProxy
	{
		private const string OUTLINE = ".outline";
		protected const string TESTDATA_TREE = "tree";
		protected const string TESTDATA_TREE_DESCRIPTION = "Tree Hierarchy";
		protected const string TESTDATA_SELECTED = "selected";
		protected const string TESTDATA_SELECTED_DESCRIPTION = "Selected tree Hierarchy";
		protected const string TESTDATA_CHECKED = "checked";
		protected const string TESTDATA_CHECKED_DESCRIPTION = "Checked tree Hierarchy";
		private const int LEFT_CTRL_MODIFIERS = 65;
		private const int TRUNCATE_ITEM_TO_LENGTH_DEFAULT = 1000;
		private static FtDebug debug = new FtDebug("WinTreeViewProxy");

		public TreeViewProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		/// <summary>Should the object be mapped?</summary>
		/// <returns>True if the object should be mapped; false otherwise.</returns>
		public override bool ShouldBeMapped()
		{
			return true;
		}

		/// <summary>Return the child at the point, but without parents.</summary>
		/// <param name="point">the point (0-based coordinates) relative to the upper-left corner of the object.</param>
		/// <remarks>For a composite object, this method will determine which subsitem of the object the mouse is over. If there is no subitem of the object at the mouse, then return null.<p>An example is the table widget where this methods returns the cell at a given point.</p></remarks>
		public override object GetChildAtPoint(Point pt)
		{
			return null;
		}

		/// <summary>Get the rectangle of the subitem.</summary>
		/// <param name="item">subitem name</param>
		/// <returns>the Windows Rectangle natively (so it needs to be converted by the caller)</returns>
		protected override object GetSubitemRectangle(Subitem item)
		{
			object rectObject = null;
			object objectRect = null;

			if (item is Location)
			{
				if (((Location)item).IsScrollLocation())
					return this.GetScrollBarSubitemRect(item);
				else
					throw new UnsupportedSubitemException(item);
			}

			else if ((item is List) || (item is Row))
			{
				IntPtr hWnd = this.theTestObject.HWND;
				object[] pathArray = null;

				if (item is List)
				{
					pathArray = ((List)item).GetSubitems();
				}
				else
				{
					Subitem subitem = ((Row)item).GetSubitem();
					if (subitem is List)
					{
						List tmpItem = (List)subitem;
						pathArray = tmpItem.GetSubitems();
					}
					else

						throw new UnsupportedSubitemException(subitem);
				}

				IntPtr hItem = IntPtr.Zero;

				for (int i = 0; i < pathArray.Length; i++)
				{
					if (pathArray[i] is Location)
					{
						// A Location that is not last in the path stands for an expand step on the
						// item reached so far; only the final Location picks the plus/minus button
						// or checkbox rectangle.
						if (i < pathArray.Length - 1)
						{
							this.ExpandItem(hWnd, hItem);
						}
						else
						{
							this.MakeItemVisible(hWnd, hItem);
							Location location = (Location)pathArray[i];
							if (location.IsPlusMinus())
							{
								// Without buttons or checkboxes on the control, objectRect stays
								// null and the method throws SubitemNotFoundException rather than
								// returning an empty rectangle.
								if (TreeViewLayer.HasButtons(hWnd))
								{
									objectRect = this.GetItemButtonRect(hWnd, hItem);
								}
							}
							else if (location.IsCheckbox())
							{
								if (TreeViewLayer.HasCheckBoxes(hWnd))
								{
									objectRect = TreeViewLayer.GetItemStateIconRect(hWnd, hItem);
								}
							}
							else
							{
								throw new UnsupportedSubitemException(location);
							}
						}
					}
					else
					{
						// Each non-Location path element narrows the handle one level down from
						// the previous one, starting from IntPtr.Zero so the first element is
						// looked up among the root items. A zero result means the path does not
						// resolve, and the loop stops so that SubitemNotFoundException is thrown
						// below.
						hItem = TreeViewLayer.GetSubitem(hWnd, hItem, pathArray[i]);
						if (hItem == IntPtr.Zero)
						{
							break;
						}

						if (i < pathArray.Length - 1)
						{
							// Intermediate items are expanded so the next path element's children
							// exist and can be found; when the next element is a Location, the
							// expand is left to the Location branch so it is done only once.
							if (!(pathArray[i + 1] is Location))
							{
								if (!TreeViewLayer.IsItemExpanded(hWnd, hItem))
								{
									this.ExpandItem(hWnd, hItem);
								}
							}
						}
						else
						{
							this.MakeItemVisible(hWnd, hItem);

							// A List path targets the item's icon and text, while a Row path
							// targets the full row width, so right-of-text clicks recorded as a
							// Row replay at the same place.
							if (item is List)
							{
								objectRect = this.GetItemIconAndTextRect(hWnd, hItem);
							}
							else
							{
								objectRect = this.GetItemRect(hWnd, hItem);
							}
						}
					}
				}

				// The native Rect has edges, while System.Drawing.Rectangle takes width and
				// height; for left 10, top 20, right 110, bottom 36 the result is X 10, Y 20,
				// width 100, height 16.
				if (hItem != IntPtr.Zero && objectRect is Rect)
				{
					Rect rect = (Rect)objectRect;
					rectObject = new System.Drawing.Rectangle(
						rect.left,
						rect.top,
						rect.right - rect.left,
						rect.bottom - rect.top);
				}
			}
			else
			{
				throw new UnsupportedSubitemException(item);
			}
			if (rectObject == null)
			{
				throw new SubitemNotFoundException(item);
			}
			return rectObject;
		}

		/// <summary>
		/// Fetches the rectangle, scrolls it into view, then fetches it again, because scrolling
		/// moves the item and the first rectangle would then be stale. The four helpers below
		/// follow the same pattern for other parts of the item.
		/// </summary>
		private object GetItemRect(IntPtr hWnd, IntPtr hItem)
		{
			object objectRect = TreeViewLayer.GetItemRect(hWnd, hItem);
			if (objectRect != null)
			{
				Rect rect = (Rect)objectRect;
				System.Drawing.Rectangle rectRect = new System.Drawing.Rectangle(
					rect.left,
					rect.top,
					rect.right - rect.left,
					rect.bottom - rect.top);
				this.ScrollIntoView(rectRect);
				objectRect = TreeViewLayer.GetItemRect(hWnd, hItem);
			}
			return objectRect;
		}

		private object GetItemTextRect(IntPtr hWnd, IntPtr hItem)
		{
			object objectRect = TreeViewLayer.GetItemTextRect(hWnd, hItem);
			if (objectRect != null)
			{
				Rect rect = (Rect)objectRect;
				System.Drawing.Rectangle rectRect = new System.Drawing.Rectangle(

					rect.left,
					rect.top,
					rect.right - rect.left,
					rect.bottom - rect.top);
				this.ScrollIntoView(rectRect);
				objectRect = TreeViewLayer.GetItemTextRect(hWnd, hItem);
			}
			return objectRect;
		}

		private object GetItemIconRect(IntPtr hWnd, IntPtr hItem)
		{
			object objectRect = TreeViewLayer.GetItemIconRect(hWnd, hItem);
			if (objectRect != null)
			{
				Rect rect = (Rect)objectRect;
				System.Drawing.Rectangle rectRect = new System.Drawing.Rectangle(
					rect.left,
					rect.top,
					rect.right - rect.left,
					rect.bottom - rect.top);
				this.ScrollIntoView(rectRect);
				objectRect = TreeViewLayer.GetItemIconRect(hWnd, hItem);
			}
			return objectRect;
		}

		private object GetItemButtonRect(IntPtr hWnd, IntPtr hItem)
		{
			object objectRect = TreeViewLayer.GetItemButtonRect(hWnd, hItem);
			if (objectRect != null)
			{
				Rect rect = (Rect)objectRect;
				System.Drawing.Rectangle rectRect = new System.Drawing.Rectangle(
					rect.left,
					rect.top,
					rect.right - rect.left,
					rect.bottom - rect.top);
				this.ScrollIntoView(rectRect);
				objectRect = TreeViewLayer.GetItemButtonRect(hWnd, hItem);
			}
			return objectRect;
		}
		private object GetItemIconAndTextRect(IntPtr hWnd, IntPtr hItem)
		{
			object objectRect = TreeViewLayer.GetItemIconAndTextRect(hWnd, hItem);
			if (objectRect != null)
			{
				Rect rect = (Rect)objectRect;
				System.Drawing.Rectangle rectRect = new System.Drawing.Rectangle(
					rect.left,
					rect.top,
					rect.right - rect.left,
					rect.bottom - rect.top);
				this.ScrollIntoView(rectRect);
				objectRect = TreeViewLayer.GetItemIconAndTextRect(hWnd, hItem);
			}
			return objectRect;
		}

		/// <summary>
		/// Asks the control to bring the item into view only when its centre lies outside the
		/// tree's screen rectangle or over a scroll bar, so an already visible item does not cause
		/// a scroll.
		/// </summary>
		public void MakeItemVisible(IntPtr hWnd, IntPtr hItem)
		{
			Rectangle testObjectRect = this.GetScreenRectangle();
			object objectRect = this.GetItemRect(hWnd, hItem);
			if (objectRect != null)
			{
				Rect rect = (Rect)objectRect;
				Point point = new Point(
					rect.left + ((rect.right - rect.left) / 2),
					rect.top + ((rect.bottom - rect.top) / 2));
				Point screenPoint = this.GetScreenPoint(point);
				if (!testObjectRect.Contains(screenPoint) || this.IsPointWithinScrollBar(screenPoint))
				{
					TreeViewChannelActions.MakeItemVisible(hWnd, hItem);
				}
			}
		}

		private void ExpandItem(IntPtr hWnd, IntPtr hItem)
		{
			this.MakeItemVisible(hWnd, hItem);

			bool hasButtons = TreeViewLayer.HasButtons(hWnd);
			bool isRoot = TreeViewLayer.IsItemRoot(hWnd, hItem);

			// Root items and trees without buttons have no plus/minus to click, so they fall
			// through to a double click on the icon and text.
			if (!isRoot && hasButtons)
			{
				object buttonRect = this.GetItemButtonRect(hWnd, hItem);
				if (buttonRect is Rect)
				{
					Rect rect = (Rect)buttonRect;
					Point centerPoint = new Point(
						rect.left + ((rect.right - rect.left) / 2),
						rect.top + ((rect.bottom - rect.top) / 2));
					TreeViewLayer.TVHITTESTINFO tvHitTestInfo = new TreeViewLayer.TVHITTESTINFO();
					tvHitTestInfo = (TreeViewLayer.TVHITTESTINFO)TreeViewLayer.HitTest(hWnd, centerPoint);
					// The button centre is hit-tested first, because the computed button rectangle
					// can fall where the control reports something other than the button; only a
					// confirmed button hit gets a single click.
					if (tvHitTestInfo.flags == (uint)TreeViewLayer.HitTestFlags.TVHT_ONITEMBUTTON)
					{
						TreeViewChannelActions.ExpandItemClick(
							hWnd,
							hItem, 1,
							MouseModifiers.Left(),
							this.GetScreenPoint(centerPoint));
						return;
					}
				}
			}

			object objectRect = this.GetItemIconAndTextRect(hWnd, hItem);
			if (objectRect is Rect)
			{
				Rect rect = (Rect)objectRect;
				Point centerPoint = new Point(
					rect.left + ((rect.right - rect.left) / 2),
					rect.top + ((rect.bottom - rect.top) / 2));
				debug.Debug("SubObject Rect: Left: {0}, Top: {1}, Right: {2}, Bottom: {3}", rect.left, rect.top, rect.right, rect.bottom);
				debug.Debug("Point To Click on: {0}", centerPoint);
				// A double click on the label is used as the fallback way to expand the item.
				TreeViewChannelActions.ExpandItemClick(
					hWnd,
					hItem,
					2,
					MouseModifiers.Left(),
					this.GetScreenPoint(centerPoint));
			}
		}

		private void SelectItem(MouseModifiers modifier, IntPtr hWnd, IntPtr hItem, ActionCheck check)
		{
			object point = null;

			object objectRect = this.GetItemIconAndTextRect(hWnd, hItem);
			if (objectRect is Rect)
			{
				Rect rect = (Rect)objectRect;
				point = new Point(
					rect.left + ((rect.right - rect.left) / 2),
					rect.top + ((rect.bottom - rect.top) / 2));
				TreeViewChannelActions.SelectItemClick(modifier, this.GetScreenPoint((Point)point), check);

			}
		}


		/// <summary>Called by ClickCommand to create FtEvent arguments.</summary>
		/// <param name="point">null to click the center of the object, otherwise a point.</param>
		/// <returns>The event arguments</returns>
		protected override ArrayList GetActionArgs(Point point)
		{
			IntPtr hWnd = this.theTestObject.HWND;
			ArrayList args = null;

			// Get center point for the tree if argument is null.
			args = base.GetActionArgs(point);
			Point testPoint = (Point)args[0];

			// build new argument list
			args = new ArrayList();

			// The structure is created twice and then overwritten by the hit test result below;
			// only that result is read.
			TreeViewLayer.TVHITTESTINFO tvHitTestInfo = new TreeViewLayer.TVHITTESTINFO();
			tvHitTestInfo = new TreeViewLayer.TVHITTESTINFO();

			// Have to call TreeViewHitTest first to ensure that the
			// item to be clicked on will be in "expanded" view.
			object objectTVHitTestInfo = TreeViewLayer.HitTest(hWnd, testPoint);
			if (objectTVHitTestInfo is TreeViewLayer.TVHITTESTINFO)
			{
				tvHitTestInfo = (TreeViewLayer.TVHITTESTINFO)objectTVHitTestInfo;
				if (tvHitTestInfo.hItem != IntPtr.Zero)
				{
					List path = TreeViewLayer.GetPathToSubitem(hWnd, tvHitTestInfo.hItem);

					// The hit area is recorded as an extra Location at the end of the path, so
					// replay through GetSubitemRectangle targets the same button or checkbox.
					if (tvHitTestInfo.flags == (uint)TreeViewLayer.HitTestFlags.TVHT_ONITEMBUTTON)
					{
						path.Append(new Location("PLUS_MINUS"));
					}
					else if (tvHitTestInfo.flags == (uint)TreeViewLayer.HitTestFlags.TVHT_ONITEMSTATEICON)
					{
						path.Append(new Location("CHECKBOX"));
					}

					// A click right of the item's text is stored as a Row with a point whose Y is
					// relative to the item's top edge. For testPoint (40, 125) and an item top of
					// 120 the stored point is (40, 5); X is left unchanged.
					if (tvHitTestInfo.flags == (uint)TreeViewLayer.HitTestFlags.TVHT_ONITEMRIGHT)
					{
						Row r = new Row(path);
						args.Add(r);
						Rect rect = (Rect)this.GetItemRect(hWnd, tvHitTestInfo.hItem);
						args.Add(new Point(testPoint.X, testPoint.Y - rect.top));
					}
					else
					{
						args.Add(path);
					}
				}
				else
				{
					// Check if point is on a scroll bar
					if (this.IsPointWithinScrollBar(point))
					{
						Subitem scrollbarSubitem = this.GetScrollbarSubitem(point);
						if (scrollbarSubitem != null)
						{
							args.Add(scrollbarSubitem);
						}
					}
					else
					{
						args = null;
					}
				}
			}
			else
			{
				// A null result tells the caller there is no subitem to record for this point.
				args = null;
			}
			return args;
		}

		/// <summary>Answer the role for this object.</summary>
		public override String GetRole()
		{
			return "Tree";
		}

		/// <summary>
		/// Given a screen point, convert it to a point relative to this object to be clicked following the click rules.
		/// </summary>
		/// <param name="screenPoint">a point in screen coordinates, or null if center is desired.</param>
		/// <returns>a Point relative to this object.</returns>
		protected override object GetClickPoint(object screenPoint)
		{
			object newPoint = screenPoint;
			if (newPoint == null)
			{
				// A null point means the centre of the control's rectangle; for X 0, Y 0, width
				// 200, height 300 that is (100, 150).
				System.Drawing.Rectangle rect = this.theTestObject.Rectangle;

				newPoint = new Point(
					rect.X + (rect.Width / 2),
					rect.Y + (rect.Height / 2));
			}
			return newPoint;
		}

		/// <summary>Drag an object to another subitem and/or point relative to the object.</summary>
		/// <param name="modifiers">the modifier bitmask.</param>
		/// <param name="subitem1">subitem to drag from; null to use the top-left corner.</param>
		/// <param name="pt1">point to drag from, or null to use center of subitem.</param>
		/// <param name="subitem2">subitem to drag to; null to use the top-left corner.</param>
		/// <param name="pt2">point to drag to, or null to use center of subitem.</param>
		protected override void Drag(MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
		{
			IntPtr hWnd = this.theTestObject.HWND;

			Rectangle subitem1Rect = new Rectangle();
			object subitem1PointObj = null;
			IntPtr item1HItem = System.IntPtr.Zero;

			Rectangle subitem2Rect = new Rectangle();
			object subitem2PointObj = null;
			IntPtr item2HItem = System.IntPtr.Zero;

			// Get the rects of the two subitems
			if (subitem1 != null)
			{
				// Centre points are derived from the subitem rectangles. For List subitems the
				// handle found at that centre is kept so later steps can detect whether scrolling
				// moved another item under the point.
				subitem1Rect = (Rectangle)this.GetSubitemRectangle(subitem1);
				subitem1PointObj = new Point(
					subitem1Rect.X + (subitem1Rect.Width / 2),
					subitem1Rect.Y + (subitem1Rect.Height / 2));
				if (subitem1 is List)
					item1HItem = TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)subitem1PointObj);
			}

			if (subitem2 != null)
			{
				subitem2Rect = (Rectangle)this.GetSubitemRectangle(subitem2);
				subitem2PointObj = new Point(
					subitem2Rect.X + (subitem2Rect.Width / 2),
					subitem2Rect.Y + (subitem2Rect.Height / 2));
				if (subitem2 is List)
					item2HItem = TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)subitem2PointObj);
			}

			// Ensure the points are valid
			if (subitem1PointObj != null)
			{
				// Validating a point may scroll the tree, so the start point is re-validated
				// before the end point, and the end point is validated last.
				if (subitem1 is List)
				{
					subitem1PointObj = ValidatePoint(hWnd, item1HItem, subitem1PointObj);
				}
			}
			if (subitem2PointObj != null)
			{
				if (subitem2 is List)
				{
					subitem2PointObj = ValidatePoint(hWnd, item2HItem, subitem2PointObj);
					// Making the end item visible can scroll the start item away; if another item
					// is now under the start point, the drag would begin on the wrong item, so it
					// is refused.
					IntPtr newHItem = (subitem1 is List) ? TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)subitem1PointObj) : item1HItem;
					if (newHItem != item1HItem)
					{
						throw new UnableToPerformActionException();
					}
				}
			}

			// Make sure the coordinates inside the tree are
			// relative to the top-left corner of the tree item
			if (pt1 != null)
			{
				// For List items an explicit point is relative to the item's icon and text. For
				// other subitems it is offset from the subitem rectangle, and a point that falls
				// outside that rectangle drops back to the subitem centre.
				if (subitem1 is List)
				{
					pt1 = this.AdjustPoint(hWnd, item1HItem, pt1);
				}
				else
				{
					pt1 = new Point(
						subitem1Rect.X + ((Point)pt1).X,
						subitem1Rect.Y + ((Point)pt1).Y);
					if (subitem1 != null && !subitem1Rect.Contains((Point)pt1))
					{
						pt1 = null;
					}
				}
			}
			if (pt2 != null)
			{
				if (subitem2 is List)
				{
					pt2 = this.AdjustPoint(hWnd, item2HItem, pt2);
				}
				else
				{
					pt2 = new Point(
						subitem2Rect.X + ((Point)pt2).X,
						subitem2Rect.Y + ((Point)pt2).Y);
					if (subitem2 != null && !subitem2Rect.Contains((Point)pt2))
					{
						pt2 = null;
					}
				}
			}

			// A missing subitem with no explicit point leaves a null object, and the cast then
			// throws; callers must give at least one of the two for each end.
			Point point1 = (pt1 == null ? (Point)subitem1PointObj : (Point)pt1);
			Point point2 = (pt2 == null ? (Point)subitem2PointObj : (Point)pt2);
			BaseChannelScreen.Drag(modifiers, this.GetScreenPoint(point1), this.GetScreenPoint(point2));
		}

		/// <summary>N-click drag an object to another subitem and/or point relative to the object.</summary>
		/// <param name="clickCount">the number of consecutive clicks.</param>
		/// <param name="modifiers">the modifier bitmask.</param>
		/// <param name="subitem1">subitem to drag from; null to use the top-left corner.</param>
		/// <param name="pt1">point to drag from, or null to use center of subitem.</param>
		/// <param name="subitem2">subitem to drag to; null to use the top-left corner.</param>
		/// <param name="pt2">point to drag to, or null to use center of subitem.</param>
		protected override void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
		{
			// Same steps as Drag, with the click count passed through to the final screen drag.
			IntPtr hWnd = this.theTestObject.HWND;

			Rectangle subitem1Rect = new Rectangle();
			object subitem1PointObj = null;
			IntPtr item1HItem = System.IntPtr.Zero;

			Rectangle subitem2Rect = new Rectangle();
			object subitem2PointObj = null;
			IntPtr item2HItem = System.IntPtr.Zero;

			// Get the rects of the two subitems
			if (subitem1 != null)
			{
				subitem1Rect = (Rectangle)this.GetSubitemRectangle(subitem1);
				subitem1PointObj = new Point(
					subitem1Rect.X + (subitem1Rect.Width / 2),
					subitem1Rect.Y + (subitem1Rect.Height / 2));
				if (subitem1 is List)
					item1HItem = TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)subitem1PointObj);
			}

			if (subitem2 != null)
			{
				subitem2Rect = (Rectangle)this.GetSubitemRectangle(subitem2);
				subitem2PointObj = new Point(
					subitem2Rect.X + (subitem2Rect.Width / 2),
					subitem2Rect.Y + (subitem2Rect.Height / 2));
				if (subitem2 is List)
					item2HItem = TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)subitem2PointObj);
			}

			// Ensure the points are valid
			if (subitem1PointObj != null)
			{
				if (subitem1 is List)
				{
					subitem1PointObj = ValidatePoint(hWnd, item1HItem, subitem1PointObj);
				}
			}
			if (subitem2PointObj != null)
			{
				if (subitem2 is List)
				{
					subitem2PointObj = ValidatePoint(hWnd, item2HItem, subitem2PointObj);
					// Making the end item visible can scroll the start item away, so the drag is
					// refused when the item under the start point has changed.
					IntPtr newHItem = (subitem1 is List) ? TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)subitem1PointObj) : item1HItem;
					if (newHItem != item1HItem)
					{
						throw new UnableToPerformActionException();
					}
				}
			}

			// Make sure the coordinates inside the tree are
			// relative to the top-left corner of the tree item
			if (pt1 != null)
			{
				if (subitem1 is List)
				{
					pt1 = this.AdjustPoint(hWnd, item1HItem, pt1);
				}
				else
				{
					pt1 = new Point(
						subitem1Rect.X + ((Point)pt1).X,
						subitem1Rect.Y + ((Point)pt1).Y);
					if (subitem1 != null && !subitem1Rect.Contains((Point)pt1))
					{
						pt1 = null;
					}
				}
			}
			if (pt2 != null)
			{
				if (subitem2 is List)
				{
					pt2 = this.AdjustPoint(hWnd, item2HItem, pt2);
				}
				else
				{
					pt2 = new Point(
						subitem2Rect.X + ((Point)pt2).X,
						subitem2Rect.Y + ((Point)pt2).Y);
					if (subitem2 != null && !subitem2Rect.Contains((Point)pt2))
					{
						pt2 = null;
					}
				}
			}

			Point point1 = (pt1 == null ? (Point)subitem1PointObj : (Point)pt1);
			Point point2 = (pt2 == null ? (Point)subitem2PointObj : (Point)pt2);
			BaseChannelScreen.NClickDrag(clickCount, modifiers, this.GetScreenPoint(point1), this.GetScreenPoint(point2));
		}

		/// <summary>
		/// Converts a point relative to the item's icon and text into control coordinates. It
		/// returns null when the point falls outside that rectangle, which makes the caller use the
		/// item centre. For a rect left 30, top 60 and a point (5, 4), the result is (35, 64).
		/// </summary>
		private object AdjustPoint(IntPtr hWnd, IntPtr hItem, object pt)
		{
			Point point = (Point)pt;
			Rect iconRect = (Rect)this.GetItemIconAndTextRect(hWnd, hItem);

			// Only the right and bottom edges are compared against the shifted point, so a point
			// exactly on either edge is still accepted.
			if ((point.X < 0) ||
				(iconRect.left + point.X > iconRect.right) ||
				(point.Y < 0) ||
				(iconRect.top + point.Y > iconRect.bottom))
			{
				return null;
			}
			else
			{
				point.X = iconRect.left + point.X;
				point.Y = iconRect.top + point.Y;
			}
			return point;
		}

		/// <summary>
		/// When the point no longer hits the expected item, for example after scrolling, the item
		/// is made visible and its icon-and-text centre is used instead. Otherwise the original
		/// point is returned unchanged.
		/// </summary>
		private object ValidatePoint(IntPtr hWnd, IntPtr hItem, object subitemPt)
		{
			object newPointObject = subitemPt;
			IntPtr newhItem = IntPtr.Zero;

			if (subitemPt is Point)
			{
				newhItem = TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)subitemPt);
			}
			// Handles are compared as full pointer-sized values.
			if (newhItem != hItem)
			{
				this.MakeItemVisible(hWnd, hItem);
				object newSubitemPt = this.GetItemIconAndTextRect(hWnd, hItem);
				if (newSubitemPt is Rect)
				{
					Rect rect = (Rect)newSubitemPt;

					newPointObject = new Point(
						rect.left + ((rect.right - rect.left) / 2),
						rect.top + ((rect.bottom - rect.top) / 2));
				}
			}
			return newPointObject;
		}

		/// <summary>
		/// Sets the state of the given subitem(s) to the required expected 
		/// state.  The states that can be set are restricted to states which
		/// can be set programmatically, such as the state of a TreeView.
		/// </summary>
		/// <param name="action" type="Rational.Test.Ft.Script.Action">
		///		The action to perform on the subitems.
		///	</param>
		///	<param name="start" type="Rational.Test.Ft.Script.Subitem">
		///		The start subitem or null to use the default start subitem.
		///	</param>
		/// <param name="end" type="Rational.Test.Ft.Script.Subitem">
		///		The end subitem or null.
		///	</param>
		public override void SetState(
			Action action,
			Subitem start,
			Subitem end)
		{
			IntPtr hWnd = this.theTestObject.HWND;

			object startPointObject = null;
			IntPtr startHItem = IntPtr.Zero;

			object endPointObject = null;
			IntPtr endHItem = IntPtr.Zero;

			if (start != null)
			{
				Rectangle startRect = (Rectangle)GetSubitemRectangle(start);
				startPointObject = new Point(
					startRect.X + (startRect.Width / 2),
					startRect.Y + (startRect.Height / 2));
				startHItem = TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)startPointObject);
			}
			else
			{
				// Scroll actions need no item, so both the start point and the start handle stay
				// empty for them; other actions without a start use the item at the control's
				// centre.
				if (action.IsScrollAction() == false)
				{
					startPointObject = GetCenterPoint();
					startHItem = TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)startPointObject);
				}
			}

			if (end != null)
			{
				Rectangle endRect = (Rectangle)GetSubitemRectangle(end);
				endPointObject = new Point(
					endRect.X + (endRect.Width / 2),
					endRect.Y + (endRect.Height / 2));
				endHItem = TreeViewLayer.GetSubitemAtPoint(hWnd, (Point)endPointObject);
			}

			TreeViewChannelActions.SetState(this, action, startHItem, endHItem, hWnd);
		}



		/// <summary>Performs the opposite of the default action. The action should toggle a Boolean value.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionCheck(IntPtr hWnd, IntPtr hItem)
		{
			if (!TreeViewLayer.IsItemChecked(hWnd, hItem))
			{
				TreeViewLayer.CheckItem(hWnd, hItem);
			}
			return TreeViewLayer.IsItemChecked(hWnd, hItem);
		}


		/// <summary>Make the subitem's children not appear. This may scroll the list of subitems if the subitem is not presently visible.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionCollapse(IntPtr hWnd, IntPtr hItem)
		{
			if (TreeViewLayer.IsItemExpanded(hWnd, hItem))
			{
				TreeViewLayer.CollapseItem(hWnd, hItem);
			}

			return !TreeViewLayer.IsItemExpanded(hWnd, hItem);
		}


		/// <summary>Deselect the subitem and select another.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionCollapseAndExtendSelect(IntPtr hWnd, IntPtr hItem)
		{
			if (TreeViewLayer.IsItemExpanded(hWnd, hItem))
			{
				TreeViewLayer.CollapseItem(hWnd, hItem);
			}

			if (!TreeViewLayer.IsItemSelected(hWnd, hItem))
			{
				// The Ctrl-click adds the item to the selection instead of replacing it.
				SelectItem(MouseModifiers.Create(LEFT_CTRL_MODIFIERS), hWnd, hItem, new NotExpandedButSelected(hWnd, hItem));
			}
			// Non-short-circuit & evaluates both queries; the action succeeds only if the item
			// ends up both collapsed and selected.
			return
				!TreeViewLayer.IsItemExpanded(hWnd, hItem) &
				TreeViewLayer.IsItemSelected(hWnd, hItem);
		}


		/// <summary>Deselect the subitem and select another.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionCollapseAndSelect(IntPtr hWnd, IntPtr hItem)
		{
			if (TreeViewLayer.IsItemExpanded(hWnd, hItem))
			{
				TreeViewLayer.CollapseItem(hWnd, hItem);
			}

			if (!TreeViewLayer.IsItemSelected(hWnd, hItem))
			{
				SelectItem(MouseModifiers.Left(), hWnd, hItem, new NotExpandedButSelected(hWnd, hItem));
			}
			return
				!TreeViewLayer.IsItemExpanded(hWnd, hItem) &
				TreeViewLayer.IsItemSelected(hWnd, hItem);
		}


		/// <summary>Deselect a subitem</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionDeselect(IntPtr hWnd, IntPtr hItem)
		{
			if (TreeViewLayer.IsItemSelected(hWnd, hItem))
			{
				// A Ctrl-click on an already selected item is used to remove it from the
				// selection.
				SelectItem(MouseModifiers.Create(LEFT_CTRL_MODIFIERS), hWnd, hItem, new NotSelected(hWnd, hItem));
			}

			return !TreeViewLayer.IsItemSelected(hWnd, hItem);
		}


		/// <summary>Deselect all subitems in a list.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionDeselectAll(IntPtr hWnd)
		{
			TreeViewLayer.DeselectAll(hWnd);
			return true;
		}


		/// <summary>Make the subitem's children appear. This may scroll the list of subitems if the subitem is not presently visible.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionExpand(IntPtr hWnd, IntPtr hItem)
		{
			if (!TreeViewLayer.IsItemExpanded(hWnd, hItem))
			{
				TreeViewLayer.ExpandItem(hWnd, hItem);
			}

			return TreeViewLayer.IsItemExpanded(hWnd, hItem);
		}


		/// <summary>Make the subitem's children appear and also select it.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionExpandAndExtendSelect(IntPtr hWnd, IntPtr hItem)
		{
			if (!TreeViewLayer.IsItemExpanded(hWnd, hItem))
			{
				TreeViewLayer.ExpandItem(hWnd, hItem);
			}

			if (!TreeViewLayer.IsItemSelected(hWnd, hItem))
			{
				SelectItem(MouseModifiers.Create(LEFT_CTRL_MODIFIERS), hWnd, hItem, new ExpandedAndSelected(hWnd, hItem));
			}
			return
				TreeViewLayer.IsItemExpanded(hWnd, hItem) &
				TreeViewLayer.IsItemSelected(hWnd, hItem);
		}


		/// <summary>Make the subitem's children appear and also select it.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionExpandAndSelect(IntPtr hWnd, IntPtr hItem)
		{
			if (!TreeViewLayer.IsItemExpanded(hWnd, hItem))
			{
				TreeViewLayer.ExpandItem(hWnd, hItem);
			}

			if (!TreeViewLayer.IsItemSelected(hWnd, hItem))
			{
				SelectItem(MouseModifiers.Left(), hWnd, hItem, new ExpandedAndSelected(hWnd, hItem));
			}
			return
				TreeViewLayer.IsItemExpanded(hWnd, hItem) &
				TreeViewLayer.IsItemSelected(hWnd, hItem);
		}


		/// <summary>Keeps the selections and add the new one. Ctrl-click</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionExtendSelect(IntPtr hWnd, IntPtr hItem)
		{
			if (!TreeViewLayer.IsItemSelected(hWnd, hItem))
			{
				SelectItem(MouseModifiers.Create(LEFT_CTRL_MODIFIERS), hWnd, hItem, new Selected(hWnd, hItem));
			}

			return TreeViewLayer.IsItemSelected(hWnd, hItem);
		}


		/// <summary>Scrolls the list according to the action.</summary>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionScroll(Action action)
		{
			// An action that is none of the listed scrolls leaves location null, and the call
			// below receives null.
			Location location = null;

			if (action.IsScrollLineUp())
			{
				location = new Location("SCROLL_UPBUTTON");
			}
			else if (action.IsScrollPageUp())
			{
				location = new Location("SCROLL_UP");
			}
			else if (action.IsScrollPageDown())
			{
				location = new Location("SCROLL_DOWN");
			}
			else if (action.IsScrollLineDown())
			{
				location = new Location("SCROLL_DOWNBUTTON");
			}
			else if (action.IsScrollLineLeft())
			{
				location = new Location("SCROLL_LEFTBUTTON");
			}
			else if (action.IsScrollPageLeft())
			{
				location = new Location("SCROLL_LEFT");
			}
			else if (action.IsScrollPageRight())
			{
				location = new Location("SCROLL_RIGHT");
			}
			else if (action.IsScrollLineRight())
			{
				location = new Location("SCROLL_RIGHTBUTTON");
			}

			object point = GetSubitem(location);
			if (point is Point)
			{
				this.Click(MouseModifiers.Left(), (Point)point);
			}
			// Returns true even when no scroll point was found and no click was made.
			return true;
		}


		/// <summary>Deselect everything and select exactly one.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionSelect(IntPtr hWnd, IntPtr hItem)
		{
			if (!TreeViewLayer.IsItemSelected(hWnd, hItem))
			{
				SelectItem(MouseModifiers.Left(), hWnd, hItem, new Selected(hWnd, hItem));
			}

			return TreeViewLayer.IsItemSelected(hWnd, hItem);
		}

		/// <summary>Performs the opposite of the default action. The action should toggle a Boolean value.</summary>
		/// <param name="hWnd">handle to the window (control)</param>
		/// <param name="hItem">handle to the item (sub-item)</param>
		/// <returns>true if successful, false otherwise.</returns>
		public bool ActionUncheck(IntPtr hWnd, IntPtr hItem)
		{
			if (TreeViewLayer.IsItemChecked(hWnd, hItem))
			{
				TreeViewLayer.UncheckItem(hWnd, hItem);
			}

			return !TreeViewLayer.IsItemChecked(hWnd, hItem);
		}

		// --------Implementations of common TestObject methods---------

		/// <summary>
		///	Helper routine for GetTestData(); returns the data types for TREE testdata
		///
		/// Tree always supports tree/selectedTree.
		/// GetScreenshot supported based on descendent environment, so do not need to do here.
		/// </summary>
		/// <returns>Returns a hashtable with all of the handled testdata types.
		///	</returns>
		public override Hashtable GetTestDataTypes()
		{
			IntPtr hWnd = this.theTestObject.HWND;
			Hashtable hashTable = new HashtableEx();
			hashTable.Add(TESTDATA_TREE, TESTDATA_TREE_DESCRIPTION);
			hashTable.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);

			// Only use the checked testdata if it is supported.
			if (TreeViewLayer.HasCheckBoxes(hWnd))
			{
				hashTable.Add(TESTDATA_CHECKED, TESTDATA_CHECKED_DESCRIPTION);
			}
			return hashTable;
		}

		/// <summary>
		///	Help routine for GetTestData(); returns three levels of TestData depending on type
		///
		///	"tree" - list of full hierarchy of tree data + expanded status
		///	"selected" - list of selected full hierarchy of tree data + expanded status
		///	"checked" - list of full hierarchy of tree data + checked status
		///
		///	</summary>
		/// <param name="testDataType">the test-data type requested
		///	</param>
		/// <returns>Returns a testdata encapsulating the data requested.</returns>
		public override ITestData GetTestData(String testDataType)
		{
			ITestData testData = null;
			switch (testDataType)
			{
				case TESTDATA_TREE:
					testData = new Rational.Test.Ft.Vp.Impl.TestDataTree(GetRootNodes(false, false));
					break;
				case TESTDATA_SELECTED:
					testData = new Rational.Test.Ft.Vp.Impl.TestDataTree(GetRootNodes(true, false));
					break;
				case TESTDATA_CHECKED:
					testData = new Rational.Test.Ft.Vp.Impl.TestDataTree(GetRootNodes(false, true));
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			return testData;
		}

		/// <summary>
		///	Helper routine for GetTestData(); returns TestDataTreeNodes consisting of
		///	the tree.
		///
		///	</summary>
		/// <param name="isSelected">only want the selected items in the tree or not
		///	</param>
		/// <param name="isChecked">only want the checked items in the tree or not
		///	</param>
		/// <returns>Returns a TestDataTreeNodes encapsulating the tree data.</returns>
		private ITestDataTreeNodes GetRootNodes(bool isSelected, bool isChecked)
		{
			IntPtr hWnd = this.theTestObject.HWND;

			// Holds every selected item plus all of its ancestors, so the walk below can reach
			// selected descendants through unselected parents. An item may be added more than
			// once, which does not matter because only Contains is used.
			ArrayList selectedNodeCache = new ArrayList(20);
			if (isSelected)
			{
				ArrayList selectedNodes = TreeViewLayer.GetSelectedItems(hWnd);
				if (selectedNodes == null)
				{
					debug.Debug("GetRootNodes - No selected items!");
					// When there are no selected items this returns null instead of an empty node
					// set, and the TestDataTree is then built from null.
					return null;
				}
				IEnumerator selectedNodesEnumerator = selectedNodes.GetEnumerator();
				selectedNodesEnumerator.Reset();
				for (int i = 0; i < selectedNodes.Count; i++)
				{
					selectedNodesEnumerator.MoveNext();
					selectedNodeCache.Add((IntPtr)selectedNodesEnumerator.Current);
					debug.Debug("GetRootNodes - Selected = " + (IntPtr)selectedNodesEnumerator.Current);

					IntPtr parentNode = TreeViewLayer.GetItemParent(hWnd, (IntPtr)selectedNodesEnumerator.Current);
					while (parentNode != IntPtr.Zero)
					{
						selectedNodeCache.Add(parentNode);
						debug.Debug("GetRootNodes - Parent = " + parentNode);
						parentNode = TreeViewLayer.GetItemParent(hWnd, parentNode);
					}
				}
			}
			// At this point, the selectedNodeCache contains all of the
			// selected nodes and their parents.

			// Make a list of nodes
			ArrayList nodesList = new ArrayList(80);
			// The zero handle asks for the top-level items.
			ArrayList rootNodes = TreeViewLayer.GetChildren(hWnd, IntPtr.Zero);
			object[] children = null;
			if (rootNodes != null)
			{
				if (rootNodes.Count > 0)
				{
					debug.Debug("root nodes count is: " + rootNodes.Count);
					IEnumerator rootNodesEnumerator = rootNodes.GetEnumerator();
					rootNodesEnumerator.Reset();
					children = new object[rootNodes.Count];
					for (int i = 0; i < rootNodes.Count; i++)
					{
						rootNodesEnumerator.MoveNext();
						children[i] = rootNodesEnumerator.Current;
						debug.Debug("children[" + i + "] is: " + children[i].ToString());
					}
				}
			}

			if (children != null)
			{
				for (int i = 0; i < children.Length; i++)
				{
					// Checked data keeps every item. Selected data keeps only items on a path to a
					// selection. Full tree data keeps every item.
					if (isChecked)
					{
						nodesList.Add(GetNode(children[i], null, isSelected, selectedNodeCache, isChecked));
					}
					else if (isSelected)
					{
						if (selectedNodeCache.Contains(children[i]))
						{
							nodesList.Add(GetNode(children[i], null, isSelected, selectedNodeCache, false));
						}
					}
					else
					{
						nodesList.Add(GetNode(children[i], null, isSelected, selectedNodeCache, false));
					}
				}
			}

			ITestDataTreeNode[] nodes = new Rational.Test.Ft.Vp.Impl.TestDataTreeNode[nodesList.Count];
			Array nodesArray = nodesList.ToArray();
			for (int i = 0; i < nodes.Length; i++)
			{
				nodes[i] = (ITestDataTreeNode)nodesArray.GetValue(i);
				debug.Debug("nodes[" + i + "] is: " + nodes[i].GetNode());
			}
			ITestDataTreeNodes rootNodes2 = new Rational.Test.Ft.Vp.Impl.TestDataTreeNodes(nodes);
			debug.Debug("test nodes is: " + rootNodes2 + rootNodes2.GetNodeCount());
			return rootNodes2;
		}

		/// <summary>
		///	Helper routine for GetRootNodes(); returns TestDataTreeNode consisting
		///	of the node itself including attributes
		///
		///	</summary>
		/// <param name="item">from Tree View control to create node
		///	</param>
		/// <param name="parent">to node to create node
		///	</param>
		/// <param name="isSelected">only want the selected items in the tree or not
		///	</param>
		/// <param name="selectedNodeCache">consists of all selected nodes
		///	</param>
		/// <param name="isChecked">only want the checked items in the tree or not
		///	</param>
		/// <returns>Returns a TestDataTreeNode encapsulating the tree node data.</returns>
		public ITestDataTreeNode GetNode(
			object item,
			ITestDataTreeNode parent,
			bool isSelected,
			ArrayList selectedNodeCache,
			bool isChecked)
		{
			IntPtr hWnd = this.theTestObject.HWND;

			// Item text is cut to the installed option's length, 1000 characters by default, so
			// very long bookmark titles compare on a bounded prefix.
			int maxlen = FtInstallOptions.GetIntOption("rational.test.ft.Domain.Win.TreeView.Length", TRUNCATE_ITEM_TO_LENGTH_DEFAULT);
			String nodeTextStr = TreeViewLayer.GetItemText(hWnd, (IntPtr)item, maxlen);
			ITestDataTreeAttributes attributes = new Rational.Test.Ft.Vp.Impl.TestDataTreeAttributes(nodeTextStr);
			ITestDataTreeNode node = null;

			if (isChecked)
			{
				attributes.SetCheckbox(true);
				attributes.SetCheckState(TreeViewLayer.IsItemChecked(hWnd, (IntPtr)item) ? State.Selected() : State.NotSelected());
				node = new Rational.Test.Ft.Vp.Impl.TestDataTreeNode(parent, attributes, null, false);
			}
			else
			{
				node = new Rational.Test.Ft.Vp.Impl.TestDataTreeNode(parent, nodeTextStr, null, false);
			}

			// Unselected ancestors kept only as the path to a selection are masked, so they do not
			// take part in the comparison.
			if (isSelected)
			{
				node.SetMasked(!TreeViewLayer.IsItemSelected(hWnd, (IntPtr)item));
			}

			ArrayList childrenList = new ArrayList(20);
			ArrayList immediateChildren = TreeViewLayer.GetChildren(hWnd, (IntPtr)item);
			object[] children = null;
			if (immediateChildren != null)
			{
				if (immediateChildren.Count > 0)
				{
					debug.Debug("root nodes count is: " + immediateChildren.Count);
					IEnumerator childrenEnumerator = immediateChildren.GetEnumerator();
					childrenEnumerator.Reset();
					children = new object[immediateChildren.Count];
					for (int i = 0; i < immediateChildren.Count; i++)
					{
						childrenEnumerator.MoveNext();
						children[i] = childrenEnumerator.Current;
						debug.Debug("children[" + i + "] is: " + children[i].ToString());
					}
				}
			}

			if (children != null)
			{
				int sizeOfItems = children.Length;

				if (sizeOfItems > 0)
				{
					for (int i = 0; i < sizeOfItems; i++)
					{
						// Checked mode recurses into all children. Selected mode only follows
						// children that are selected or have a selected descendant, using the same
						// cache as the root level.
						if (isChecked)
						{
							childrenList.Add(GetNode(children[i], node, isSelected, selectedNodeCache, isChecked));
						}
						else if (isSelected)
						{
							if (selectedNodeCache.Contains(children[i]))
							{
								childrenList.Add(GetNode(children[i], node, isSelected, selectedNodeCache, false));
							}
						}
						else
						{
							childrenList.Add(GetNode(children[i], node, isSelected, selectedNodeCache, false));
						}
					}

					int listSize = childrenList.Count;

					// An item with no retained children is left with no children set, rather than
					// an empty array.
					if (listSize > 0)
					{
						ITestDataTreeNode[] nodes = new Rational.Test.Ft.Vp.ITestDataTreeNode[listSize];
						Array nodesArray = childrenList.ToArray();
						for (int i = 0; i < listSize; i++)
						{
							nodes[i] = (ITestDataTreeNode)nodesArray.GetValue(i);
						}
						node.SetChildren(nodes);
					}
				}
			}
			debug.Debug("test data tree node is: " + node.GetNode());
			return node;
		}

		/// <summary>
		/// Answers the actual method requested of this datapool object
		/// based on the type of child subitem has been selected or 
		/// dragged-and-dropped from a datapool field control
		///</summary>
		/// <returns>The specification for the method for item
		///	</returns>
		public override MethodSpecification GetDataDrivableCommand()
		{
			IntPtr hWnd = this.theTestObject.HWND;
			IntPtr hItem = System.IntPtr.Zero;
			ArrayList selectedItems = TreeViewLayer.GetSelectedItems(hWnd);
			// With nothing selected the first root item is used instead, which assumes the tree
			// has at least one root; an empty tree makes children[0] throw.
			if (selectedItems.Count == 0)
			{
				ArrayList children = TreeViewLayer.GetChildren(hWnd, IntPtr.Zero);
				hItem = (IntPtr)children[0];
			}
			else
			{
				hItem = (IntPtr)selectedItems[0];
			}
			List tvPathList = TreeViewLayer.GetPathToSubitem(hWnd, hItem);
			String path = tvPathList.GetPath();
			String methodTree = "AtPath";
			MethodSpecification specification = null;
			// A specification is built when the handle is zero or the path is non-empty, so a zero
			// handle still gets a datapool reference built from whatever path came back; otherwise
			// the script method gets a null specification.
			if (hItem == IntPtr.Zero || path != null && !path.Equals(""))
			{
				specification = MethodSpecification.DatapoolRef(path);
			}
			MethodSpecification script =
				MethodSpecification.ScriptMethod(
					methodTree, specification);

			return
				MethodSpecification.ProxyMethod(this, "Click", script);
		}

		/// <summary>
		/// Adds all DataDrivable commands that are supplied by the subclass.
		///</summary>
		/// <param name="proxy">certain type(s) of proxy will require specific attributes; else null.
		///	</param>
		/// <param name="commands">commands will be added to this ArrayList
		///	</param>
		/// <param name="includeChildren">specifies whether or not children are to be added
		///	</param>
		protected override void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
		{
			// Only Click here -> just add Click, SelectedTree would have code in the datapool to check it out
			base.AddDataDrivableCommands(proxy, commands, 0);
		}
	}
}
