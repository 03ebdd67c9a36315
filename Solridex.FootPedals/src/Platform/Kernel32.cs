using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Solridex.FootPedals.Platform
{
    /// <summary>
    /// P/Invoke declarations and flag values used to open HID device paths as files.
    /// </summary>
    public static class Kernel32
    {
        /// <summary>
        /// SetLastError lets the caller read the Win32 error through Marshal.GetLastWin32Error when
        /// the returned handle is invalid.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(string lpFileName, GenericAccessRights dwDesiredAccess, ShareMode dwShareMode, IntPtr lpSecurityAttributes, CreateDisposition dwCreationDisposition, FileFlags dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// Values match the Win32 creation disposition constants; device paths are opened, not
        /// created.
        /// </summary>
        internal enum CreateDisposition : uint
        {
            /// <summary>
            /// Creates a new file if the file does not exist.
            /// </summary>
            CreateNew = 0x01,
            /// <summary>
            /// Creates a new file, always.
            /// </summary>
            CreateAlways = 0x02,
            /// <summary>
            /// Opens the file, if it exists.
            /// If the file does not exist and the calling application is running under LocalSystem account, the function creates the named file in the server's Global or Session namespace.
            /// </summary>
            OpenExisting = 0x03,
            /// <summary>
            /// Opens the file, always.
            /// If the file does not exist and the calling application is running under LocalSystem account, the function creates the named file in the server's Global or Session namespace.
            /// </summary>
            OpenAlways = 0x04,
            /// <summary>
            /// Opens the file and truncates it so that its size is zero bytes.
            /// </summary>
            TruncateExisting = 0x05,
        }

        /// <summary>
        /// Overlapped makes reads on the handle asynchronous, so they need an OVERLAPPED structure
        /// or a FileStream opened with async enabled.
        /// </summary>
        [Flags]
        internal enum FileFlags : uint
        {
            None = 0x00000000,
            Overlapped = 0x40000000,
        }

        /// <summary>
        /// The values sit in the high bits of an access mask and can be combined, for example Read
        /// | Write gives 0xC0000000.
        /// </summary>
        [Flags]
        internal enum GenericAccessRights : uint
        {
            /// <summary>
            /// All possible access rights.
            /// </summary>
            All = 0x10000000,
            /// <summary>
            /// Read access.
            /// </summary>
            Read = 0x80000000,
            /// <summary>
            /// Write access.
            /// </summary>
            Write = 0x40000000,
            /// <summary>
            /// Execute access.
            /// </summary>
            Execute = 0x20000000,
        }

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms684123(v=vs.85).aspx
        /// </summary>
        [Flags]
        internal enum ShareMode : uint
        {
            /// <summary>
            /// Prevents the file from being shared.
            /// </summary>
            Exclusive = 0x00000000,
            /// <summary>
            /// Enables subsequent open operations on the file to request delete access.
            /// </summary>
            Delete = 0x00000004,
            /// <summary>
            /// Enables subsequent open operations on the file to request read access.
            /// </summary>
            Read = 0x00000001,
            /// <summary>
            /// Enables subsequent open operations on the file to request write access.
            /// </summary>
            Write = 0x00000002,
            /// <summary>
            /// Enables subsequent open operations on the file to request read and write access.
            /// </summary>
            ReadWrite = 0x00000003,
        }
    }
}
