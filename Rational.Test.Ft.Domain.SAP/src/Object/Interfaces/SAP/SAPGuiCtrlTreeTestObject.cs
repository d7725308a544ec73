using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Array = System.Array;
using Char = System.Char;
using Exception = System.Exception;
using Int32 = System.Int32;
using Thread = System.Threading.Thread;

namespace Rational.Test.Ft.Object.Interfaces.SAP
{
    /// <summary>
    /// TestObject class to represent SAPGuiCtrlTree test objects.
    /// </summary>
    public class SAPGuiCtrlTreeTestObject : GuiTestObject
    {
        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        public SAPGuiCtrlTreeTestObject( SpyMappedTestObject mappedObject )
            : base( mappedObject )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and an anchor.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        public SAPGuiCtrlTreeTestObject( SpyMappedTestObject mappedObject, TestObject anchor )
            : base( mappedObject, anchor )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and command flags.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        /// <param name='scriptCommandFlags'> The flags to execute the commands that can not be tabled </param>
        public SAPGuiCtrlTreeTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags )
            : base( mappedObject, anchor, scriptCommandFlags )
        {
        }
    
        /// <summary>
        /// Constructs a test object using an object reference.
        /// </summary>
        /// <param name="obj"> the TestObject reference of the mapped object </param>
        public SAPGuiCtrlTreeTestObject( TestObjectReference obj ) : base( obj ) { }

        /// <summary>
        /// Constructs a test object using an TestObject.
        /// </summary>
        /// <param name="obj"> the TestObject of the mapped object </param>
        public SAPGuiCtrlTreeTestObject( TestObject obj ) : base( obj ) { }

    #region ----------- script methods -----------

    /// <summary>
    /// Calls a method on the object.
    /// </summary>
    /// <param name='method'> a <see cref="System.String"/> representation of the method to call </param>
    /// <returns> method specific return type </returns>
    /// <seealso cref='Invoke(string, string, object[])'/>
    public override object Invoke( string method )
    {
        // The script method name is forwarded as the only argument of the proxy's "Invoke".
        return InvokeProxyWithGuiDelay( "Invoke", "(L.String;)", new object[] { method } );
    }

    /// <summary>
    /// Calls a method on the object.
    /// </summary>
    /// <param name='method'> a <see cref="System.String"/> representation of the method to call </param>
    /// <param name='methodSignature'> a <see cref="System.String"/> representation of the method signature to call (ie.,"()V") </param>
    /// <param name='args'> a <see cref="System.Object"/> array of the arguments to the method call </param>
    /// <returns> method specific return type </returns>
    public override object Invoke( string method, string methodSignature, object[] args )
    {
        // The args array travels as one element, so the proxy gets exactly three arguments.
        return InvokeProxyWithGuiDelay( "Invoke", "(L.String;L.String;[L.Object;)", new object[] { method, methodSignature, args } );
    }
    
