using System;
using Interop.SAPScripting;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy for the SAP GUI application object. It adds version, history, connection and utility
	/// properties on top of the container properties.
	/// </summary>
	public class SAPGuiApplicationProxy: SAPGuiContainerProxy
	{
		#region Properties
		//properties
		protected const string PROPERTY_CONNECTIONS = "Connections";
		protected const string PROPERTY_MAJORVERSION = "MajorVersion";
		protected const string PROPERTY_REVISION = "Revision";
		protected const string PROPERTY_PATCHLEVEL = "Patchlevel";
		protected const string PROPERTY_MINORVERSION = "MinorVersion";
		protected const string PROPERTY_NEWVISUALDESIGN = "NewVisualDesign";
		protected const string PROPERTY_UTILS = "Utils";
		protected const string PROPERTY_HISTORYENABLED = "HistoryEnabled";
		#endregion

		public SAPGuiApplicationProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject):
			base(domain, channel, theTestObject)
		{
		}

		#region Property related overrides
		/**
		 * Gets all properties and their values, allow subclasses to append
		 */
		public override System.Collections.Hashtable GetProperties() 
		{
			// Hashtable.Add throws ArgumentException if the base table already holds one of these
			// keys.
			System.Collections.Hashtable ht=base.GetProperties();
			ht.Add(PROPERTY_MAJORVERSION,GetPropertyInternal(PROPERTY_MAJORVERSION));
			ht.Add(PROPERTY_REVISION,GetPropertyInternal(PROPERTY_REVISION));
			ht.Add(PROPERTY_PATCHLEVEL,GetPropertyInternal(PROPERTY_PATCHLEVEL));
			ht.Add(PROPERTY_MINORVERSION,GetPropertyInternal(PROPERTY_MINORVERSION));
			ht.Add(PROPERTY_NEWVISUALDESIGN,GetPropertyInternal(PROPERTY_NEWVISUALDESIGN));
			ht.Add(PROPERTY_HISTORYENABLED,GetPropertyInternal(PROPERTY_HISTORYENABLED));
			return ht;
		}

		public override System.Collections.Hashtable GetNonValueProperties() 
		{
			System.Collections.Hashtable ht=base.GetNonValueProperties();
			// Connections and Utils are object-valued, so they go into the non-value properties
			// and not into GetProperties.
			ht.Add(PROPERTY_CONNECTIONS,GetPropertyInternal(PROPERTY_CONNECTIONS));
			ht.Add(PROPERTY_UTILS,GetPropertyInternal(PROPERTY_UTILS));
			return ht;
		}

		public override object GetProperty(String propertyName) 
		{
			object retval=null;
			switch(propertyName)
			{
				case PROPERTY_CONNECTIONS:
				{
					GuiComponentCollection coll=((GuiApplication)this.theTestObject).Connections;
					// Each connection is wrapped in a domain proxy in collection order. An empty
					// collection yields an empty array, not null.
					ProxyTestObject[] connections=new ProxyTestObject[((ISapCollectionTarget)coll).Length];
					for (int i=0; i <connections.Length; i++)
					{
						connections[i]= domain.GetProxy(((ISapCollectionTarget)coll).ElementAt(i), GetChannel());
					}
					retval=connections;
				}
					break;
				case PROPERTY_MAJORVERSION:
					retval=((GuiApplication)this.theTestObject).MajorVersion;
					break;

				case PROPERTY_REVISION:
					retval=((GuiApplication)this.theTestObject).Revision;
					break;

				case PROPERTY_PATCHLEVEL:
					retval=((GuiApplication)this.theTestObject).Patchlevel;
					break;

				case PROPERTY_MINORVERSION:
					retval=((GuiApplication)this.theTestObject).MinorVersion;
					break;

				case PROPERTY_NEWVISUALDESIGN:
					retval=((GuiApplication)this.theTestObject).NewVisualDesign;
					break;

				case PROPERTY_UTILS:
					retval=((GuiApplication)this.theTestObject).Utils;
					break;

				case PROPERTY_HISTORYENABLED:
					retval=((GuiApplication)this.theTestObject).HistoryEnabled;
					break;

				default:
					retval=base.GetProperty(propertyName);
					break;

			}
			// Conversion applies to every branch, including values from base.GetProperty.
			return ConvertProperty(retval);
		}

		public override void SetProperty(String propertyName, object val)
		{
			switch(propertyName)
			{
				case PROPERTY_CONNECTIONS:
				case PROPERTY_MAJORVERSION:
				case PROPERTY_REVISION:
				case PROPERTY_PATCHLEVEL:
				case PROPERTY_MINORVERSION:
				case PROPERTY_NEWVISUALDESIGN:
				case PROPERTY_UTILS:
					// Read-only properties fail with "Class.Property" as the message.
					throw new PropertyAccessException(String.Format("{0}.{1}",GetObjectClassName(),propertyName));
				case PROPERTY_HISTORYENABLED:
					((GuiApplication)this.theTestObject).HistoryEnabled=bool.Parse(val.ToString());
					break;

				default:
					base.SetProperty(propertyName, val);
					break;
			}
		}
		#endregion

		/*
		 * @see SAPGuiVComponentProxy#getTestObjectClassName()
		 */ 
		public override String GetTestObjectClassName() 
		{
			// This name links the proxy to the SAPGuiApplicationTestObject type on the script
			// side.
			return "SAPGuiApplicationTestObject";
		}

		/**
		 * select a given connection from the connections collection. If inSync is true then the script engine is blocked
		 * until the first transaction starts regardless of raiseOnFail parameter.
		 * @param description the connection string of the connection to open. Same syntax as used for the embedded connection dialog
		 * @param inSync if set the play back of the script will suspended until the session stops processing SAP GUI messages
		 * @param raiseOnFail quite the function if the connection cannot be opened within a reasonable amount of time.
		 * @return the connection opened.
		 * @throws SapException on SAP api error conditions
		 */		
		public SAPGuiConnectionProxy OpenConnection(String description, bool inSync, bool raiseOnFail)
		{
			SAPGuiConnectionProxy retval=null;
			// Blocks playback when inSync is set. A failed open returns null or throws, depending
			// on raiseOnFail.
			GuiConnection conn=((GuiApplication)theTestObject).OpenConnection(description,inSync,raiseOnFail);
			// A null connection gives a null result instead of a proxy.
			if (conn!=null)
				retval =(SAPGuiConnectionProxy) domain.GetProxy(conn,GetChannel());

			return retval;
		}	

		/**
		 * select a connection by using connection parameters. If inSync is true then the script engine is blocked
		 * until the first transaction starts regardless of raiseOnFail parameter.
 *
		 * The valid paramter syntax is like the embedded logon sapgui fields. 
		 *		Server SystemNo SystemId Group Client User Langu Pcs Lock CPIC Pass Sapgas LogPath TraceDir RfcTrace SncMode Dynamic
 *
		 * @param connectionString a connection string which will be used to selected a matching connection or open a new one if no matching found
		 * @param inSync if set the play back of the script will suspended until the session stops processing SAP GUI messages
		 * @param raiseOnFail quite the function if the connection cannot be opened within a reasonable amount of time.
		 * @return the connection opened.
		 * @throws SapException on SAP api error conditions
		 */		
		public SAPGuiConnectionProxy OpenConnectionByConnectionString(String connectionString, bool inSync, bool raiseOnFail)
		{
			SAPGuiConnectionProxy retval=null;
			GuiConnection conn=((GuiApplication)theTestObject).OpenConnectionByConnectionString(connectionString,inSync,raiseOnFail);
			// Same null handling as OpenConnection.
			if (conn!=null)
				retval =(SAPGuiConnectionProxy) domain.GetProxy(conn,GetChannel());

			return retval;
		}	

		/**
		 * Adds an entry to the open transactions history. Restrictions may apply as stated in the documentation.
		 * @return the result of the call 
		 * @throws SapException on SAP api error conditions
		 */
		public bool AddHistoryEntry(String fieldName, String val)
		{
			// The SAP result is returned without interpretation. SAP errors propagate as
			// exceptions.
			return((GuiApplication)theTestObject).AddHistoryEntry(fieldName, val);
		}

		/**
		 * Drop the open transactions history
		 * @return the result of the call 
		 * @throws SapException on SAP api error conditions
		 */
		public bool DropHistory()
		{
			return ((GuiApplication)theTestObject).DropHistory();
		}
	}
}
