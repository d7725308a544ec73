/*
 * Runs tree-view actions on the thread of the application under test. The public entry points
 * either act directly when the base channel is current, or throw a ChannelSwitchException that
 * carries a ChannelRunnable actor, which the caller's channel then runs through its Send. Other
 * helpers send an actor through the proxy's own channel and return its result. SetState walks
 * visible items from a start handle toward an end handle, applying one action to each and failing
 * on the first unsuccessful step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Point = System.Drawing.Point;

#pragma warning disable 618
#pragma warning disable 612
namespace Rational.Test.Ft.Domain.Pdf {
	/// <summary>
	/// This type of channel sends commands to the PDF application being
	/// tested to perform things that must be done on a particular PDF thread.
	/// </summary>
	public class TreeViewChannelActions {

		/// <summary>
		/// Decides in each entry point whether work can run inline or must be handed off as an
		/// actor.
		/// </summary>
		static BaseChannel baseChannel = TestContext.GetBaseChannel();
		/// <summary>
		/// Shared by the inline clicks and the clicker actors to send mouse clicks.
		/// </summary>
		static Rational.Test.Ft.Sys.Graphical.Screen screen = new Rational.Test.Ft.Sys.Graphical.Screen();
		private static FtDebug debug = new FtDebug("channel");

		/// <summary>
		/// Wraps the next-visible-item lookup so GetSubitemNextVisible can send it through a
		/// proxy's channel; Send returns the handle as an object.
		/// </summary>
		internal class GetSubitemNextVisibleActor: ChannelRunnable {
			IntPtr hWnd;
			IntPtr hItem;
			public GetSubitemNextVisibleActor(IntPtr hWnd, IntPtr hItem) {
				this.hWnd = hWnd;
				this.hItem = hItem;
			}

			public override object Send () {
				return TreeViewLayer.GetSubitemNextVisible(hWnd, hItem);
			}
		}

		/** Method used to show a TreeView item.
		 *
		 * @param hWnd Target native window containing the item.
		 * @param hItem Target item within the Tree.
		 */
		internal class MakeItemVisibleActor: ChannelRunnable {
			TreeViewProxy treeView;
			IntPtr hWnd;
			IntPtr hItem;
			public MakeItemVisibleActor(TreeViewProxy treeView, IntPtr hWnd, IntPtr hItem) {
				this.treeView = treeView;
				this.hWnd = hWnd;
				this.hItem = hItem;
			}

			public override object Send () {
				treeView.MakeItemVisible(hWnd, hItem);
				return null;
			}
		}

		/// <summary>
		/// Captures every SetState argument so SetStateAction can run unchanged once the channel
		/// has switched.
		/// </summary>
		internal class SetStateActor: ChannelRunnable {
			TreeViewProxy treeView;
			Script.Action action;
			IntPtr hItemStart;
			IntPtr hItemEnd;
			IntPtr hWnd;
			public SetStateActor(TreeViewProxy treeView, Script.Action action, IntPtr hItemStart, IntPtr hItemEnd, IntPtr hWnd) {
				this.treeView = treeView;
				this.action = action;
				this.hItemStart = hItemStart;
				this.hItemEnd = hItemEnd;
				this.hWnd = hWnd;
			}

			public override object Send () {
				SetStateAction(treeView, action, hItemStart, hItemEnd, hWnd);
				return null;
			}
		}

		/// <summary>
		/// Either applies the action now or defers it by throwing; on the deferred path nothing has
		/// been done when the exception leaves.
		/// </summary>
		public static void SetState(TreeViewProxy treeView, Script.Action action, IntPtr hItemStart, IntPtr hItemEnd, IntPtr hWnd) {
			if (baseChannel.IsCurrentChannel()) {
				SetStateAction(treeView, action, hItemStart, hItemEnd, hWnd);
			} else {
				throw new ChannelSwitchException(new SetStateActor(treeView, action, hItemStart, hItemEnd, hWnd));
			}
		}

		/// <summary>
		/// Scroll support is read once, before the loop; each scroll branch applies only when the
		/// window reports that direction, otherwise the action falls through to
		/// UnsupportedActionException.
		/// </summary>
		private static void SetStateAction(TreeViewProxy treeView, Script.Action action, IntPtr hItemStart, IntPtr hItemEnd, IntPtr hWnd) {
			bool supportsHScroll = TreeViewLayer.SupportsHScrolling(hWnd);
			bool supportsVScroll = TreeViewLayer.SupportsVScrolling(hWnd);
			// Calculate Stop Item
			for (IntPtr index = hItemStart; index != IntPtr.Zero || action.IsScrollAction(); index = GetSubitemNextVisible(treeView, hWnd, index)) {
				// Scroll actions keep the loop alive even when the handle is zero, so visibility
				// is only requested for a real item.
				if (index != IntPtr.Zero) {
					MakeItemVisible(hWnd, index);
				}
				bool isSuccessful = false;
				if (action.IsCheck()) {
					// Without check boxes, isSuccessful stays false and the check below throws
					// UnableToPerformActionException instead of UnsupportedActionException.
					if (TreeViewLayer.HasCheckBoxes(hWnd)) {
						isSuccessful = treeView.ActionCheck(hWnd, index);
					}
				} else if (action.IsCollapse()) {
					isSuccessful = treeView.ActionCollapse(hWnd, index);
				} else if (action.IsCollapseAndSelect()) {
					isSuccessful = treeView.ActionCollapseAndSelect(hWnd, index);
				} else if (action.IsDeselectAll()) {
					isSuccessful = treeView.ActionDeselectAll(hWnd);
				} else if (action.IsExpand()) {
					isSuccessful = treeView.ActionExpand(hWnd, index);
				} else if (action.IsExpandAndSelect()) {
					isSuccessful = treeView.ActionExpandAndSelect(hWnd, index);
				} else if ((action.IsScrollLineLeft() || action.IsScrollPageLeft() || action.IsScrollPageRight() || action.IsScrollLineRight()) && supportsHScroll) {
					isSuccessful = treeView.ActionScroll(action);
				} else if (action.IsSelect()) {
					isSuccessful = treeView.ActionSelect(hWnd, index);
				} else if (action.IsUncheck()) {
					if (TreeViewLayer.HasCheckBoxes(hWnd)) {
						isSuccessful = treeView.ActionUncheck(hWnd, index);
					}
				} else if ((action.IsScrollLineUp() || action.IsScrollPageUp() || action.IsScrollPageDown() || action.IsScrollLineDown()) && supportsVScroll) {
					isSuccessful = treeView.ActionScroll(action);
				} else {
					throw new UnsupportedActionException(action.ToString());
				}
				if (!isSuccessful) {
					throw new UnableToPerformActionException();
				}
				// A zero end handle limits the action to the start item, or to a single scroll
				// step, because this break ends the loop after one pass.
				if (hItemEnd == IntPtr.Zero) {
					break;
				}
				// Handles are compared at full width, so 64-bit handles are not truncated.
				if (index == hItemEnd) {
					break;
				}
			}

		}


		/// <summary>
		/// The returned handle drives the SetStateAction loop; a zero handle ends it unless the
		/// action is a scroll.
		/// </summary>
		public static IntPtr GetSubitemNextVisible(TreeViewProxy proxy, IntPtr hWnd,IntPtr hItem) {
			return (IntPtr)proxy.GetChannel().Send(new GetSubitemNextVisibleActor(hWnd, hItem));
		}

		public static void MakeItemVisible(TreeViewProxy treeView, IntPtr hWnd, IntPtr hItem) {
			treeView.GetChannel().Send(new MakeItemVisibleActor(treeView, hWnd, hItem));
		}

		/// <summary>
		/// Clicks once and then runs the supplied check; a failed check becomes
		/// UnableToPerformActionException.
		/// </summary>
		private class SelectItemClicker: ChannelRunnable {
			Script.MouseModifiers modifiers;
			Point pt;
			ActionCheck check;

			internal SelectItemClicker(Script.MouseModifiers modifiers, Point pt, ActionCheck check) {
				this.modifiers = modifiers;
				this.pt = pt;
				this.check = check;
			}

			public override object Send() {
				screen.NClick(1, modifiers, pt);
				if(!check.Check()) {
					throw new UnableToPerformActionException();
				}
				return null;
			}
		}

		/// <summary>
		/// On the current channel this clicks without running the check; only the deferred actor
		/// verifies the result.
		/// </summary>
		public static void SelectItemClick(Script.MouseModifiers modifiers, Point pt, ActionCheck check) {
			if (baseChannel.IsCurrentChannel()) {
				screen.NClick(1, modifiers, pt);
			} else {
				throw new ChannelSwitchException(new SelectItemClicker(modifiers, pt, check));
			}
		}

		private class ExpandItemClicker: ChannelRunnable {
			IntPtr hWnd;
			IntPtr hItem;
			int clickCount;
			Script.MouseModifiers modifiers;
			Point pt;
			internal ExpandItemClicker(IntPtr hWnd, IntPtr hItem, int clickCount, Script.MouseModifiers modifiers, Point pt) {
				this.hWnd = hWnd;
				this.hItem = hItem;
				this.clickCount = clickCount;
				this.modifiers = modifiers;
				this.pt = pt;
			}

			/// <summary>
			/// Both outcomes leave by exception: if the item is still collapsed the action fails;
			/// if it expanded, ReturnToChannelException hands control back to the channel.
			/// </summary>
			public override object Send() {
				screen.NClick(clickCount, modifiers, pt);
				if (!TreeViewLayer.IsItemExpanded(hWnd, hItem)) {
					throw new UnableToPerformActionException();
				} else {
					throw new ReturnToChannelException();
				}
			}
		}

		/// <summary>
		/// Inline, the click count is sent as given and the expansion is not verified; the actor
		/// path checks IsItemExpanded afterward.
		/// </summary>
		public static void ExpandItemClick(IntPtr hWnd, IntPtr hItem, int clickCount, Script.MouseModifiers modifiers, Point pt) {
			if (baseChannel.IsCurrentChannel()) {
				screen.NClick(clickCount, modifiers, pt);
			} else {
				throw new ChannelSwitchException(new ExpandItemClicker(hWnd, hItem, clickCount, modifiers, pt));
			}
		}

		/** Method used to show a TreeView item.
		 *
		 * @param hWnd Target native window containing the item.
		 * @param hItem Target item within the Tree.
		 */
		public static void MakeItemVisible(IntPtr hWnd, IntPtr hItem) {
			// Calls the layer directly, with no channel hop; SetStateAction uses this overload on
			// each item it visits.
			MakeItemVisibleAction(hWnd, hItem);
		}

		private static void MakeItemVisibleAction(IntPtr hWnd, IntPtr hItem) {
			TreeViewLayer.MakeItemVisible(hWnd, hItem);
		}
	}
}
#pragma warning restore 618
#pragma warning restore 612
