/*
 * Gives script code typed access to the object held in theTestObject without compiling against its
 * type. Properties read a named value through PBUtil.GetPowerBuilderPropertyValue on every access
 * and turn a null result into a default such as 0, an empty string or DataWindowStyle.None;
 * nothing is cached. Methods find the target method by reflection, invoke it and trace the
 * outcome. Any exception raised inside their try blocks is traced and swallowed, so callers get a
 * default (0, an empty string or null) instead of an error. Object results come back wrapped in
 * dwObjectWrapper, GraphicObjectWrapper or ObjectAtPointerWrapper for further reads.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.PB
{
    /// <summary>
    /// Summary description for DataWindowWrapper.
    /// </summary>
    public class DataWindowWrapper : Control
    {
        private static FtDebug debug = new FtDebug("DataWindowWrapper");
        public DataWrapper PrimaryData;

        /// <summary>
        /// Every property read and reflective call targets this object. It is set by the
        /// constructor and read again on each access.
        /// </summary>
        public object theTestObject = null;

        public DataWindowWrapper(object theTestObject)
        {
            this.theTestObject = theTestObject;
        }

        public int FirstRowOnPage 
        {	get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject,"FirstRowOnPage");
                // The unboxing cast needs a boxed int. A value of any other type throws
                // InvalidCastException here, and this getter does not catch it. The same holds for
                // the other int getters.
                return (obj != null) ? (int)obj : 0;
            }
        }

        public int LastRowOnPage
        {	get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject,"LastRowOnPage");
                return (obj != null) ? (int)obj : 0;
            }
        }

        public string Name
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject,"Name");
                return (obj != null) ? (string)obj : "";
            }
        }

        public DataWindowStyle Style
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject,"Style");
                return (obj != null) ? (DataWindowStyle)obj : DataWindowStyle.None;
            }
        }

        public int CurrentRow
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject,"CurrentRow");
                return (obj != null) ? (int)obj : 0;
            }
        }

        public int RowCount
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject,"RowCount");
                return (obj != null) ? (int)obj : 0;
            }
        }

        public ObjectAtPointerWrapper ObjectUnderMouse
        {
            get 
            {
                // There is no null check, so a null property value still produces a wrapper, one
                // that holds null.
                return new ObjectAtPointerWrapper(
                    PBUtil.GetPowerBuilderPropertyValue(theTestObject,"ObjectUnderMouse"));
            }
        }

        public void SaveAs(string FileName, FileSaveAsType SaveAsType, bool IncludeColumnHeaders)
        {
            debug.Trace("TODO : DataWindowWrapper.SaveAs File = " + FileName + " Type = " + SaveAsType);

            try 
            {
                // The exact (string, FileSaveAsType, bool) signature is tried first. GetMethod
                // returns null rather than throwing when no public method matches it.
                MethodInfo mb = theTestObject.GetType().GetMethod(
                    "SaveAs",new Type[] {typeof(string),typeof(FileSaveAsType),typeof(bool)});
                if (mb != null)
                {
                    debug.Trace("Found Method 'SaveAs' in " + theTestObject.GetType().Name);
                    object ret = mb.Invoke(theTestObject,new object[]{FileName,SaveAsType,IncludeColumnHeaders});
                    debug.Trace("invoke_SaveAs (" + FileName + ") = " + ret.ToString());
                }
                else
                {
                    // As a fallback, every public method named SaveAs is scanned, and each one
                    // taking three parameters is invoked with the same arguments. More than one
                    // call can happen if several such overloads exist.
                    MethodInfo[] mbAr = theTestObject.GetType().GetMethods();
                    for (int i = 0; i < mbAr.Length; i++)
                    {
                        if (mbAr[i].Name.CompareTo("SaveAs") == 0)
                        {
                            debug.Trace("Method[" + i + "] = " + mbAr[i].Name);
                            ParameterInfo[] paramAr = mbAr[i].GetParameters();
                            for (int j = 0; j < paramAr.Length; j++)
                            {
                                debug.Trace("          Param[" + j + "] = " + paramAr[j]);
                            }
                            if (paramAr.Length == 3)
                            {
                                debug.Trace("invoke_SaveAs");
                                mbAr[i].Invoke(theTestObject,new object[]{FileName,SaveAsType,IncludeColumnHeaders});
                                debug.Trace("invoke_SaveAs Complete");
                            }
                        }
                    }
                    debug.Trace("Method 'SaveAs' not Found");
                }
            }
            catch(Exception e)
            {
                // This catch covers lookup, invocation and tracing failures, and SaveAs reports
                // none of them to its caller.
                debug.Trace("Exception in Invoke method " + e.Message);
            }
        }

        public string GetText()
        {
            debug.Trace("TODO : DataWindowWrapper.GetText");
            // The name-only lookup sits outside the try, so an AmbiguousMatchException from
            // overloaded GetText methods reaches the caller. Only invocation failures, including a
            // result that is not a string, are swallowed.
            MethodInfo mb = theTestObject.GetType().GetMethod("GetText");
            try 
            {
                if (mb != null)
                {
                    string s = (string)mb.Invoke(theTestObject,null);
                    debug.Trace("invoke_GetText() = " + s);
                    return s;
                }
            }
            catch(Exception e)
            {
                debug.Trace("Exception in Invoke method " + e.Message);
            }
            // Reached when no GetText method exists or the call failed. Callers cannot tell this
            // apart from a genuinely empty text.
            return "";
        }

        public string Describe(string Syntax)
        {
            MethodInfo mb = theTestObject.GetType().GetMethod("Describe");
            try 
            {
                if (mb != null)
                {
                    // The argument array is a string[]. Array covariance lets reflection accept it
                    // as the object[] argument list, with Syntax as the only argument.
                    string retVal = (string)mb.Invoke(theTestObject,new string[] {Syntax});
                    debug.Trace("invoke_Describe (" + Syntax + ") = " + retVal);
                    return retVal;
                }
            }
            catch(Exception e)
            {
                debug.Trace("Exception in Invoke method " + e.Message);
            }
            return "";
        }

        public dwObjectWrapper Get_dwObject(string given_Name)
        {
            try 
            {
                MethodInfo mb = theTestObject.GetType().GetMethod(
                    "Get_dwObject",new Type[] {typeof(string)});
                if (mb != null)
                {
                    debug.Trace("Found Method 'Get_dwObject' in " + theTestObject.GetType().Name);
                    object result = mb.Invoke(theTestObject,new string[]{given_Name});
                    debug.Trace("invoke_Get_dwObject (" + given_Name + ") = " + result.ToString());
                    return new dwObjectWrapper(result);
                }
                debug.Trace("Method 'Get_dwObject' not Found");
            }
            catch (Exception e)
            {
                debug.Trace("Exception in Invoke method " + e.Message);
            }
            // Null means a missing method or a failed call, so callers must check for it before
            // reading Name.
            return null;
        }

        public void Modify(string Syntax)
        {
            // As in GetText, the name-only lookup is outside the try. The invoked method's return
            // value is discarded.
            MethodInfo mb = theTestObject.GetType().GetMethod("Modify");
            try 
            {
                if (mb != null)
                {
                    mb.Invoke(theTestObject,new object[] {Syntax});
                    debug.Trace("invoke_Modify (" + Syntax + ")");
                }
            }
            catch(Exception e)
            {
                debug.Trace("Exception in Invoke method " + e.Message);
            }
        }
 
        public int ScrollToRow(int RowNumber)
        {
            try 
            {
                MethodInfo mb = theTestObject.GetType().GetMethod(
                    "ScrollToRow",new Type[] {typeof(Int32)});
                if (mb != null)
                {
                    debug.Trace("Found Method 'ScrollToRow' in " + theTestObject.GetType().Name);
                    object result = mb.Invoke(theTestObject,new object[]{RowNumber});
                    debug.Trace("invoke_ScrollToRow (" + RowNumber + ") = " + result.ToString());
                    // The result must be a boxed int. Any other type, or a null result reaching
                    // ToString above, throws; the catch then turns that into a return of 0.
                    return (int)result;
                }
                debug.Trace("Method 'ScrollToRow' not Found");
            }
            catch (Exception e)
            {
                debug.Trace("Exception in Invoke method " + e.Message);
            }
            return 0;
        }

        public GraphicObjectWrapper GetColumnObjectByNumber(short ColumnNumber)
        {
            debug.Trace("TODO : GetColumnObjectByNumber");
            try 
            {
                // This lookup is by name only but runs inside the try, so an ambiguous name ends
                // in a trace and a null return.
                MethodInfo mb = theTestObject.GetType().GetMethod("GetColumnObjectByNumber");
                if (mb != null)
                {
                    debug.Trace("Found Method 'GetColumnObjectByNumber' in " + 
                                    theTestObject.GetType().Name);
                    object result = mb.Invoke(theTestObject,new object[] {ColumnNumber});
                    debug.Trace("invoke_GetColumnObjectByNumber (" + ColumnNumber + ") = " + 
                                    result.ToString());
                    return new GraphicObjectWrapper(result);
                }
                debug.Trace("Method 'GetColumnObjectByNumber' not Found");
            }
            catch (Exception e)
            {
                debug.Trace("Exception in Invoke method " + e.Message);
            }
            return null;
        }
    }
}
