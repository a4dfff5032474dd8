using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Word's application class. new Application() starts Word through its CoClass.
    /// </summary>
    [ComImport, Guid("00020970-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass)), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application : _Application
    {
    }

    /// <summary>
    /// Word's registered application class, 000209FF-0000-0000-C000-000000000046.
    /// </summary>
    [ComImport, Guid("000209FF-0000-0000-C000-000000000046")]
    public class ApplicationClass
    {
    }
}
