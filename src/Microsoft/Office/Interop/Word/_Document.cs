/*
 * Embedded IDispatch interface for one Word document, exposing Name as the default member, Close
 * and SaveAs. Every method argument is an optional VARIANT passed by reference, so callers pass
 * ref object values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport, DefaultMember("Name"), Guid("0002096B-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Document
    {
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Close shares DispId 0x451 with _Application.Quit. Dispatch ids are looked up per
        /// interface, so the two do not clash.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x451)]
        void Close([Optional, In, MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);
        /// <summary>
        /// SaveAs takes 16 optional arguments in a fixed positional order, from FileName through
        /// AddBiDiMarks. Reordering them here would change which value reaches each slot of the COM
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x178)]
        void SaveAs([Optional, In, MarshalAs(UnmanagedType.Struct)] ref object FileName, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object FileFormat, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object LockComments, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object Password, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object AddToRecentFiles, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object WritePassword, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object ReadOnlyRecommended, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object EmbedTrueTypeFonts, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object SaveNativePictureFormat, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object SaveFormsData, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object SaveAsAOCELetter, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object Encoding, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object InsertLineBreaks, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object AllowSubstitutions, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object LineEnding, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object AddBiDiMarks);
    }
}
