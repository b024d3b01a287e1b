/*
 * Declares the Windows Script Host shortcut interface for COM interop, so a shortcut object from
 * the shell can be used through typed properties. Callers set Arguments, Description,
 * IconLocation, TargetPath, WindowStyle and WorkingDirectory, then call Save; FullName can only be
 * read. Each member's DispId and its place in the declaration order must match the COM interface,
 * because calls are bound through the vtable. The _VtblGap methods hold skipped slots so that
 * later members stay aligned.
 */
namespace IWshRuntimeLibrary {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// TypeIdentifier with the GUID lets the runtime treat this interface as equivalent to any
    /// other declaration of the same COM interface; ComImport means that no managed code implements
    /// it.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [System.Reflection.DefaultMemberAttribute("FullName")]
    public interface IWshShortcut
    {
        /// <summary>
        /// FullName has only a getter, so the shortcut's file path cannot be changed through this
        /// interface; it is also the default member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string FullName { [System.Runtime.InteropServices.DispIdAttribute(0)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        /// <summary>
        /// Each accessor is marked InternalCall and has no body, so the runtime routes the call to
        /// the COM object; strings are passed as BSTR in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1000)]
        string Arguments { [System.Runtime.InteropServices.DispIdAttribute(1000)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(1000)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        [System.Runtime.InteropServices.DispIdAttribute(1001)]
        string Description { [System.Runtime.InteropServices.DispIdAttribute(1001)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(1001)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        /// <summary>
        /// The _VtblGap methods hold the slots of the members left out (Hotkey, RelativePath and
        /// Load), so the members after them keep their places.
        /// </summary>
        void _VtblGap1_2();
        /// <summary>
        /// IconLocation takes DispId 1003; the two-slot gap before it is why the DispIds jump from
        /// 1001 to 1003.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1003)]
        string IconLocation { [System.Runtime.InteropServices.DispIdAttribute(1003)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(1003)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        /// <summary>
        /// The number after the underscore is the slot count, so this gap reserves one vtable slot
        /// where DispId 1004 would sit, between IconLocation and TargetPath.
        /// </summary>
        void _VtblGap2_1();
        [System.Runtime.InteropServices.DispIdAttribute(1005)]
        string TargetPath { [System.Runtime.InteropServices.DispIdAttribute(1005)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(1005)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        /// <summary>
        /// WindowStyle is a plain int, so it needs no MarshalAs; both accessors still go through
        /// the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1006)]
        int WindowStyle { [System.Runtime.InteropServices.DispIdAttribute(1006)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get; [System.Runtime.InteropServices.DispIdAttribute(1006)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        set; }
        [System.Runtime.InteropServices.DispIdAttribute(1007)]
        string WorkingDirectory { [System.Runtime.InteropServices.DispIdAttribute(1007)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(1007)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        /// <summary>
        /// Reserves one more slot after WorkingDirectory so that Save lands at the right vtable
        /// position; removing or reordering any gap would make later calls reach the wrong COM
        /// method.
        /// </summary>
        void _VtblGap3_1();
        /// <summary>
        /// Save writes the shortcut to disk with the values set so far; properties changed after
        /// the last Save are not kept unless Save is called again.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2001)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save();
    }
}