    /// <summary>
    /// Fires the double click event.
    /// </summary>
    /// <param name='nodeKey'> The key of the node that should be double-clicked on. </param>
    public virtual void DoubleClickNodeByKey( string nodeKey )
    {
        // The node is addressed by key. The *ByKey methods in this class send strings, and their
        // path twins send a Subitem.
        // "(L.String;)" describes the one key argument.
        // The proxy name and the signature together select the key form of the double click.
        InvokeProxyWithGuiDelay( "DoubleClickNodeByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Fires the double click event.
    /// </summary>
    /// <param name='nodePath'> The path of the node that should be double-clicked on. </param>
    public virtual void DoubleClickNode( Subitem nodePath )
    {
        // A Subitem path is passed as is. Its type is declared as "L.script.Subitem;" in the
        // signature.
        // This signature separates the path form from the key form, which uses the same argument
        // count.
        // The proxy name differs from the key variant ("DoubleClickNode" against
        // "DoubleClickNodeByKey").
        InvokeProxyWithGuiDelay( "DoubleClickNode", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Sets the width of the hierarchy header.
    /// </summary>
    /// <param name='width'> The new header width in pixel. </param>
    public virtual void SetHierarchyHeaderWidth( int width )
    {
        // The width in pixels is boxed as an int, and "(I)" must stay in step with it.
        InvokeProxyWithGuiDelay( "SetHierarchyHeaderWidth", "(I)", new object[] { width } );
    }
    
    /// <summary>
    /// Changes the check box state of a check box cell.
    /// </summary>
    /// <param name='nodeKey'> The key of the node. </param>
    /// <param name='itemName'> ID of the item containing the cell. </param>
    /// <param name='check'> The new state True select the checkbox, False deselect the checkbox. if the checkbox is grayed, do nothing </param>
    public virtual void ChangeCheckboxByKey( string nodeKey, string itemName, bool check )
    {
        // There are three arguments in order: key, item, bool state. "Z" in the signature marks
        // the bool.
        // The proxy name is spelled "ChangeCheckBoxByKey" with a capital B, while the C# method
        // uses "Checkbox". The proxy string must keep its own spelling.
        InvokeProxyWithGuiDelay( "ChangeCheckBoxByKey", "(L.String;L.String;Z)", new object[] { nodeKey, itemName, check } );
    }

    /// <summary>
    /// Changes the check box state of a check box cell.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <param name='itemName'> ID of the item containing the check box. </param>
    /// <param name='check'> The new state True select the checkbox, False deselect the checkbox. if the checkbox is grayed, do nothing </param>
    public virtual void ChangeCheckbox( Subitem nodePath, string itemName, bool check )
    {
        // The path form takes the same three arguments, with a Subitem in place of the key.
        // The proxy name uses the "CheckBox" spelling, which differs from the C# method name.
        InvokeProxyWithGuiDelay( "ChangeCheckBox", "(L.script.Subitem;L.String;Z)", new object[] { nodePath, itemName, check } );
    }
    
    /// <summary>
    /// Fires the click link event.
    /// </summary>
    /// <param name='nodeKey'> The key of the node. </param>
    /// <param name='itemName'> ID of the link item. </param>
    public virtual void ClickLinkByKey( string nodeKey, string itemName )
    {
        // The key and the item ID are sent in that order, matching "(L.String;L.String;)".
        InvokeProxyWithGuiDelay( "ClickLinkByKey", "(L.String;L.String;)", new object[] { nodeKey, itemName } );
    }

    /// <summary>
    /// Fires the click link event.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <param name='itemName'> ID of the link item. </param>
    public virtual void ClickLink( Subitem nodePath, string itemName )
    {
        // The path form of the link click. The first argument is a Subitem.
        InvokeProxyWithGuiDelay( "ClickLink", "(L.script.Subitem;L.String;)", new object[] { nodePath, itemName } );
    }
    
    /// <summary>
    /// Collapses a node in the tree.
    /// </summary>
    /// <param name='nodeKey'> The key of the node that should be collapsed. </param>
    public virtual void CollapseNodeByKey( string nodeKey )
    {
        // The node is addressed by key.
        InvokeProxyWithGuiDelay( "CollapseNodeByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Collapses a node in the tree.
    /// </summary>
    /// <param name='nodePath'> The path of the node that should be collapsed. </param>
    public virtual void CollapseNode( Subitem nodePath )
    {
        // The node is addressed by Subitem path.
        InvokeProxyWithGuiDelay( "CollapseNode", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Opens the default context menu for the tree.
    /// </summary>
    public virtual void DefaultContextMenu()
    {
        // This takes no arguments, so the short overload without a signature is used.
        InvokeProxyWithGuiDelay( "DefaultContextMenu" );
    }
    
    /// <summary>
    /// Fires the double click event.
    /// </summary>
    /// <param name='nodeKey'> The key of the node. </param>
    /// <param name='itemName'> ID of the item that should be double-clicked on. </param>
    public virtual void DoubleClickItemByKey( string nodeKey, string itemName )
    {
        // The key comes first and the item ID second. Swapping them would still match the
        // signature.
        InvokeProxyWithGuiDelay( "DoubleClickItemByKey", "(L.String;L.String;)", new object[] { nodeKey, itemName } );
    }

    /// <summary>
    /// Fires the double click event.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <param name='itemName'> ID of the item that should be double-clicked on. </param>
    public virtual void DoubleClickItem( Subitem nodePath, string itemName )
    {
        // The path form: a Subitem, then the item ID.
        InvokeProxyWithGuiDelay( "DoubleClickItem", "(L.script.Subitem;L.String;)", new object[] { nodePath, itemName } );
    }
    
    /// <summary>
    /// Scrolls the tree horizontally so that the cell containing the item is entirely
    /// visible. Nothing happens if the item is not within the tree or if the item is
    /// already visible.
    /// </summary>
    /// <param name='nodeKey'> The key of the node. </param>
    /// <param name='itemName'> The name of the item indicating the column to be visible. </param>
    public virtual void EnsureVisibleHorizontalItemByKey( string nodeKey, string itemName )
    {
        // The call scrolls only horizontally. The doc comment says nothing happens if the item is
        // missing or already visible.
        InvokeProxyWithGuiDelay( "EnsureVisibleHorizontalItemByKey", "(L.String;L.String;)", new object[] { nodeKey, itemName } );
    }

    /// <summary>
    /// Scrolls the tree horizontally so that the cell containing the item is entirely
    /// visible. Nothing happens if the item is not within the tree or if the item is
    /// already visible.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <param name='itemName'> The name of the item indicating the column to be visible. </param>
    public virtual void EnsureVisibleHorizontalItem( Subitem nodePath, string itemName )
    {
        // The path form of the horizontal scroll.
        InvokeProxyWithGuiDelay( "EnsureVisibleHorizontalItem", "(L.script.Subitem;L.String;)", new object[] { nodePath, itemName } );
    }
    
    /// <summary>
    /// Expands a node in the tree.
    /// </summary>
    /// <param name='nodeKey'> The key of the node that should be expanded. </param>
    public virtual void ExpandNodeByKey( string nodeKey )
    {
        // The node is addressed by key.
        InvokeProxyWithGuiDelay( "ExpandNodeByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Expands a node in the tree.
    /// </summary>
    /// <param name='nodePath'> The path of the node that should be expanded. </param>
    public virtual void ExpandNode( Subitem nodePath )
    {
        // The node is addressed by Subitem path.
        InvokeProxyWithGuiDelay( "ExpandNode", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Gets the key of the node whose path is specified.
    /// </summary>
    /// <param name='path'> The path of the node. </param>
    /// <returns> The key of the node. </returns>
    public virtual object FindNodeKeyByPath( string path )
    {
        // This overload sends a string path.
        // The result is returned as object, uncast, so callers choose the type. Both overloads use
        // the proxy name "FindNodeKeyByPath" and differ only in the signature.
        return InvokeProxyWithGuiDelay( "FindNodeKeyByPath", "(L.String;)", new object[] { path } );
    }

    /// <summary>
    /// Gets the key of the node whose path is specified.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <returns> The key of the node. </returns>
    public virtual object FindNodeKeyByPath( Subitem nodePath )
    {
        // This overload sends a Subitem path. The signature string alone tells the proxy which
        // variant applies.
        // The result is returned uncast, as in the string overload.
        return InvokeProxyWithGuiDelay( "FindNodeKeyByPath", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Gets the state of the check box.
    /// </summary>
    /// <param name='nodeKey'> The key of the node containing the check box. </param>
    /// <param name='itemName'> ID of the item containing the check box. </param>
    /// <returns> The state of the check box. </returns>
    public virtual int GetCheckBoxStateByKey( string nodeKey, string itemName )
    {
        // The key comes first, then the item ID.
        // The cast unboxes an int state. The proxy must return a boxed int, and null would throw.
        return (int)InvokeProxyWithGuiDelay( "GetCheckBoxStateByKey", "(L.String;L.String;)", new object[] { nodeKey, itemName } );
    }

    /// <summary>
    /// Gets the state of the check box.
    /// </summary>
    /// <param name='nodePath'> The path of the node containing the check box. </param>
    /// <param name='itemName'> ID of the item containing the check box. </param>
    /// <returns> The state of the check box. </returns>
    public virtual int GetCheckBoxState( Subitem nodePath, string itemName )
    {
        // The cast unboxes an int, as in GetCheckBoxStateByKey.
        return (int)InvokeProxyWithGuiDelay( "GetCheckBoxState", "(L.script.Subitem;L.String;)", new object[] { nodePath, itemName } );
    }
    
    /// <summary>
    /// Gets the column names collection in the column properties pop-up window.
    /// </summary>
    /// <param name='colName'> The column Name. </param>
    /// <returns> The cells collection. </returns>
    public virtual string[] GetColumnCol( string colName )
    {
        // The direct cast to string[] throws InvalidCastException on a result of another array
        // type. Null passes through as null.
        return (string[])InvokeProxyWithGuiDelay( "GetColumnCol", "(L.String;)", new object[] { colName } );
    }
    
    /// <summary>
    /// Gets the column headers collection in displaying order.
    /// </summary>
    /// <returns> The column name collection. </returns>
    public virtual string[] GetColumnHeaders()
    {
        // This takes no arguments. The cast expects a string[] or null.
        return (string[])InvokeProxyWithGuiDelay( "GetColumnHeaders" );
    }
    
    /// <summary>
    /// Gets the column name collecton.
    /// </summary>
    /// <returns> The column name collection. </returns>
    public virtual string[] GetColumnNames()
    {
        // This takes no arguments. The cast expects a string[] or null.
        return (string[])InvokeProxyWithGuiDelay( "GetColumnNames" );
    }
    
    /// <summary>
    /// Gets the column titles collection.
    /// </summary>
    /// <returns> The column title collection. </returns>
    public virtual string[] GetColumnTitles()
    {
        // This takes no arguments. The cast expects a string[] or null.
        return (string[])InvokeProxyWithGuiDelay( "GetColumnTitles" );
    }
    
    /// <summary>
    /// Gets the text of a column in the user interface from its ID.
    /// </summary>
    /// <param name='colName'> The ID. </param>
    /// <returns> The text. </returns>
    public virtual string GetColumnTitleFromName( string colName )
    {
        // This maps a column ID to its display text. GetColumnNameFromTitle maps in the other
        // direction.
        return (string)InvokeProxyWithGuiDelay( "GetColumnTitleFromName", "(L.String;)", new object[] { colName } );
    }
    
    /// <summary>
    /// Gets the ID of a column in the user interface from its text.
    /// </summary>
    /// <param name='colTitle'> The text. </param>
    /// <returns> The ID. </returns>
    public virtual string GetColumnNameFromTitle( string colTitle )
    {
        // This maps display text back to a column ID.
        return (string)InvokeProxyWithGuiDelay( "GetColumnNameFromTitle", "(L.String;)", new object[] { colTitle } );
    }
    
    /// <summary>
    /// Gets the key of the node that has the focus.
    /// </summary>
    /// <returns> Key of the node. </returns>
    public virtual string GetFocusedNodeKey()
    {
        // The cast accepts a string or null.
        return (string)InvokeProxyWithGuiDelay( "GetFocusedNodeKey" );
    }
    
    /// <summary>
    /// Gets the text of an item.
    /// </summary>
    /// <param name='key'> The key of the node containing the item. </param>
    /// <param name='Name'> ID of the item. </param>
    /// <returns> The text of the item if available; otherwise, an empty string. </returns>
    public virtual string GetItemText( string key, string Name )
    {
        // The key comes first, then the item ID. The doc comment says a missing text comes back as
        // an empty string, not null.
        return (string)InvokeProxyWithGuiDelay( "GetItemText", "(L.String;L.String;)", new object[] { key, Name } );
    }
    
    /// <summary>
    /// Gets the key of the next node in the tree.
    /// </summary>
    /// <param name='nodeKey'> The key of the specified node. </param>
    /// <returns> The key of the node just after the specified node. </returns>
    public virtual string GetNextNodeKeyByKey( string nodeKey )
    {
        // The key form of next-node lookup. The result is a key, not a path.
        return (string)InvokeProxyWithGuiDelay( "GetNextNodeKeyByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Gets the key of the next node in the tree.
    /// </summary>
    /// <param name='nodePath'> The path of the specified node. </param>
    /// <returns> The key of the node just after the specified node. </returns>
    public virtual string GetNextNodeKey( Subitem nodePath )
    {
        // The path form of the same lookup. The result is still a key string.
        return (string)InvokeProxyWithGuiDelay( "GetNextNodeKey", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Gets the number of the children for the node.
    /// </summary>
    /// <param name='key'> The key of the parent node. </param>
    /// <returns> The count of the children for the node. </returns>
    public virtual int GetNodeChildrenCount( string key )
    {
        // The cast unboxes an int count. The key identifies the parent node.
        return (int)InvokeProxyWithGuiDelay( "GetNodeChildrenCount", "(L.String;)", new object[] { key } );
    }

    /// <summary>
    /// Gets the number of the children for the node.
    /// </summary>
    /// <param name='path'> The full path of the parent node. </param>
    /// <returns> The count of the children for the node. </returns>
    public virtual int GetNodeChildrenCountByPath( string path )
    {
        // The string and Subitem overloads share the proxy name "GetNodeChildrenCountByPath". Only
        // the signature tells them apart.
        return (int)InvokeProxyWithGuiDelay( "GetNodeChildrenCountByPath", "(L.String;)", new object[] { path } );
    }

    /// <summary>
    /// Gets the number of the children for the node.
    /// </summary>
    /// <param name='nodePath'> The full path of the parent node. </param>
    /// <returns> The count of the children for the node. </returns>
    public virtual int GetNodeChildrenCountByPath( Subitem nodePath )
    {
        // The Subitem overload. "(L.script.Subitem;)" selects it on the proxy side.
        return (int)InvokeProxyWithGuiDelay( "GetNodeChildrenCountByPath", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Gets the key of the node whose path is specified.
    /// </summary>
    /// <param name='path'> The path of the node. </param>
    /// <returns> The key of the node. </returns>
    public virtual string GetNodeKeyByPath( string path )
    {
        // This lookup is typed: the result is cast to string, unlike FindNodeKeyByPath, which
        // returns object.
        return (string)InvokeProxyWithGuiDelay( "GetNodeKeyByPath", "(L.String;)", new object[] { path } );
    }

    /// <summary>
    /// Gets the key of the node whose path is specified.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <returns> The key of the node. </returns>
    public virtual string GetNodeKeyByPath( Subitem nodePath )
    {
        // The Subitem overload uses the same proxy name. The signature distinguishes it.
        return (string)InvokeProxyWithGuiDelay( "GetNodeKeyByPath", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Gets the path of the node by the node's key.
    /// </summary>
    /// <param name='key'> The key of the node. </param>
    /// <returns> The path of the node. </returns>
    public virtual string GetNodePathByKey( string key )
    {
        // The inverse of GetNodeKeyByPath: key in, path out.
        return (string)InvokeProxyWithGuiDelay( "GetNodePathByKey", "(L.String;)", new object[] { key } );
    }
    
    /// <summary>
    /// Gets the array containing the key of all the root nodes.
    /// </summary>
    /// <returns> The key list of root nodes. </returns>
    public virtual string[] GetNodesCol()
    {
        // This returns only the root keys. Child keys come from GetSubNodesCol.
        return (string[])InvokeProxyWithGuiDelay( "GetNodesCol" );
    }
    
    /// <summary>
    /// Gets the text of the node.
    /// </summary>
    /// <param name='key'> The key of the node. </param>
    /// <returns> The text of the node if available; otherwise, an empty string. </returns>
    public virtual string GetNodeTextByKey( string key )
    {
        // The doc comment says a missing text comes back as an empty string.
        return (string)InvokeProxyWithGuiDelay( "GetNodeTextByKey", "(L.String;)", new object[] { key } );
    }

    /// <summary>
    /// Gets the text of the node.
    /// </summary>
    /// <param name='Path'> The path of the node. </param>
    /// <returns> The text of the node if available; otherwise, an empty string. </returns>
    public virtual string GetNodeTextByPath( string Path )
    {
        // This is the path form, but it takes a plain string, not a Subitem.
        return (string)InvokeProxyWithGuiDelay( "GetNodeTextByPath", "(L.String;)", new object[] { Path } );
    }
    
    /// <summary>
    /// Get an array consisting of the nodes selected.
    /// </summary>
    /// <returns> The key list consisting of the node selected. </returns>
    public virtual object GetSelectedNodes()
    {
        // The result is returned uncast as object, so its shape is left to the caller.
        return InvokeProxyWithGuiDelay( "GetSelectedNodes" );
    }
    
    /// <summary>
    /// Gets the selection mode.
    /// </summary>
    /// <returns> The selection mode. </returns>
    public virtual int GetSelectionMode()
    {
        // The cast unboxes an int mode value.
        return (int)InvokeProxyWithGuiDelay( "GetSelectionMode" );
    }
    
    /// <summary>
    /// Gets the node list consisting of the children for the node specified by the key.
    /// </summary>
    /// <param name='key'> The key of the parent node. </param>
    /// <returns> The key list of the children nodes. </returns>
    public virtual string[] GetSubNodesCol( string key )
    {
        // Only direct children of the given key are returned. The cast expects a string[] or null.
        return (string[])InvokeProxyWithGuiDelay( "GetSubNodesCol", "(L.String;)", new object[] { key } );
    }
    
    /// <summary>
    /// Gets the tree type.
    /// </summary>
    /// <returns> The type of the tree. </returns>
    public virtual int GetTreeType()
    {
        // The cast unboxes an int tree type.
        return (int)InvokeProxyWithGuiDelay( "GetTreeType" );
    }
    
    /// <summary>
    /// Returns True if the node specified is a folder node.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <returns> True if the node specified is a folder node. </returns>
    public virtual bool IsFolder( Subitem nodePath )
    {
        // The cast unboxes a bool, so the proxy must return a boxed bool.
        return (bool)InvokeProxyWithGuiDelay( "IsFolder", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Returns True if the specified folder node can be expanded.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <returns> True if the node specified is expandable. </returns>
    public virtual bool IsFolderExpandable( Subitem nodePath )
    {
        // The cast unboxes a bool.
        return (bool)InvokeProxyWithGuiDelay( "IsFolderExpandable", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Returns True if the folder node specified is expanded.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <returns> True if the node specified is expanded. </returns>
    public virtual bool IsFolderExpanded( Subitem nodePath )
    {
        // The cast unboxes a bool.
        return (bool)InvokeProxyWithGuiDelay( "IsFolderExpanded", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Shows the key node's item's context menu.
    /// </summary>
    /// <param name='nodeKey'> The key of the node containing the item whose context menu will be shown. </param>
    /// <param name='itemName'> ID of the item whose context menu will be shown. </param>
    public virtual void ItemContextMenuByKey( string nodeKey, string itemName )
    {
        // The key comes first, then the item ID.
        InvokeProxyWithGuiDelay( "ItemContextMenuByKey", "(L.String;L.String;)", new object[] { nodeKey, itemName } );
    }

    /// <summary>
    /// Shows the key node's item's context menu.
    /// </summary>
    /// <param name='nodePath'> The path of the node containing the item whose context menu will be shown. </param>
    /// <param name='itemName'> ID of the item whose context menu will be shown. </param>
    public virtual void ItemContextMenu( Subitem nodePath, string itemName )
    {
        // The path form of the item context menu.
        InvokeProxyWithGuiDelay( "ItemContextMenu", "(L.script.Subitem;L.String;)", new object[] { nodePath, itemName } );
    }
    
    /// <summary>
    /// Opens the context menu of the node.
    /// </summary>
    /// <param name='nodeKey'> The key of the node. </param>
    public virtual void NodeContextMenuByKey( string nodeKey )
    {
        // This opens the node's menu. Item menus use ItemContextMenuByKey instead.
        InvokeProxyWithGuiDelay( "NodeContextMenuByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Opens the context menu of the node.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    public virtual void NodeContextMenu( Subitem nodePath )
    {
        // The path form of the node context menu.
        InvokeProxyWithGuiDelay( "NodeContextMenu", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Fires the press of the button.
    /// </summary>
    /// <param name='nodeKey'> The key of the node containing a pressable button. </param>
    /// <param name='itemName'> ID of the button item to be pressed. </param>
    public virtual void PressButtonByKey( string nodeKey, string itemName )
    {
        // The key comes first, then the button item ID.
        InvokeProxyWithGuiDelay( "PressButtonByKey", "(L.String;L.String;)", new object[] { nodeKey, itemName } );
    }

    /// <summary>
    /// Fires the press of the button.
    /// </summary>
    /// <param name='nodePath'> The path of the node containing a pressable button. </param>
    /// <param name='itemName'> ID of the button item to be pressed. </param>
    public virtual void PressButton( Subitem nodePath, string itemName )
    {
        // The path form. The proxy name "PressButton" is shared with no other signature in this
        // class.
        InvokeProxyWithGuiDelay( "PressButton", "(L.script.Subitem;L.String;)", new object[] { nodePath, itemName } );
    }
    
    /// <summary>
    /// Fires the click event.
    /// </summary>
    /// <param name='headerName'> The name of the column header. </param>
    public virtual void PressHeader( string headerName )
    {
        // The header is addressed by name.
        InvokeProxyWithGuiDelay( "PressHeader", "(L.String;)", new object[] { headerName } );
    }
    
    /// <summary>
    /// Fires the key pressed event of the focused grid item.
    /// </summary>
    /// <param name='key'> The key pressed. Please refer to http://html-help.sap.com/saphelp_nw04/helpdata/en/4c/a95e342bc34bc7adb74262dea697f3/content.htm to see the scancodes. </param>
    public virtual void PressKey( string key )
    {
        // The key is sent as a string, not as an int scancode.
        InvokeProxyWithGuiDelay( "PressKey", "(L.String;)", new object[] { key } );
    }
    
    /// <summary>
    /// Sets the specified column selected.
    /// </summary>
    /// <param name='columnName'> Name of the column. </param>
    /// <returns> Name of the previous selected column. </returns>
    public virtual string SelectColumn( string columnName )
    {
        // The result is the name of the previously selected column, returned as a string.
        return (string)InvokeProxyWithGuiDelay( "SelectColumn", "(L.String;)", new object[] { columnName } );
    }
    
    /// <summary>
    /// Sets the specified node to be selected.
    /// </summary>
    /// <param name='nodeKey'> The key of the node to be selected. </param>
    public virtual void SelectNodeByKey( string nodeKey )
    {
        // The node is selected by key.
        InvokeProxyWithGuiDelay( "SelectNodeByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Sets the specified node to be selected.
    /// </summary>
    /// <param name='nodePath'> The Path of the node to be selected. </param>
    public virtual void SelectNode( Subitem nodePath )
    {
        // The node is selected by Subitem path.
        InvokeProxyWithGuiDelay( "SelectNode", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Gets the currently selected column.
    /// </summary>
    /// <returns> Name of the selected column. </returns>
    public virtual string SelectedItemColumn()
    {
        return (string)InvokeProxyWithGuiDelay( "SelectedItemColumn" );
    }
    
    /// <summary>
    /// Gets the currently selected node key.
    /// </summary>
    /// <returns> Key of the selected node. </returns>
    public virtual string SelectedItemNode()
    {
        return (string)InvokeProxyWithGuiDelay( "SelectedItemNode" );
    }
    
    /// <summary>
    /// Simulates the double click on the node item.
    /// </summary>
    /// <param name='nodeKey'> The key of the node. </param>
    /// <param name='itemName'> ID of the item. </param>
    public virtual void SelectItemByKey( string nodeKey, string itemName )
    {
        // The key comes first, then the item ID.
        InvokeProxyWithGuiDelay( "SelectItemByKey", "(L.String;L.String;)", new object[] { nodeKey, itemName } );
    }

    /// <summary>
    /// Simulates the double click on the node item.
    /// </summary>
    /// <param name='nodePath'> The path of the node. </param>
    /// <param name='itemName'> ID of the item. </param>
    public virtual void SelectItem( Subitem nodePath, string itemName )
    {
        // The path form: a Subitem, then the item ID.
        InvokeProxyWithGuiDelay( "SelectItem", "(L.script.Subitem;L.String;)", new object[] { nodePath, itemName } );
    }
    
    /// <summary>
    /// Sets the specified node as selected.
    /// </summary>
    /// <param name='nodeKey'> The key of the node that should be selected. </param>
    public virtual void SetSelectedNodeByKey( string nodeKey )
    {
        // This selects by key through a proxy name separate from SelectNodeByKey.
        InvokeProxyWithGuiDelay( "SetSelectedNodeByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Sets the specified node as selected.
    /// </summary>
    /// <param name='nodePath'> The path of the node that should be selected. </param>
    public virtual void SetSelectedNode( Subitem nodePath )
    {
        // The path form of SetSelectedNodeByKey.
        InvokeProxyWithGuiDelay( "SetSelectedNode", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Changes the check box state of a check box cell.
    /// </summary>
    /// <param name='nodeKey'> The key of the node containing the check box. </param>
    /// <param name='itemName'> ID of the item containing the check box. </param>
    /// <param name='state'> The new state 0 uncheck, 1 check, 2 grayed </param>
    public virtual void SetCheckBoxStateByKey( string nodeKey, string itemName, int state )
    {
        // The state values are 0 uncheck, 1 check, 2 grayed. The int is the third argument, marked
        // "I".
        InvokeProxyWithGuiDelay( "SetCheckBoxStateByKey", "(L.String;L.String;I)", new object[] { nodeKey, itemName, state } );
    }

    /// <summary>
    /// Changes the check box state of a check box cell.
    /// </summary>
    /// <param name='nodePath'> The path of the node containing the check box. </param>
    /// <param name='itemName'> ID of the item containing the check box. </param>
    /// <param name='state'> The new state 0 uncheck, 1 check, 2 grayed. </param>
    public virtual void SetCheckBoxState( Subitem nodePath, string itemName, int state )
    {
        // The path form. The state order and values are the same as in SetCheckBoxStateByKey.
        InvokeProxyWithGuiDelay( "SetCheckBoxState", "(L.script.Subitem;L.String;I)", new object[] { nodePath, itemName, state } );
    }
    
    /// <summary>
    /// Sets the width of the column.
    /// </summary>
    /// <param name='columnName'> Name of the column whose width will be adjusted. </param>
    /// <param name='width'> The new header width in pixel. </param>
    public virtual void SetColumnWidth( string columnName, int width )
    {
        // The column name comes first, then the width in pixels.
        InvokeProxyWithGuiDelay( "SetColumnWidth", "(L.String;I)", new object[] { columnName, width } );
    }
    
    /// <summary>
    /// Sets the specified node to be the top node.
    /// </summary>
    /// <param name='nodeKey'> The key of the node that should be the top node. </param>
    public virtual void SetTopNodeByKey( string nodeKey )
    {
        // The node is addressed by key.
        InvokeProxyWithGuiDelay( "SetTopNodeByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Sets the specified node to be the top node.
    /// </summary>
    /// <param name='nodePath'> The path of the node that should be the top node. </param>
    public virtual void SetTopNode( Subitem nodePath )
    {
        // The node is addressed by Subitem path.
        InvokeProxyWithGuiDelay( "SetTopNode", "(L.script.Subitem;)", new object[] { nodePath } );
    }
    
    /// <summary>
    /// Unselect all selected nodes.
    /// </summary>
    public virtual void UnselectAll()
    {
        // This takes no arguments. It clears every selected node.
        InvokeProxyWithGuiDelay( "UnselectAll" );
    }
    
    /// <summary>
    /// Canceles the column selection.
    /// </summary>
    /// <param name='columnName'> Name of the column to be unselected. </param>
    public virtual void UnselectColumn( string columnName )
    {
        // The column is addressed by name.
        InvokeProxyWithGuiDelay( "UnselectColumn", "(L.String;)", new object[] { columnName } );
    }
    
    /// <summary>
    /// Unselects the node.
    /// </summary>
    /// <param name='nodeKey'> The key of the node to be unselected. </param>
    public virtual void UnselectNodeByKey( string nodeKey )
    {
        // The node is addressed by key.
        InvokeProxyWithGuiDelay( "UnselectNodeByKey", "(L.String;)", new object[] { nodeKey } );
    }

    /// <summary>
    /// Unselects the node.
    /// </summary>
    /// <param name='nodePath'> The path of the node to be unselected. </param>
    public virtual void UnselectNode( Subitem nodePath )
    {
        // The node is addressed by Subitem path.
        InvokeProxyWithGuiDelay( "UnselectNode", "(L.script.Subitem;)", new object[] { nodePath } );
    }

        /// <summary> 
        /// Triggers the function code from a context menu entry of the control. If this
        /// function code is available in the context menu of the control is checked at
        /// first. If the control has no context menu, nothing happens.
        /// </summary>
        /// <param name='functionCode'> The function code which should be executed </param>
        public void SelectContextMenuItem( string functionCode )
        {
            // This method is not virtual here, unlike in the toolbar and text-edit classes, so a
            // derived class cannot override it.
            InvokeProxyWithGuiDelay( "SelectContextMenuItem", "(L.String;)", new object[] { functionCode } );
        }

        /// <summary>
        /// Triggers the function code from a context menu entry of the control by entry text.
        /// If this text is available in the context menu of the control is checked at
        /// first. If the control has no context menu, nothing happens.
        /// </summary>
        /// <param name='text'> The context menu entry text which should be triggered </param>
        public void SelectContextMenuItemByText( string text )
        {
            // Matching by text happens on the proxy side.
            InvokeProxyWithGuiDelay( "SelectContextMenuItemByText", "(L.String;)", new object[] { text } );
        }

        /// <summary>
        /// Triggers the context menu entry of the control by its position.
        /// The top entry has the position 0, the entry below the position 1, and so on.
        /// If the position is out of range or if control has no context menu, nothing happens.
        /// </summary>
        /// <param name='positionDesc'> The position of the menu item, as integer or string, from zero </param>
        public void SelectContextMenuByPosition( string positionDesc )
        {
        	// The proxy name includes "Item", while the C# name does not. The position is sent as
        	// a string, starting from zero.
        	InvokeProxyWithGuiDelay( "SelectContextMenuItemByPosition", "(L.String;)", new object[] { positionDesc } );
        }

        /// <summary>
        /// Selects the entry of the open context menu with the function code.
        /// </summary>
        /// <param name='id'> The function code of the entry </param>
        public virtual void SelectMenuItem( string id )
        {
            InvokeProxyWithGuiDelay( "SelectMenuItem", "(L.String;)", new object[] { id } );
        }

        /// <summary>
        /// Selects the entry of the open context menu with the text.
        /// </summary>
        /// <param name='text'> The text of the entry </param>
        public virtual void SelectMenuItemByText( string text )
        {
            InvokeProxyWithGuiDelay( "SelectMenuItemByText", "(L.String;)", new object[] { text } );
        }

        /// <summary> 
        /// Find a child element below the context element by its name and type. If the
        /// element cannot be found, null is returned. Note that by this function only
        /// the children data of the current element will be updated and no change in the
        /// position of another element due to a change of current element will be accounted.
        /// </summary>
        /// <param name='name'> The name of the wanted element. </param>
        /// <param name='type'> The type of the wanted element. </param>
        /// <returns> The wanted element is returned. </returns>
        public TestObject FindByName( string name, string type )
        {
            // "as" gives null for a missing element or a result of another type.
            return InvokeProxyWithGuiDelay( "FindByName", "(L.String;L.String;)", new object[] { name, type } ) as TestObject;
        }

        /// <summary>
        /// Find a child element below the context element by its ID. If the
        /// element cannot be found, null is returned. Note that by this function only
        /// the children data of the current element will be updated and no change in the
        /// position of another element due to a change of current element will be accounted.
        /// </summary>
        /// <param name='id'> The ID of the wanted element. </param>
        /// <param name='raiseEx'> TRUE: an exception will be raised on error case </param>
        /// <returns> The wanted element is returned. </returns>
        public TestObject FindById( string id, bool raiseEx )
        {
            // "Z" matches raiseEx. A null result still comes back as null.
            return InvokeProxyWithGuiDelay( "FindById", "(L.String;Z)", new object[] { id, raiseEx } ) as TestObject;
        }

        /// <summary>
        /// Find a child element below the context element by its name and type. If the
        /// element cannot be found, null is returned. Note that by this function only
        /// the children data of the current element will be updated and no change in the
        /// position of another element due to a change of current element will be accounted.
        /// </summary>
        /// <param name='name'> The name of the wanted element </param>
        /// <param name='type'> The type of the wanted element </param>
        /// <returns> The wanted element is returned </returns>
        public TestObject FindByNameEx( string name, long type )
        {
            // "J" matches the long type.
            return InvokeProxyWithGuiDelay( "FindByNameEx", "(L.String;J)", new object[] { name, type } ) as TestObject;
        }
    
        /// <summary>
        /// Find an array of child elements below the context element by their name and
        /// type. If no children has been found it returns an array with zero elements.
        /// Note that by this function only the children data of the current element will
        /// be updated and no change in the position of another element due to a change
        /// of current element will be accounted.
        /// </summary>
        /// <param name='name'> The name of the wanted element. </param>
        /// <param name='type'> The type of the wanted element. </param>
        /// <returns> An array of the wanted elements is returned. </returns>
        public TestObject[] FindAllByName( string name, string type )
        {
            // The empty default means the method never returns null.
            TestObject[] resultArray = new TestObject[0];
            // The result is held as object so that its type can be tested before the cast.
            object tmpresultArray = InvokeProxyWithGuiDelay( "FindAllByName", "(L.String;L.String;)", new object[] { name, type } );
            // Null or a result of another type leaves the empty array in place.
            if (tmpresultArray is TestObject[])
                resultArray = (TestObject[])tmpresultArray;
            // The caller always gets an array with Length 0 or more.
            return resultArray;
        }
    
        /// <summary>
        /// Find an array of child elements below the context element by their name and
        /// type. If no children has been found it returns an array with zero elements.
        /// Note that by this function only the children data of the current element will
        /// be updated and no change in the position of another element due to a change
        /// of current element will be accounted.
        /// </summary>
        /// <param name='name'> The name of the wanted element </param>
        /// <param name='type'> The type of the wanted element </param>
        /// <returns> An array of the wanted elements is returned </returns>
        public TestObject[] FindAllByNameEx( string name, long type )
        {
            // The same non-null rule applies as in FindAllByName.
            TestObject[] resultArray = new TestObject[0];
            // The signature "(L.String;J)" must match the boxed long.
            object tmpresultArray = InvokeProxyWithGuiDelay( "FindAllByNameEx", "(L.String;J)", new object[] { name, type } );
            // Null or a result of another type leaves the empty array in place.
            if (tmpresultArray is TestObject[])
                resultArray = (TestObject[])tmpresultArray;
            // The caller always gets an array with Length 0 or more.
            return resultArray;
        }
        
        /// <summary> 
        /// Set the focus on this control. Make this control the target of the basic commands.
        /// </summary>
        public virtual void SetFocus()
        {
            // This takes no arguments, so the short overload is used.
            InvokeProxyWithGuiDelay( "SetFocus" ); 
        }
    
        /// <summary> 
        /// This function dumps the state of the object to the output having the &lt;on/off
        /// state&gt; for each *compound object* on this level (i.e. explicit objects that
        /// _getObject / getCOu can deliver). The output always has the &lt;on/off state&gt; in
        /// each *compound object* of the element. Nevertheless the compound object can
        /// deliver only a part of its internal states (but always the main part).
        /// </summary>
        /// <param name='innerObject'> the path to the inner object whose sub-level will be dumped </param>
        /// <returns> an array of TestObject is returned </returns>
        public TestObject[] DumpState( string innerObject )
        {
            // The direct cast throws on a result of another type, and null passes through. There
            // is no empty fallback here.
            return (TestObject[])InvokeProxyWithGuiDelay( "DumpState", "(L.String;)", new object[] { innerObject } );
        }
    
        /// <summary> 
        /// This function highlights / unhighlights the defined GuiComponent(s). It will
        /// signal the user each time this GuiComponent now is encountered. The Visualize
        /// call will cause a switch in the information status.
        /// </summary>
        /// <param name='on'> TRUE or FALSE for switch visualization ON or OFF </param>
        /// <param name='innerObject'> the path to the inner object to visualize </param>
        /// <returns> TRUE is returned on success and FALSE on error </returns>
        public bool Visualize( bool on, string innerObject )
        {
            // The cast unboxes a bool, so null from the proxy throws.
            return (bool)InvokeProxyWithGuiDelay( "Visualize", "(ZL.String;)", new object[] { on, innerObject } );
        }
    
    #endregion
    }
}
