using System;
using System.Collections;
using System.Drawing;
using System.Reflection;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Int = Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;

using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP {
	/// <summary>
	/// Base adapter for every SAP GUI Scripting component. Subclasses add properties, test data and
	/// command mapping on top of this. By default a component is unmapped and has no children.
	/// </summary>
	public class SAPGuiComponentProxy : ProxyTestObject {
		#region Attributes
		protected static FtDebug debug = new FtDebug("SapDomain");

		// SAP property names
		protected const String PROPERTY_CLASS = ".class";
		protected const String PROPERTY_CONTAINERTYPE = "ContainerType";
		protected const String PROPERTY_ID = "Id";
		protected const String PROPERTY_NAME = "Name";
		protected const String PROPERTY_PARENT = "Parent";
		protected const String PROPERTY_TYPE = "Type";
		protected const String PROPERTY_TYPEASNUMBER = "TypeAsNumber";

		protected SAPTestDomainImplementation domain;
		protected IChannel channel;
		
		protected Hashtable addedRecProps;       // of recognition properties, property name is key and value is the property value
		protected Hashtable addedRecPropsWeight; // of recognition properties, property name is key and value is the weight given to the property

		public ProxyTestObject mappedParentCtrl;
		public ProxyTestObject parentCtrl;
		private const String setPrefix = "set_";
		private const String getPrefix = "get_";


		/**
		 * Structure to store method info both SAP method and args
		 */
		public struct SAPMethodInfo
		{
			public String method;
			public object [] args;
			public Interop.SAPScripting.GuiComponent component;
			public bool isDataDrivable;
		}

		#endregion	
		#region methods
		public SAPGuiComponentProxy(SAPTestDomainImplementation theDomain, IChannel theChannel, System.Object theTestObject) : base(theTestObject) {
			domain = theDomain;
			channel = theChannel;
		}

		public override IChannel GetChannel() {
			if(channel==null){
				return base.GetChannel();
			}
			return channel;
		}

		public override String GetTestObjectClassName() {
			return "TestObject";    // default for unknown classes
		}

		public override TestDomainImplementation GetTestDomain() {
			return domain;
		}

		/*
		 * Return a short description of this object that might be used in
		 * naming an item representing this object in a GUI element.
		 *
      	 * @return a short text description string
		 */
		public override String GetDescriptiveName() {
			return ProxyUtilities.GetIdentifier(GetObjectClassName(), 128);
		}

		/*
		 * Return a string identifier that will uniquely identify this test object
		 * within its parent.
		 *
      	 * @return an id string
		 */
		public override String GetUniqueId() {
			String id="";
			// '[', ']' and '/' from the SAP id path become '_'. For example "wnd[0]/usr/txtA"
			// becomes "wnd_0__usr_txtA".
			id = NormalizeId(((GuiComponent)theTestObject).Id);
			// GetTopMappableParent returns null here, so only overrides can add the window title.
			ProxyTestObject top = GetTopMappableParent();
			// if "this" is a window, top will return this
			// so find next mappable parent
			if (top != null) {
			  String titleText=null;
			  if(top is SAPGuiFrameWindowProxy){
				  titleText= ((SAPGuiFrameWindowProxy)top).GetProperty("Text") as String;
			  } else if(top is SAPGuiDialogShellProxy){
				  titleText= ((SAPGuiDialogShellProxy)top).GetProperty("Title") as String;
			  }
			  // The window or dialog title is appended so equal ids in different windows stay
			  // distinct.
			  if(titleText!=null){
				  id += NormalizeId(titleText);
			  }
			}
			return id;
		}


		private String NormalizeId(String id){
			id=id.Replace("[","_");
			id=id.Replace("]","_");
			id=id.Replace("/","_");
			return id;
		}
		/*
		 * Get a boolean value indicating whether this object should be included in the
		 * application mapping.
		 *
      	 * @return boolean true if this object should be mapped, else false
		 */
		public override bool ShouldBeMapped() {
			// exclude all by default
			return false;
		}

		/*
		 * Get the parent of this object.  Many objects may map themselves to different
		 * parents, in which case the result will depend on this instance.
		 *
      	 * @return the parent object or null
		 */
		public override ProxyTestObject GetParent() {
			// The parent proxy is cached on first lookup. A component with no parent is looked up
			// again on every call, because the cached null does not stop a new lookup.
			if(parentCtrl!=null){
				return parentCtrl;
			}
			ProxyTestObject ctrl=null;
			object parent = ((Interop.SAPScripting.ISapComponentTarget)theTestObject).Parent;
			if(parent!=null){
				ctrl = domain.GetProxyMap().GetProxy(domain,channel,parent);
			}
			parentCtrl=ctrl;
			return ctrl;
		}

		/*
		 * Get the direct parent of this object that will be mapped.  Many objects may map
		 * themselves to different parents, in which case the result will depend on this instance.
		 *
      	 * @return the mapped parent object or null
		 */
		public override ProxyTestObject GetMappableParent() {
			return null;
		}

		/*
		 * Get the topmost parent of this object.
		 *
      	 * @return the target parent object or null
		 */
		public override ProxyTestObject GetTopParent() {
			ProxyTestObject current, last;
			// Walks up to the last non-null ancestor. If there is no parent, it returns null
			// rather than this object.
			for (last = current = GetParent(); current != null; current = current.GetParent())
				last = current;
			return last;
		}

		/*
		 * Get the topmost mapped parent of this object.
		 *
      	 * @return the mapped parent object or null
		 */
		public override ProxyTestObject GetTopMappableParent() {
			return null;
		}

		/*
		 * Get all the children of this object.
		 *
      	 * @return an array of child objects (may be empty)
		 */
		public override ProxyTestObject[] GetChildren() {
			return new ProxyTestObject[0];
		}

		/// <summary>
		/// The proxies of the components of a collection, such as a container's children.
		/// </summary>
		protected ProxyTestObject[] GetProxies(GuiComponentCollection components)
		{
			ProxyTestObject[] proxies = new ProxyTestObject[components.Length];
			for (int i = 0; i < components.Length; i++)
			{
				proxies[i] = domain.GetProxy(components.ElementAt(i), channel);
			}
			return proxies;
		}

		/*
		 * Get the children of this object that will be mapped.
		 *
      	 * @return an array of mapped child objects (may be empty)
		 */
		public override ProxyTestObject[] GetMappableChildren() {
			return new ProxyTestObject[0];
		}

		/*
		 * Get the owner of this object.  Many objects may map themselves to different
		 * owners, in which case the result will depend on this instance.
		 *
      	 * @return the owner object or null
		 */
		public override ProxyTestObject GetOwner() {
			return null;
		}

		/*
		 * Get the owned object(s) of this object.  Many objects may map themselves to different
		 * owned objects, in which case the result will depend on this instance.
		 *
      	 * @return an array of owned objects (may be empty)
		 */
		public override ProxyTestObject[] GetOwnedObjects() {
			return new ProxyTestObject[0];
		}

		/*
		 * Map mouse event to this object by setting the mouse event filter
		 * on the action.
		 */
		public override void ProcessMouseEvent(IMouseActionInfo action) {
			// Every mouse action on a component gets the same fixed filter value.
			action.SetMouseEventFilter(7);
		}

		/*
		 * Get the MethodSpecification given a point in this test object.
		 * This is used in event handling to enter a MethodSpecification
		 * in a script, given a point.
		 *
      	 * @return the method specification or null
		 */
		public override MethodSpecification GetMethodSpecForPoint(Point pt) {
			return null;
		}

		/*
		 * Get this test object's recognition properties - those required
		 * to recognize it in source code.
		 * Does not include user-added properties.
		 *
      	 * @return a hashtable of property names to property values
		 */
		public override Hashtable GetRecognitionProperties() {
			return new HashtableEx(10);
		}

		/*
		 * Get this test object's recognition property weight for the given name.
		 */
		public override int GetRecognitionPropertyWeight(String propertyName)
		{
			return 0;
		}

		/*
		 * Add a recognition property for this test object.
		 */
		public override void AddRecognitionProperty(String property, object val, int weight) {
			// Both tables are created together, so addedRecPropsWeight is non-null whenever
			// addedRecProps is. A repeated name overwrites the earlier value and weight.
			if (addedRecProps == null) {
				addedRecProps = new Hashtable(10);
				addedRecPropsWeight = new Hashtable(10);
			}
			addedRecProps[property] = val;
			addedRecPropsWeight[property] = weight;
		}

		/*
		 * Return true if the test object has user-added properties, else false.
		 */
		public override bool HasAddedRecognitionProperties() {
			return addedRecProps != null && addedRecProps.Count > 0;
		}

		/*
		 * Get this test object's properties.
		 *
         * @return a hashtable of key-value pairs
		 */
		public override Hashtable GetProperties() {
		  // Each property is read through GetPropertyInternal, so a failing getter gives a null
		  // entry instead of aborting the whole table.
		  return new HashtableEx {
				{PROPERTY_CLASS, GetPropertyInternal(PROPERTY_CLASS)},
				{PROPERTY_CONTAINERTYPE, GetPropertyInternal(PROPERTY_CONTAINERTYPE)},			
				{PROPERTY_ID, GetPropertyInternal(PROPERTY_ID)},
				{PROPERTY_NAME, GetPropertyInternal(PROPERTY_NAME)},			
				{PROPERTY_TYPE, GetPropertyInternal(PROPERTY_TYPE)},
				{PROPERTY_TYPEASNUMBER, GetPropertyInternal(PROPERTY_TYPEASNUMBER)}
			};
		}

		private bool IsSupportedValueClass(Type cls)
		{
			return RegisteredConverters.IsValueClass(cls) && !cls.FullName.Equals("System.Object");
		}

		public override Hashtable GetStandardProperties()
		{
			return GetProperties();
		}
		//
		// Given a String property name, get the property value.
		// The name is the same as that found in GetProperties.
		// Subclasses that override  this method to handle different properties
		// must call their superclass  implementation in the default case.
		//
		public override object GetProperty(String propertyName) {
			object result = null;
			switch (propertyName) {
				case PROPERTY_CLASS:
					result = GetObjectClassName();
					break;
				case PROPERTY_CONTAINERTYPE:
					result = ((GuiComponent)theTestObject).ContainerType;
					break;
				case PROPERTY_ID:
					// Keeps the text from the last '/' onward, including the slash. For example
					// "wnd[0]/usr/txtA" gives "/txtA", and an id with no slash is returned whole.
					String fullid=((GuiComponent)theTestObject).Id;
					int index = fullid.LastIndexOf("/");
					index = (index == -1 ? 0 : index);
					result = fullid.Substring(index);
					break;
				case PROPERTY_NAME:
					result = ((GuiComponent)theTestObject).Name;
					break;
				case PROPERTY_PARENT:
					result = ((GuiComponent)theTestObject).Parent;
					break;
				case PROPERTY_TYPE:
					result = ((GuiComponent)theTestObject).Type;
					break;
				case PROPERTY_TYPEASNUMBER:
					result = ((GuiComponent)theTestObject).TypeAsNumber;
					break;
				default:
					// Any other name is read from the SAP object's member of that name, late-bound
					// as Invoke does, and components come back as their proxies; a name the object
					// lacks is refused.
					try {
						result = Invoke(getPrefix + propertyName);
					}
					catch (System.Exception e) when (e is MissingMemberException || e is System.Runtime.InteropServices.COMException) {
						throw new PropertyNotFoundException(String.Format("{0}.{1}", GetObjectClassName(), propertyName));
					}
					if (result is GuiComponentCollection)
						return GetProxies((GuiComponentCollection)result);
					if (result is GuiComponent)
						return domain.GetProxy(result, channel);
					break;
			}
			// Every value goes through the registered converters, so callers see the converted
			// form rather than the raw COM value.
			return ConvertProperty(result);
		}

		/// <summary>
		/// Swallows and logs all getter failures, including unknown property names, and returns
		/// null.
		/// </summary>
		protected object GetPropertyInternal(String propertyName) {
			object result = null;
			try
			{
				result = GetProperty(propertyName);
			}
			catch (System.Exception e)
			{
				debug.Error("Exception in GetPropertyInternal: " + e.Message + " getting property: " + propertyName + " on: " + GetObjectClassName());
			}
			return result;
		}

		protected object ConvertProperty(object propertyValue)
		{
			if (propertyValue == null)
				return null;

			IConvertPropertyClass converter;
			// All enum types share the single converter registered for Enum. Other values are
			// looked up by their exact runtime type.
			if (propertyValue is Enum) {
				converter = RegisteredConverters.ForPropertyClass(typeof(Enum));
			}
			else {
				Type cls = propertyValue.GetType();
				converter = RegisteredConverters.ForPropertyClass(cls);
			}

			if (converter == null) 
				return propertyValue;

			return converter.Convert(propertyValue);
		}

		//
		// Given a String property name, set the property value.
		// Subclasses that override  this method to handle different properties
		// must call their superclass  implementation in the default case.
		//
		public override void SetProperty(String propertyName, object propertyValue) {
			// Base component properties are read-only. Any name not handled by a subclass ends in
			// PropertyNotFoundException.
			switch (propertyName) {
				case PROPERTY_CLASS:
				case PROPERTY_CONTAINERTYPE:
				case PROPERTY_ID:
				case PROPERTY_NAME:
				case PROPERTY_PARENT:
				case PROPERTY_TYPE:
				case PROPERTY_TYPEASNUMBER:
					throw new PropertyAccessException(String.Format("{0}.{1}", GetObjectClassName(), propertyName) );
				default:
					throw new PropertyNotFoundException(String.Format("{0}.{1}", GetObjectClassName(), propertyName));
			}
		}

		public override Hashtable GetNonValueProperties()
		{
			return new HashtableEx {
				{PROPERTY_PARENT, GetPropertyInternal(PROPERTY_PARENT)}
			};
		}


		public override object GetIndexer(String name, object[] indexes) {
			return null;
		}

		public override IndexerInfo[] GetIndexers() {
			return new IndexerInfo[0];
		}

		public override void SetIndexer(String name, object[] indexes, object val) {
			throw new UnsupportedMethodException(GetObjectClassName(), "SetIndexer");
		}

		public override Rational.Test.Ft.Value.MethodInfo[] GetMethods() {
			// based on component type return Proxied methods
			// get Type from SAP COM object may need to enhance for items
			String typeName="Interop.SAPScripting.";
			// Looks up the interop class named "<Type>Class", ignoring case. For a Type of
			// "GuiTextField" it looks for "Interop.SAPScripting.GuiTextFieldClass". If no such
			// class exists, it uses the runtime type.
			typeName+=(String)GetProperty(PROPERTY_TYPE);
			typeName += "Class";
			System.Type classType =typeof (Interop.SAPScripting.GuiComponent).Assembly.GetType(typeName,false,true);
			if(classType!=null)
			{
				return Int.FtReflection.GetMethods(classType);
			}
			else{
				return Int.FtReflection.GetMethods(theTestObject.GetType());
			}
		}
		public object Invoke(String method)
		{
			return Invoke(method,null,new object[]{});
		}
		public object Invoke(String method,String signature, object[] args)
		{
			object retVal=null;
			// The "set_" and "get_" prefixes select property access. They are stripped before the
			// late-bound call, and any other name is invoked as a method.
			if(method.StartsWith(setPrefix)){
				method=method.Remove(0,setPrefix.Length);

				retVal=theTestObject.GetType().InvokeMember(method,BindingFlags.SetProperty,null,theTestObject,args);
			}
			else if(method.StartsWith(getPrefix)){
				method=method.Remove(0,getPrefix.Length);
				retVal=theTestObject.GetType().InvokeMember(method,BindingFlags.GetProperty,null,theTestObject,args);
			}
			else{
				retVal=theTestObject.GetType().InvokeMember(method, BindingFlags.InvokeMethod,null,theTestObject,args);
			}
			return retVal;
		}
		public override Hashtable GetTestDataTypes() {
			return new HashtableEx();
		}

		/*
		 * Get object class of this test object as a String.
		 *
      	 * @return the object class name as a String
		 */
		public override String GetObjectClassName() {
			return ((Interop.SAPScripting.ISapComponentTarget)((Interop.SAPScripting.GuiComponent)theTestObject)).Type;
		}

		/*
		 * Determine whether the key action (both down and up) is suppressed after the
		 * domain sends the KeyPressed through the event queue.
		 */
		public override bool SuppressKeyAction() {
			return true;
		}

		public MethodSpecification GetProxyEvents()
		{
			return domain.GetProxyEvents();
		}

		/**
		 * Retrieve the info for each of the commands
		 */ 
		public virtual SAPMethodInfo[] GetProxySAPEventInfo(Interop.SAPScripting.GuiComponent component, object[] commandArray){
			// Each element of commandArray must itself be an object[] command. Any other element
			// becomes null and fails inside GetProxyMethodInfo.
			SAPMethodInfo []retVal=new SAPMethodInfo[commandArray.Length];
			for(int i=0;i<commandArray.Length;i++){
				object[] eventCommand = commandArray[i] as object[];
				retVal[i]=GetProxyMethodInfo(component,eventCommand);

			}
			return retVal;
		}
		/**
		 * Retrieve the info required to construct the MethodSpecification for a single command
		 */ 
		protected virtual SAPMethodInfo GetProxyMethodInfo(Interop.SAPScripting.GuiComponent component, object[] commandArray){
			SAPMethodInfo retVal;
			
			// A command is [type, name, args...]. Element 1 must be a non-empty string, or the
			// upper-casing below throws.
			String commandType =commandArray[0] as String;
			String commandName=commandArray[1] as String;

			// Make command name first character uppercase as is SAP convention
			commandName=commandName.Substring(0,1).ToUpper(new System.Globalization.CultureInfo("en-US")) +commandName.Substring(1);
			
			object[] args= new object[0];
			// Everything after the first two elements is copied as arguments. For [ "SP", "text",
			// "abc" ], the arguments are { "abc" }.
			int argNum =commandArray.Length - 2;
			if(argNum>0){
				args=new object[argNum];
				for(int i=0;i<argNum;i++){
					args[i]=commandArray[i+2];
				}
			}
			
			// Currently method commands can be near enough identical
			// to SAP at least for read calls
			// Use it
			
			// Only "SP" should be used for set calls
			if(commandType.CompareTo("SP")==0){
				commandName="Set"+commandName;
			}
				
			retVal.method=commandName;
			retVal.component=component;
			retVal.args=args;
			
			if(commandName.Equals("SetText")){
				retVal.isDataDrivable=true;
			}
			else{
				retVal.isDataDrivable=false;
			}
			return retVal;
		}

		protected void Log(String msg){
			debug.Verbose(GetObjectClassName() + ":" + msg);
			System.Diagnostics.Trace.WriteLine(this.GetType().FullName + ":" + msg);
		}
		protected void Log(String format, String msg){
			Log(String.Format(format,msg));
		}

		protected void Log(String format, String msg1, String msg2){
			Log(String.Format(format,msg1,msg2));
		}

		/**
		 * Method to allow for the use of other SAP Methods
		 */
		public object Submit(String method, String methodType, object[] pArgs){
			// Unknown method types return null. An exception is logged and thrown on to the caller.
			object newVal =null;
			try{
				
				Log("Submit - " + method);
				if(methodType.ToLower().CompareTo("method")==0){
					newVal =theTestObject.GetType().InvokeMember(method,
						BindingFlags.InvokeMethod,
						null,theTestObject,pArgs);
				} else if(methodType.ToLower().CompareTo("setproperty")==0){
					newVal =theTestObject.GetType().InvokeMember(method,
						BindingFlags.SetProperty,
						null,theTestObject,pArgs);
				} else if(methodType.ToLower().CompareTo("getproperty")==0){
					newVal =theTestObject.GetType().InvokeMember(method,
						BindingFlags.GetProperty,
						null,theTestObject,pArgs);
				}
				
			} catch( Exception e){
				Log(" Exception " + e.Message);
				Log("StackTrace" + e.StackTrace);
				throw;
			}
			return newVal;
		}
		#endregion //methods

	}
}
