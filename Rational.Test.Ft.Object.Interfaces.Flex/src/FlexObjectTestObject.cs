/*
 * Base wrapper for Flex controls that inserts a pause before each GUI action and each verification
 * point. The override of InvokeProxyWithGuiDelay reads a delay option, sleeps, and then calls the
 * GuiTestObject version. The action methods here, and subclasses that call
 * InvokeProxyWithGuiDelay, all route through that override. PerformTest applies the same pause
 * before running a verification point.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	public class FlexObjectTestObject : GuiTestObject
	{
		/// <summary>
		/// Name of the option read through OptionManager.GetDouble. Its value is taken as seconds,
		/// since it is multiplied by 1000 to get the sleep in milliseconds.
		/// </summary>
		private const System.String DELAY_BEFORE_FLEX_GUI_ACTION = "rt.time.delay_before_flex_gui_action";
		/// <summary>
		/// Threshold in seconds, matching the 250 ms sleep used when the option value is at or
		/// below it.
		/// </summary>
		private const double FLEX_DEFAULT_GUI_ACTION_DELAY = 0.25;
		
		public FlexObjectTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject):
			base(mappedObject)
		{
		}

		public FlexObjectTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , Rational.Test.Ft.Object.TestObject anchor):
			base(mappedObject , anchor)
		{}

		public FlexObjectTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject , 
			Rational.Test.Ft.Object.TestObject anchor , 
			long scriptCommandFlags):
			base(mappedObject , anchor , scriptCommandFlags)
		{}

		public FlexObjectTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed):
			base(ref_Renamed)
		{}

		public FlexObjectTestObject(Rational.Test.Ft.Object.TestObject obj):
			base(obj)
		{}

		protected override System.Object InvokeProxyWithGuiDelay(System.String method, System.String methodSignature, System.Object[] args)
		{
			double guiDelay = OptionManager.GetDouble(DELAY_BEFORE_FLEX_GUI_ACTION);

			// Only values above 0.25 are used. An option of 0.6 sleeps (int)600.0 = 600 ms, while
			// 0.1, 0.25, zero or a negative value all fall back to 250 ms. The cast truncates, so
			// 0.7505 gives 750 ms.
			if (guiDelay > FLEX_DEFAULT_GUI_ACTION_DELAY)
			{
				Transaction.Sleep((int)(guiDelay * 1000));
			}
			else
			{
				Transaction.Sleep(250);
			}

			return base.InvokeProxyWithGuiDelay(method, methodSignature, args);
		}
		
		/// <summary>
		/// Shortcut for proxy methods without arguments; it passes null for both the signature and
		/// the argument array.
		/// </summary>
		protected internal virtual System.Object InvokeProxyWithGuiDelay(System.String method)
		{
			return InvokeProxyWithGuiDelay(method, null, null);
		}

		public virtual void  click()
		{
			InvokeProxyWithGuiDelay("click");
		}
		
		public virtual void  click(Rational.Test.Ft.Script.MouseModifiers modifiers)
		{
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;)", new System.Object[]{modifiers});
		}
		
		public virtual void  setFocus()
		{
			InvokeProxyWithGuiDelay("setFocus");
		}
		
		/// <summary>
		/// The parameterless and string-only overloads fill in false for Shift and "TAB" for the
		/// key, then call the virtual two-argument overload, so overriding that overload changes
		/// all of them.
		/// </summary>
		public void  changeFocus()
		{
			changeFocus(false, "TAB");
		}
		
		public virtual void  changeFocus(bool shiftKey, System.String keyCode)
		{
			InvokeProxyWithGuiDelay("changeFocus", "(ZL.String;)", new System.Object[]{ shiftKey, keyCode});
		}
		
		public void  changeFocus(System.String keyCode)
		{
			changeFocus(false, keyCode);
		}
		
		public virtual void  changeFocus(bool shiftKey)
		{
			changeFocus(shiftKey, "TAB");
		}

		public virtual FlexObjectTestObject getAutomationChildAt(int childIndex)
		{
			System.Object obj = InvokeProxyWithGuiDelay("getAutomationChildAt", "(I)", new System.Object[]{childIndex});
			
			// A null proxy result is returned as null. Any other result is cast, which throws
			// InvalidCastException if it is not a FlexObjectTestObject.
			if (obj != null)
			{
				return (FlexObjectTestObject) obj;
			}
			
			return null;
		}

		public override bool PerformTest(IFtVerificationPoint baseline)
		{
			// Uses the same pause rule as InvokeProxyWithGuiDelay, so a verification point waits
			// as long as an action would before the base comparison runs.
			double guiDelay = OptionManager.GetDouble(DELAY_BEFORE_FLEX_GUI_ACTION);

			if (guiDelay > FLEX_DEFAULT_GUI_ACTION_DELAY)
			{
				Transaction.Sleep((int)(guiDelay * 1000));
			}
			else
			{
				Transaction.Sleep(250);
			}

			return base.PerformTest(baseline);
		}
		
		public virtual void performAction(System.String eventName)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;)", new System.Object[]{eventName});
		}

		public virtual void performAction(System.String eventName, System.Object[] eventArgs)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;[L.Object;)", new System.Object[]{eventName, eventArgs});
		}

		public virtual void performAction(System.String eventName, System.String eventArgs)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;L.String;)", new System.Object[]{eventName, eventArgs});
		}

		public virtual void performAction(System.String eventName, System.String arg1, System.String arg2)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;L.String;L.String;)", new System.Object[]{eventName, arg1, arg2});
		}

		public virtual void performAction(System.String eventName, System.String arg1, System.String arg2, System.String arg3)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;L.String;L.String;L.String;)", new System.Object[]{eventName, arg1, arg2, arg3});
		}

		public virtual void performAction(System.String eventName, System.String arg1, System.String arg2, System.String arg3, System.String arg4)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;L.String;L.String;L.String;L.String;)", new System.Object[]{eventName, arg1, arg2, arg3, arg4});
		}
	}
}
