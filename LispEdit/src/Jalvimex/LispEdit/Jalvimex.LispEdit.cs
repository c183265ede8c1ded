using System;

using FastColoredTextBoxNS;


namespace Jalvimex.LispEdit
{
    /// <summary>
    /// Nexted Element type
    /// </summary>
    public enum ElementType : byte
    {
        /// <summary>Other type</summary>
        Other,

        /// <summary>char elements</summary>
        Elements,

        /// <summary>String</summary>
        String,

        /// <summary>Comment char</summary>
        Comment,

        /// <summary>Space char</summary>
        Space,

        /// <summary>Left brackets</summary>
        Brackets,

        /// <summary>Right brackets</summary>
        RightBrackets,

        /// <summary>Number char</summary>
        Number
    }
}

namespace Jalvimex.Net
{
    /// <summary>
    /// Section protection types.
    /// </summary>
    /// <remarks>
    /// The <code>MapViewOfFile()</code> and
    /// <code>MapViewOfFileEx()</code> functions
    /// use these values to specify access to files.
    /// </remarks>
    public enum ProtectionTypes : int
    {
        /// <summary>
        /// Allows views to be mapped for read-only access.
        /// </summary>
        PageReadOnly         = 0x0002, // page Read-only

        /// <summary>
        /// Allows views to be mapped for read-only or copy-on-write access.
        /// </summary>
        PageReadWrite        = 0x0004,

        /// <summary>
        /// Starts private copy of storage block.
        /// </summary>
        PageWriteCopy        = 0x0008
    };

    /// <summary>
    /// File map types.
    /// </summary>
    public enum SectionTypes : int
    {
        /// <summary>
        /// Committed.
        /// </summary>
        SecCommit                   = 0x8000000,

        /// <summary>
        /// Win32 SEC_IMAGE: the mapped file is treated as an executable image. Section flags share
        /// the flProtect word with a ProtectionTypes value, so PageReadOnly | SecImage is
        /// 0x1000002.
        /// </summary>
        SecImage                    = 0x1000000,

        /// <summary>
        /// Specifies that all pages of the section are to be write-through
        /// (disable caching for the section). Valid only with <code>SEC_COMMIT</code>.
        /// </summary>
        SecNoCache                  = 0x10000000,
        /// <summary>
        /// Win32 SEC_RESERVE: pages are reserved but not committed, and must be committed before
        /// they are touched. It applies to mappings backed by the paging file. PageReadWrite |
        /// SecReserve is 0x4000004.
        /// </summary>
        SecReserve                  = 0x4000000
    };

    /// <summary>
    /// Generic access rights.
    /// </summary>
    public enum AccessTypes : int
    {
        /// <summary>Copy-on-write access to the object is requested.</summary>
        Copy                        = 0x0001,

        /// <summary>Read access to the object is requested.</summary>
        Read                        = 0x0004,
        
        /// <summary>Write access to the object is requested.</summary>
        Write                       = 0x0002,
        
        /// <summary>All possible access rights for the object.</summary>
        Full                        = 0x000F001F
    };

    /// <summary>
    /// License file type
    /// </summary>
    public enum LicenseType
    {
        /// <summary>No license file</summary>
        None = 0,

        /// <summary>License file type is OK</summary>
        OK = 1,

        /// <summary>License file type is Disk</summary>
        Disk = 2,

        /// <summary>License file type is USB</summary>
        USB = 3,

        /// <summary>License file type is QQ</summary>
        QQ = 4
    }
}
