using System;
using System.Collections;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Pdf {

	public partial class MenuChannelActions {

		private partial class GetTestDataAction {

			/// <summary>
			/// The items of the proxy's menu, each with its submenus, in their order; a separator
			/// stands as a separator node.
			/// </summary>
			protected virtual ITestDataTreeNodes GetRootNodes(bool includeProperties) {
				IntPtr windowHandle = GetHWnd();
				proxy.BringWindowToFront();
				IntPtr hMenu = GetMenu(windowHandle);
				String[] items = GetMenuChildren(windowHandle, hMenu, proxy);
				ProxyTestObject[] children = includeProperties ? GetChildren(proxy) : null;

				ArrayList rootNodes = new ArrayList();
				for (int i = 0; items != null && i < items.Length; i++) {
					if (items[i] == null)
						continue;
					rootNodes.Add(proxy.IsSeparator(items[i]) ? proxy.GetNode(null, includeProperties) : GetNode(items[i], null, includeProperties, windowHandle, hMenu, i, proxy, children));
				}
				return new TestDataTreeNodes((ITestDataTreeNode[]) rootNodes.ToArray(typeof(ITestDataTreeNode)));
			}
		}
	}
}
