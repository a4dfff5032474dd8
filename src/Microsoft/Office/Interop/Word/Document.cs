using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// A Word document, as Documents.Add returns it.
    /// </summary>
    [ComImport, Guid("0002096B-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Document : _Document
    {
    }
}
