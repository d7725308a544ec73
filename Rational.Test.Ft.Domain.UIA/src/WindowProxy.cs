/*
 * Drives a top-level window through UI Automation. WindowPattern handles close, minimize,
 * maximize, restore and the minimized check; TransformPattern handles move and resize.
 * getPatternForTopWindow asks the wrapped element for the pattern first and, failing that, asks
 * its highest ancestor below the desktop, which GetTopParentElement finds by walking up the
 * control view. Keyboard input builds a TopLevelWindow from the element's native handle and calls
 * Activate, which restores a minimized window and focuses that ancestor. Keys are then sent at
 * once on the base channel, or wrapped in a message object and thrown as a ChannelSwitchException
 * on any other channel. Pattern failures are logged and rethrown as plain Exception; a missing
 * pattern turns most operations into no-ops, but IsIconified throws.
 */
using System;
using System.Windows.Automation;
using System.Drawing;
using System.Windows;
using System.Windows.Automation;
using Rational.Test.Ft;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.UIA
{
    /// <summary>
    /// Represents the proxy object for a top-level window or dialog.
    /// </summary>
    /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="WindowProxy.cs"]/Clsty/.' />
    public class WindowProxy : ContentControlProxy, ITopWindow, IFrame, IGraphical
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="domain">The UIA test domain in which this proxy is created.</param>
        /// <param name="theTestObject">The automation element associated with this proxy.</param>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="WindowProxy"]/Overlds[@Id="0"]/.' />
        public WindowProxy(UIATestDomainImplementation domain, object theTestObject)
			: base(domain, theTestObject)
		{
            // No state of its own is set up here; the domain and the wrapped element go to the
            // base class, and this line only adds a trace.
            debug.debug("Window proxy.");
        }

        /// <summary>
        /// Gets the role name.
        /// </summary>
        /// <returns>Window</returns>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="GetRole"]/Overlds[@Id="0"]/.' />
        public override string GetRole()
        {
            // The same role string is returned for every element this proxy wraps, whatever
            // control type UI Automation reports for it.
            return "Window";
        }

        /// <summary>
        /// Gets the class name for test objects corresponding to this UIA object.
        /// </summary>
        /// <returns>TopLevelSubitemTestObject</returns>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="GetTestObjectClassName"]/Overlds[@Id="0"]/.' />
        public override string GetTestObjectClassName()
        {
            // Fixed for every instance, like GetRole, so a wrapped child element that is not
            // itself a window still gets the top-level test object class.
            return "TopLevelSubitemTestObject";
        }

        /// <summary>
        /// Holds the window and key string so that InputKeys can be carried out later, when a call
        /// made off the base channel is raised as a ChannelSwitchException; Send does the
        /// interpreted emission that InputKeys would have done directly.
        /// </summary>
        private class InputKeysMessage : ChannelRunnable
		{
			/// <summary>
			/// Captured when the exception is thrown; Send uses this window unchanged, not a fresh
			/// lookup.
			/// </summary>
			private TopLevelWindow top;
			private string keys;

			/// <summary>
			/// Only stores the arguments; nothing is emitted until Send is called.
			/// </summary>
			public InputKeysMessage(TopLevelWindow top, string keys)
			{
				this.top = top;
				this.keys = keys;
			}

			/// <summary>
			/// Always returns null, whether or not keys were emitted.
			/// </summary>
			public override object Send()
			{
				// A null window makes Send a silent no-op instead of throwing.
				if(top != null)
					top.KeyEmit(keys);

				return null;
			}
		}

		/// <summary>
		/// Same deferral as InputKeysMessage, but Send calls KeyEmitUninterpreted instead of
		/// KeyEmit, matching the direct path in InputChars.
		/// </summary>
		private class InputCharsMessage : ChannelRunnable
		{
			/// <summary>
			/// Window captured when the ChannelSwitchException is built in InputChars.
			/// </summary>
			private TopLevelWindow top;
			private string keys;

			/// <summary>
			/// Stores the arguments only; emission waits for Send.
			/// </summary>
			public InputCharsMessage(TopLevelWindow top, string keys)
			{
				this.top = top;
				this.keys = keys;
			}

			/// <summary>
			/// Returns null in every case, as InputKeysMessage.Send does.
			/// </summary>
			public override object Send()
			{
				if(top != null)
					top.KeyEmitUninterpreted(keys);

				return null;
			}
		}

		/// <summary>
		/// Not supported for this proxy: every call throws, with the method signature as the
		/// message.
		/// </summary>
		public void ClickDisabled() 
		{
			throw new UnsupportedMethodException("void ClickDisabled()");
		}

        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputChars"]/Overlds[@Id="0"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputChars"]/Overlds[@Id="0"]/Codes/Code[@Id="1"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputChars"]/Overlds[@Id="1"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputChars"]/Overlds[@Id="1"]/Codes/Code[@Id="2"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputChars"]/Overlds[@Id="2"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputChars"]/Overlds[@Id="2"]/Codes/Code[@Id="3"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputChars"]/Overlds[@Id="3"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputChars"]/Overlds[@Id="3"]/Codes/Code[@Id="4"]/.' />
		public void InputChars(string characters)
		{
			// The handle comes from the wrapped element's cached Current properties and is
			// captured before activation, so the direct and deferred paths both target the same
			// handle.
			TopLevelWindow top = new TopLevelWindow(myTestObject.Current.NativeWindowHandle);

            // Activation runs before the channel check, so the window is restored and focused even
            // when emission is deferred to another channel; it throws if neither the element nor
            // its top ancestor exposes WindowPattern, because IsIconified does.
            Activate();

			// On the base channel the characters are emitted at once; otherwise control leaves
			// through the exception below, and nothing after it runs here.
			if(TestContext.GetBaseChannel().IsCurrentChannel())
			{
				if(top != null)
					top.KeyEmitUninterpreted(characters);
				else
					debug1.Error("InputChars failed! Toplevel window has null window handle.", null);
			}
			else
			{
				// The message object carries the window and text; its Send repeats the
				// uninterpreted emission on whichever channel handles the switch.
				throw new ChannelSwitchException(new InputCharsMessage(top, characters));
			}
		}

        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputKeys"]/Overlds[@Id="0"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputKeys"]/Overlds[@Id="0"]/Codes/Code[@Id="5"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputKeys"]/Overlds[@Id="0"]/Codes/Code[@Id="6"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputKeys"]/Overlds[@Id="1"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputKeys"]/Overlds[@Id="1"]/Codes/Code[@Id="7"]/.' />
		/// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="InputKeys"]/Overlds[@Id="1"]/Codes/Code[@Id="8"]/.' />
		public void InputKeys(string keys)
		{
            // the Toplevel window should be made active:
            TopLevelWindow top = new TopLevelWindow(myTestObject.Current.NativeWindowHandle);

			// Same order as InputChars: restore if minimized, focus the top ancestor, then emit
			// keys so they reach the activated window.
			Activate();

			// Decides between emitting now and deferring through a ChannelSwitchException.
			if(TestContext.GetBaseChannel().IsCurrentChannel())
			{
                if (top != null)
                {
                    // KeyEmit is used here, in contrast to KeyEmitUninterpreted in InputChars.
                    top.KeyEmit(keys);
                }
			}
			else
			{
				// Deferral mirrors InputChars, but with InputKeysMessage, so Send calls KeyEmit.
				throw new ChannelSwitchException(new InputKeysMessage(top, keys));
			}
		}

        /// <summary>
        /// Gets the top parent element.
        /// </summary>
        /// <returns>The top parent automation element</returns>
        protected AutomationElement GetTopParentElement()
        {
            // Walks up from the wrapped element and returns the last ancestor before the desktop
            // root, i.e. the element's top-level window in the control view.
            debug.debug("GetTopParent : " + myTestObject);
            // The control view walker skips raw-view-only nodes, so parents are counted as UI
            // Automation presents controls, not every raw node.
            TreeWalker walker = TreeWalker.ControlViewWalker;
            AutomationElement parent = null;
            // Starting at the element itself means an element that is already a direct child of
            // the desktop is returned unchanged.
            AutomationElement current = myTestObject;

            // The desktop has no top window above it, so null is returned; callers that
            // dereference the result need a non-desktop element.
            if (current == AutomationElement.RootElement)
            {
                debug.debug("GetTopParent : This is the desktop.. we should not be here.");
                return null;
            }

            // Example: Button, whose parent is Pane, whose parent is Window, whose parent is the
            // desktop. The loop moves current to Pane, then Window, then stops on seeing the
            // desktop as the parent and returns Window.
            while (true)
            {
                parent = walker.GetParent(current);
                // AutomationElement overloads equality to compare the underlying UI elements, so
                // this matches the desktop even when the parent is a separate wrapper object.
                if (parent == AutomationElement.RootElement) 
                {
                    debug.debug("GetTopParent, found desktop, breaking");
                    break;
                }
                else
                {
                    // Moves up one level; the loop ends only when a parent equal to the desktop
                    // root is found.
                    current = parent;
                }
            }
            // Both traces read Current properties of the element about to be returned.
            debug.debug("GetTopParent name : " + current.Current.Name);
            debug.debug("GetTopParent handle : " + current.Current.NativeWindowHandle);
            // The returned element is a direct child of the desktop in the control view.
            return current;
        }

        /// <summary>
        /// Activate the dialog box that the proxy refers to
        /// </summary>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Activate"]/Overlds[@Id="0"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Activate"]/Overlds[@Id="0"]/Codes/Code[@Id="9"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Activate"]/Overlds[@Id="1"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Activate"]/Overlds[@Id="1"]/Codes/Code[@Id="10"]/.' />
        public void Activate()
        {
            // Used by InputChars and InputKeys before emitting input, and callable on its own.
            debug.debug("Windowproxy, activate2");

            // check to see if the window is minimized. If so, restore it before
            // activating it.
            if (IsIconified())
            {
                // Restores to Normal state first; a minimized window is un-minimized before it is
                // focused.
                Restore();
            }

            // Focus goes to the top ancestor, not necessarily the wrapped element, so a child
            // element proxied as a window still brings its whole top-level window forward.
            AutomationElement parent = GetTopParentElement();
            // Needs a non-null ancestor; GetTopParentElement returns null only when the wrapped
            // element is the desktop itself.
            parent.SetFocus();
        }

        /// <summary>
        /// Gives every window operation a fallback: the pattern is taken from the wrapped element
        /// when it has one, else from its top-level ancestor.
        /// </summary>
        private object getPatternForTopWindow(AutomationPattern pattern)
        {
            if (FtDebug.DEBUG)
                debug.debug("get pattern for top wind : " + pattern.ProgrammaticName);

            // Null here means the wrapped element does not expose the pattern, which is the cue to
            // try the ancestor.
            object patternRet = AutomationHelper.GetControlPattern(myTestObject, pattern);
            if (patternRet == null)
            {
                if (FtDebug.DEBUG)
                    debug.debug("This is not a top level window, get top parent");
                // The ancestor walk only happens on this fallback path, so elements that expose
                // the pattern directly avoid walking the tree.
                AutomationElement parent = GetTopParentElement();
                patternRet = AutomationHelper.GetControlPattern(parent, pattern);
            }
                // May still be null when neither element exposes the pattern; callers cast with
                // 'as', so null or a pattern of another type both make the operation skip its
                // work.
                return patternRet;
        }

        /// <summary>
        /// Close the dialog box that the proxy refers to. The script can optionally
        /// specify whether it is OK to discard unsaved data, in which case any unsaved
        /// data may be lost. 
        /// </summary>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Close"]/Overlds[@Id="0"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Close"]/Overlds[@Id="0"]/Codes/Code[@Id="11"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Close"]/Overlds[@Id="1"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Close"]/Overlds[@Id="1"]/Codes/Code[@Id="12"]/.' />
        public void Close()
        {
            // Closes through WindowPattern; when no such pattern is found the method returns
            // without doing anything or reporting it.
            if (FtDebug.DEBUG)
                debug.debug("Closing window.");

            // The pattern may belong to the top ancestor rather than the wrapped element, in which
            // case the whole top-level window is closed.
            WindowPattern windowPattern = this.getPatternForTopWindow(WindowPattern.Pattern) as WindowPattern;

            if (windowPattern != null)
            {
                // Only these two UI Automation exception types are caught; each is logged and
                // replaced by a plain Exception whose message holds the original text, so its type
                // does not reach the caller.
                try
                {
                    windowPattern.Close();

                    if (FtDebug.DEBUG)
                        debug.debug("window closed.");
                }
                catch (InvalidOperationException e)
                {
                    // Logged before rethrowing so the failure is recorded even if the caller
                    // swallows the exception.
                    debug.error("Exception while closing window: " + e);
                    throw new Exception("Exception while closing window: " + e);
                }
                catch (ElementNotAvailableException ea)
                {
                    debug.error("Exception while closing window: " + ea);
                    throw new Exception("Exception while closing window: " + ea);
                }
            }
        }

        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="ContextHelp"]/Overlds[@Id="0"]/.' />
		public void ContextHelp()
		{
			throw new UnsupportedMethodException("void ContextHelp()");
		}

        /// <summary>
        /// Determine if the dialog box is iconified.
        /// </summary>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="IsIconified"]/Overlds[@Id="0"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="IsIconified"]/Overlds[@Id="0"]/Codes/Code[@Id="13"]/.' />
        public bool IsIconified()
        {
            if (FtDebug.DEBUG)
                debug.debug("is iconified window.");
            // Unlike the other window operations, a missing WindowPattern is an error here, not a
            // no-op.
            WindowPattern windowPattern = this.getPatternForTopWindow(WindowPattern.Pattern) as WindowPattern;

            if (windowPattern != null)
            {
                if (FtDebug.DEBUG)
                    debug.debug("Window visual state : " + windowPattern.Current.WindowVisualState);

                // True only for Minimized; both Maximized and Normal give false.
                return (WindowVisualState.Minimized == windowPattern.Current.WindowVisualState);
            }
            // Reached when neither the element nor its top ancestor exposes WindowPattern;
            // Activate calls this method first, so it fails here in that case too.
            throw new Exception("The method IsIconified is not supported.");
        }
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Maximize"]/Overlds[@Id="0"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Maximize"]/Overlds[@Id="0"]/Codes/Code[@Id="14"]/.' />
        public void Maximize()
        {
            if (FtDebug.DEBUG)
                debug.debug("Maxmize window.");

            // No pattern means a silent return, like Close.
            WindowPattern windowPattern = this.getPatternForTopWindow(WindowPattern.Pattern) as WindowPattern;

            if (windowPattern != null)
            {
                try
                {
                    // Failures such as a window that cannot be maximized come back from the
                    // pattern as InvalidOperationException and are rethrown below as plain
                    // Exception.
                    windowPattern.SetWindowVisualState(WindowVisualState.Maximized);

                    if (FtDebug.DEBUG)
                        debug.debug("window maximized.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while maximizing window: " + e);
                    throw new Exception("Exception while maximizing window: " + e);
                }
                catch (ElementNotAvailableException ea)
                {
                    debug.error("Exception while maximizing window: " + ea);
                    throw new Exception("Exception while maximizing window: " + ea);
                }
            }
        }

        /// <summary>
        /// Minimize the dialog box that the proxy refers to
        /// </summary>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Minimize"]/Overlds[@Id="0"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Minimize"]/Overlds[@Id="0"]/Codes/Code[@Id="15"]/.' />
        public void Minimize()
        {
            if (FtDebug.DEBUG)
                debug.debug("Minimize window.");

            // Same lookup and error handling as Maximize; only the target state differs.
            WindowPattern windowPattern = this.getPatternForTopWindow(WindowPattern.Pattern) as WindowPattern;

            if (windowPattern != null)
            {
                try
                {
                    // After this, IsIconified reports true and the next Activate restores the
                    // window before focusing it.
                    windowPattern.SetWindowVisualState(WindowVisualState.Minimized);

                    if (FtDebug.DEBUG)
                        debug.debug("window minimized.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while Minimizing window: " + e);
                    throw new Exception("Exception while Minimizing window: " + e);
                }
                catch (ElementNotAvailableException ea)
                {
                    debug.error("Exception while Minimizing window: " + ea);
                    throw new Exception("Exception while Minimizing window: " + ea);
                }
            }
        }

        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Move"]/Overlds[@Id="0"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Move"]/Overlds[@Id="0"]/Codes/Code[@Id="16"]/.' />
        public void Move(System.Drawing.Point pt)
        {
            if (FtDebug.DEBUG)
                debug.debug("moving window : " + pt.X + ", " + pt.Y);

            // Moving uses TransformPattern, not WindowPattern, but goes through the same
            // element-then-ancestor fallback.
            TransformPattern transformPattern = this.getPatternForTopWindow(TransformPattern.Pattern) as TransformPattern;

            if (transformPattern != null)
            {
                try
                {
                    // The integer point coordinates are passed straight through; the pattern takes
                    // doubles, so they widen without loss.
                    transformPattern.Move(pt.X, pt.Y);

                    if (FtDebug.DEBUG)
                        debug.debug("window moved.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while moving window: " + e);
                    throw new Exception("Exception while moving window: " + e);
                }
                catch (ElementNotAvailableException ea)
                {
                    debug.error("Exception while moving window: " + ea);
                    throw new Exception("Exception while moving window: " + ea);
                }
            }
        }

        /// <summary>
        /// Resize the dialog box that the proxy refers to
        /// </summary>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Resize"]/Overlds[@Id="0"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Resize"]/Overlds[@Id="0"]/Codes/Code[@Id="17"]/.' />
        public void Resize(int width, int height)
        {
            if (FtDebug.DEBUG)
                debug.debug("resizing window : " + width + ", " + height);

            // No range check on width or height here; the values go to the pattern as given.
            TransformPattern transformPattern = this.getPatternForTopWindow(TransformPattern.Pattern) as TransformPattern;

            if (transformPattern != null)
            {
                try
                {
                    // CanResize is not checked first, so a window the pattern cannot resize shows
                    // up as the InvalidOperationException handled below.
                    transformPattern.Resize(width, height);

                    if (FtDebug.DEBUG)
                        debug.debug("window resized.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while resizing window: " + e);
                    throw new Exception("Exception while resizing window: " + e);
                }
                catch (ElementNotAvailableException ea)
                {
                    debug.error("Exception while resizing window: " + ea);
                    throw new Exception("Exception while resizing window: " + ea);
                }
            }
        }

        /// <summary>
        /// Restore the dialog box that the proxy refers to
        /// </summary>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Restore"]/Overlds[@Id="0"]/.' />
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/WindowProxy.xml" path='Rational/Elem[@Name="windowproxy"]/Excl[@DomName="UIA"]/Memb[@Name="Restore"]/Overlds[@Id="0"]/Codes/Code[@Id="18"]/.' />
        public void Restore()
        {
            if (FtDebug.DEBUG)
                debug.debug("restore window.");

            // Activate relies on this method to undo minimization before focusing.
            WindowPattern windowPattern = this.getPatternForTopWindow(WindowPattern.Pattern) as WindowPattern;

            if (windowPattern != null)
            {
                try
                {
                    // Normal is the non-minimized, non-maximized state, so this also un-maximizes
                    // a maximized window.
                    windowPattern.SetWindowVisualState(WindowVisualState.Normal);

                    if (FtDebug.DEBUG)
                        debug.debug("window restored.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while restoring window: " + e);
                    throw new Exception("Exception while restoring window: " + e);
                }
                catch (ElementNotAvailableException ea)
                {
                    debug.error("Exception while restoring window: " + ea);
                    throw new Exception("Exception while restoring window: " + ea);
                }
            }
        }
	}
}
