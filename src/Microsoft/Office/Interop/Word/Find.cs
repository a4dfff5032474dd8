/*
 * Embedded IDispatch interface for Word's find object, reached through Selection.Find, exposing
 * only Execute.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport, Guid("000209B0-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Find
    {
        /// <summary>
        /// DispId 0x1bc selects the member in the late-bound call. All 15 arguments are optional
        /// VARIANTs passed by reference, so callers pass ref object values in this fixed positional
        /// order. The call returns a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1bc)]
        bool Execute([In, Optional, MarshalAs(UnmanagedType.Struct)] ref object FindText, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchCase, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchWholeWord, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchWildcards, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchSoundsLike, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchAllWordForms, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Forward, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Wrap, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Format, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object ReplaceWith, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Replace, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchKashida, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchDiacritics, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchAlefHamza, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object MatchControl);
    }
}
