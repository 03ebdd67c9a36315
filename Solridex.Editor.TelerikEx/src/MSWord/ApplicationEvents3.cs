/*
 * Declares a COM dispatch event interface, identified by its Guid, whose handlers report
 * application startup, quit, and document open, change, close and save.
 */
using System.Runtime.InteropServices;

namespace Solridex.Editor.TelerikEx.MSWord;

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[Guid("00020A00-0000-0000-C000-000000000046")]
interface ApplicationEvents3
{
    [DispId(1)] void Startup();
    [DispId(2)] void Quit();
    [DispId(3)] void DocumentChange();
    [DispId(4)] void DocumentOpen([In][MarshalAs(UnmanagedType.IDispatch)] object Doc);
    /// <summary>
    /// By-ref VARIANT_BOOL parameters here and below let a handler write back values such as Cancel
    /// for the event source to read.
    /// </summary>
    [DispId(6)] void DocumentBeforeClose([In][MarshalAs(UnmanagedType.IDispatch)] object Doc, [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);
    [DispId(8)] void DocumentBeforeSave([In][MarshalAs(UnmanagedType.IDispatch)] object Doc, [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool SaveAsUI, [In][Out][MarshalAs(UnmanagedType.VariantBool)] ref bool Cancel);
}
