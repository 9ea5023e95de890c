/*
 * Managed copies of Win32 constants and structures for opening files and named pipes: access
 * rights, share modes, creation dispositions, pipe open and mode values, and the security
 * attribute and descriptor layouts.
 */
using System;
using System.Security;
using Microsoft.Win32.SafeHandles;
using NLog;

[Flags()]
public enum FileDesiredAccess : uint
{
    GENERIC_READ = 0x80000000,
    GENERIC_WRITE = 0x40000000,
    GENERIC_EXECUTE = 0x20000000,
    GENERIC_ALL = 0x10000000
}

[Flags()]
public enum FileShareMode : uint
{
    Zero = 0x00000000,
    FILE_SHARE_DELETE = 0x00000004,
    FILE_SHARE_READ = 0x00000001,
    FILE_SHARE_WRITE = 0x00000002,
}

/// <summary>
/// These are exclusive choices, not bits: OR-ing CREATE_NEW (1) with CREATE_ALWAYS (2) gives
/// OPEN_EXISTING (3).
/// </summary>
[Flags()]
public enum FileCreationDisposition : uint
{
    CREATE_NEW = 1,
    CREATE_ALWAYS = 2,
    OPEN_EXISTING = 3,
    OPEN_ALWAYS = 4,
    TRUNCATE_EXISTING = 5
}

[Flags()]
public enum PipeOpenMode : uint
{
    PIPE_ACCESS_INBOUND = 0x00000001,
    PIPE_ACCESS_OUTBOUND = 0x00000002,
    PIPE_ACCESS_DUPLEX = 0x00000003,
}

/// <summary>
/// Several names share 0, so byte, wait mode is the default, and MESSAGE type with MESSAGE read
/// mode combines to 6.
/// </summary>
public enum PipeMode : uint
{
    PIPE_TYPE_BYTE = 0x00000000,
    PIPE_TYPE_MESSAGE = 0x00000004,
    PIPE_READMODE_BYTE = 0x00000000,
    PIPE_READMODE_MESSAGE = 0x00000002,
    PIPE_WAIT = 0x00000000,
    PIPE_NOWAIT = 0x00000001
}


/// <summary>
/// nLength must hold the structure's size before use.
/// </summary>
public struct SECURITY_ATTRIBUTES_1
{
    public Int32 nLength;
    public IntPtr lpSecurityDescriptor;
    public Boolean bInheritHandle;
}
public struct SECURITY_DESCRIPTOR_1
{
    public Byte revision;
    public Byte size;
    public Int16 control;
    public IntPtr owner;
    public IntPtr group;
    public IntPtr sacl;
    public IntPtr dacl;
}
