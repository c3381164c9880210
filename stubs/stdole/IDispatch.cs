// Stands in for stdole.IDispatch (the OLE automation IDispatch interface), which the stdole
// package here does not carry. The find results window declares it so the shell can reach the
// window through automation.
using System.Runtime.InteropServices;

namespace stdole
{
    [ComImport]
    [Guid("00020400-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDispatch
    {
    }
}
