/*
 * COM interop declarations embedded by type identity: two enums for HMI access mode and window
 * show state, and interfaces for a configuration tree. The interfaces chain from bus to drops,
 * from drop to racks and from rack to modules, each step a getter marshalled as a COM interface.
 * The drops collection can also be indexed, enumerated or given a new child. A configuration node
 * lists its children, and an output window returns the contents of a tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UnityProServer
{
    [CompilerGenerated]
    [TypeIdentifier("c23c04ed-438c-11d4-a1e9-000629a2f326", "UnityProServer.epsrHmiOptions")]
    [Guid("C68B89B0-C156-11D4-B229-0002553484A6")]
    public enum epsrHmiOptions
    {
        /// <summary>
        /// Values are implicit and start at zero, so this order fixes the numbers passed across
        /// COM.
        /// </summary>
        psrHmiReadOnly,
        psrHmiReadWrite
    }

    [CompilerGenerated]
    [TypeIdentifier("c23c04ed-438c-11d4-a1e9-000629a2f326", "UnityProServer.epsrShowState")]
    [Guid("A4E611D0-7ABF-11D5-A2C1-0006290515BB")]
    public enum epsrShowState
    {
        /// <summary>
        /// Unknown is 0, and every later member counts up by one in declaration order; reordering
        /// them changes what the server receives.
        /// </summary>
        psrShowStateUnknown,
        psrMaximize,
        psrMinimize,
        psrRestore,
        psrShow,
        psrShowMaximized,
        psrShowMinimized,
        psrShowNormal
    }

    [CompilerGenerated]
    [DefaultMember("Name")]
    [Guid("07BC0875-8488-4FA4-9502-C19E0D9A1443")]
    [TypeIdentifier]
    [ComImport]
    public interface IBus
    {
        [DispId(9)]
        void DisplayEditor();

        /// <summary>
        /// Entry from a bus down to its drops.
        /// </summary>
        Drops Drops
        {
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Declared IUnknown-based, so calls bind by vtable position rather than through IDispatch.
    /// </summary>
    [CompilerGenerated]
    [DefaultMember("Name")]
    [Guid("1ED6B57B-0B67-4148-BE59-0642CCDD535F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    [ComImport]
    public interface IConfNode
    {
        /// <summary>
        /// Returns the node's children as a collection interface.
        /// </summary>
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConfNodes ChildrenList();
    }

    [CompilerGenerated]
    [TypeIdentifier]
    [Guid("06F5F958-C8DC-4278-9BDD-FA96A874BE11")]
    [DefaultMember("Name")]
    [ComImport]
    public interface IDrop
    {
        Racks Racks
        {
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Deriving from IEnumerable lets foreach walk the drops through the COM enumerator.
    /// </summary>
    [CompilerGenerated]
    [TypeIdentifier]
    [Guid("43390B2E-629C-44A0-8267-ECC4AE65E626")]
    [ComImport]
    public interface IDrops : IEnumerable
    {
        /// <summary>
        /// The last argument is marshalled as a VARIANT, so any boxed value can be passed as the
        /// key.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Drop Item([In] int lTopoNumber, [In] int lExtendedNumber, [In] int Id, [In][MarshalAs(UnmanagedType.Struct)] object IndexNameKey);
        /// <summary>
        /// Adds a child drop at the given topology numbers, passing the part number and version as
        /// BSTRs.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Drop AddChild([In] int lTopoNumber, [In] int lExtendedNumber, [In][MarshalAs(UnmanagedType.BStr)] string bsPartNumber, [In][MarshalAs(UnmanagedType.BStr)] string bsVersion);
    }

    [CompilerGenerated]
    [DefaultMember("DisplayEditor")]
    [Guid("5FBA2353-37FE-11D5-88E8-00062926BB4F")]
    [TypeIdentifier]
    [ComImport]
    public interface IOutputWindow
    {
        /// <summary>
        /// The tab name goes out as a BSTR and the result returns as a VARIANT boxed in object, so
        /// the caller must cast it.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetContentsAsString([In][MarshalAs(UnmanagedType.BStr)] string Tab);
    }

    [CompilerGenerated]
    [Guid("952F5893-8F98-49E2-BFBD-A5F787D2BF7D")]
    [DefaultMember("Name")]
    [TypeIdentifier]
    [ComImport]
    public interface IRack
    {
        /// <summary>
        /// Rack to modules, the last level of the bus, drop and rack chain.
        /// </summary>
        Modules Modules
        {
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
