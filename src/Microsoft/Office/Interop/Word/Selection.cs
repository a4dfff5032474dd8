/*
 * Embedded IDispatch interface for the current selection: Text is read and written as a BSTR, and
 * Find returns the Find interface used for searching.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport, Guid("00020975-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("Text"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Selection
    {
        /// <summary>
        /// DispId 0 makes Text the default member, matching DefaultMember on the interface.
        /// </summary>
        [DispId(0)]
        string Text
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x106)]
        Find Find { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x106)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
