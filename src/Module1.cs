/*
 * Declares native entry points for the C runtime, the C++ standard library, a widget toolkit glue
 * library and OpenGL/GLU, and builds an octree of cell, face, edge and point elements on them that
 * is loaded, processed, drawn and saved from a GL window. Native objects are raw pointers whose
 * fields are read and written at fixed byte offsets, and pointers are stored as 32-bit uints, so
 * the code depends on that layout and a 32-bit address space. Button handlers take the GL window
 * from the main frame at offset 48. The window holds the current tree at offset 152, and most
 * ApplyTree methods run one tree operation and then request a redraw. A tree keeps its
 * MemoryManager at offset 0 and its root node at offset 4; nodes are bump-allocated from the
 * manager's blocks, and each node's header bits say whether it is a leaf and which elements follow
 * it. The rest tracks module load and unload through fixed-address static counters, a lazily
 * created lock object and encoded exit-callback tables.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1 {
	/// <summary>
	/// Set to 1 through Interlocked.Exchange in OnAppDomainUnload, so that of several unload events
	/// only the first runs the exit callback. ResetExitCallbackTaken puts it back to 0.
	/// FixedAddressValueType keeps each of these statics at one address for the process, so native
	/// code can hold pointers to them.
	/// </summary>
	[FixedAddressValueType]
	internal static int ExitCallbackTaken;
	/// <summary>
	/// ResetWorkerProgress returns this to Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State WorkerProgress;
	/// <summary>
	/// ResetLoadPending sets this back to false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool LoadPending;
	/// <summary>
	/// ResetLoaderProgress returns this to Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State LoaderProgress;
	/// <summary>
	/// While this is 0, OnAppDomainUnload does nothing at all, not even the decrement of
	/// DomainCount. ResetUnloadRegistrations zeroes it.
	/// </summary>
	[FixedAddressValueType]
	internal static int UnloadRegistrations;
	/// <summary>
	/// ResetExitProgress returns this to Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State ExitProgress;
	/// <summary>
	/// ResetUnloadProgress returns this to Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State UnloadProgress;
	/// <summary>
	/// Capacity, in entries, of the per-domain exit table; _initatexit_app_domain sets it to 32
	/// when it allocates the table.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// Start of the per-domain exit table, held in encoded form as returned by _encode_pointer; it
	/// must go through _decode_pointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	unsafe internal static delegate*<void>* __onexitbegin_app_domain;
	/// <summary>
	/// End of the used part of the per-domain table, also encoded. Right after initialization it
	/// equals the start, which means the table is empty.
	/// </summary>
	[FixedAddressValueType]
	unsafe internal static delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// Raw GCHandle value for the lock object, or null when there is none. GetLockHandle turns it
	/// back into a GCHandle, and SetLockObject and EnsureLockObject clear it before storing a new
	/// object.
	/// </summary>
	[FixedAddressValueType]
	unsafe internal static void* LockHandle;
	/// <summary>
	/// Nesting depth of lock users. EnsureLockObject raises it, and ReleaseLockDepth and
	/// ReleaseLockDepthAlt lower it and free the lock object when it reaches 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int LockDepth;

	/// <summary>
	/// These three forward to Crt. The exit tables built by _initatexit_m and
	/// _initatexit_app_domain are stored through _encode_pointer, so any reader must undo that with
	/// _decode_pointer first.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe void* _encode_pointer(void* p0) { return Crt._encode_pointer(p0); }
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe void* _decode_pointer(void* p0) { return Crt._decode_pointer(p0); }
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe void* _encoded_null() { return Crt._encoded_null(); }
	[DllImport("MSVCR80.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint _mainCRTStartup();
	/// <summary>
	/// The MSVCP80 imports use ThisCall, so their first pointer argument is the native object the
	/// member function runs on, and it must point at a live, constructed object of that type.
	/// </summary>
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* StringAssignCString(std.basic_string* p0, sbyte* p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* StringAssignString(std.basic_string* p0, std.basic_string* p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void StringRelease(std.basic_string* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.basic_string* StringConcat(std.basic_string* p0, std.basic_string* p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* StringResize(std.basic_string* p0, uint p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* StringCStr(std.basic_string* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint StringLength(std.basic_string* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe AssignableRef* WideStringAssign(AssignableRef* p0, AssignableRef* p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ReferenceSlot* RangeAssign(ReferenceSlot* p0, ReferenceSlot* p1);
	/// <summary>
	/// C toupper and tolower take and return an int character code; a value with no case mapping
	/// comes back unchanged.
	/// </summary>
	[DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int toupper(int p0);
	[SuppressUnmanagedCodeSecurity]
	public static unsafe void delete(void* p0) { Crt.free(p0); }
	[SuppressUnmanagedCodeSecurity]
	public static unsafe void ReleaseBlock(void* p0) { Crt.free(p0); }
	[DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int tolower(int p0);
	[DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strstr(sbyte* p0, sbyte* p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.exception* ExceptionAssign(std.exception* p0, std.exception* p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ExceptionDestroy(std.exception* p0);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void WidgetInvalidate(Fl_Widget* p0);
	/// <summary>
	/// The GL and GLU calls act on the OpenGL context current on the calling thread, so they belong
	/// inside drawing or resize code that runs with the GL window's context current.
	/// </summary>
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glLoadIdentity();
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glColor3f(float p0, float p1, float p2);
	[SuppressUnmanagedCodeSecurity]
	public static unsafe int fclose(_iobuf* p0) { return Crt.fclose(p0); }
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glFrontFace(uint p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glEnable(uint p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glLightfv(uint p0, uint p1, float* p2);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glTranslatef(float p0, float p1, float p2);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyGlWindow(Fl_Gl_Window* p0);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitGlWindow(Fl_Gl_Window* p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glLineWidth(float p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glViewport(int p0, int p1, int p2, int p3);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glMatrixMode(uint p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glLightModeli(uint p0, int p1);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern int SelectGlVisual(int p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glColorMaterial(uint p0, uint p1);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glCullFace(uint p0);
	/// <summary>
	/// Both ConstructWindow overloads construct a window in place in memory the caller supplies.
	/// This one binds to the ConstructWindowAt entry point and takes x, y, width and height plus a
	/// label; the overload further down takes only width, height and label.
	/// </summary>
	[DllImport("fltkglue", EntryPoint = "ConstructWindowAt")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Fl_Window* ConstructWindow(Fl_Window* p0, int p1, int p2, int p3, int p4, sbyte* p5);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void WindowShow(Fl_Window* p0);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int HandleWindowEvent(Fl_Window* p0, int p1);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPolygonMode(uint p0, uint p1);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glRotatef(float p0, float p1, float p2, float p3);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glMultMatrixf(float* p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPushMatrix();
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glGetFloatv(uint p0, float* p1);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPopMatrix();
	[SuppressUnmanagedCodeSecurity]
	public static unsafe _iobuf* fopen(sbyte* p0, sbyte* p1) { return Crt.fopen(p0, p1); }
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glShadeModel(uint p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glDisable(uint p0);
	[DllImport("libGLU.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void gluLookAt(double p0, double p1, double p2, double p3, double p4, double p5, double p6, double p7, double p8);
	[DllImport("libGLU.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void gluPerspective(double p0, double p1, double p2, double p3);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glPointSize(float p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glMaterialf(uint p0, uint p1, float p2);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glClearColor(float p0, float p1, float p2, float p3);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glClear(uint p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glDepthFunc(uint p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glMaterialfv(uint p0, uint p1, float* p2);
	/// <summary>
	/// A malloc wrapper that can return null; OpenOcTreeFile, InitOcTree and RebuildOcTree test the
	/// result before constructing an object in it.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static unsafe void* @new(uint p0) { return Crt.malloc(p0); }
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Fl_Check_Button* ConstructCheckButton(Fl_Check_Button* p0, int p1, int p2, int p3, int p4, sbyte* p5);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Fl_Menu_* ConstructMenu(Fl_Menu_* p0, int p1, int p2, int p3, int p4, sbyte* p5);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyMenu(Fl_Menu_* p0);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SetMenuItems(Fl_Menu_* p0, Fl_Menu_Item* p1);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern int RunEventLoop();
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Fl_Window* ConstructWindow(Fl_Window* p0, int p1, int p2, sbyte* p3);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DoubleWindowShow(Fl_Double_Window* p0);
	[SuppressUnmanagedCodeSecurity]
	public static unsafe sbyte* fgets(sbyte* p0, int p1, _iobuf* p2) { return Crt.fgets(p0, p1, p2); }
	/// <summary>
	/// Bound to the FileChooser entry point of the glue library; the returned char pointer belongs
	/// to the native side.
	/// </summary>
	[DllImport("fltkglue", EntryPoint = "FileChooser")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* fl_file_chooser(sbyte* p0, sbyte* p1, sbyte* p2, int p3);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Fl_Group* ConstructGroup(Fl_Group* p0, int p1, int p2, int p3, int p4, sbyte* p5);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void EndGroup(Fl_Group* p0);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Fl_Group* CurrentGroup();
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe Fl_Button* ConstructButton(Fl_Button* p0, int p1, int p2, int p3, int p4, sbyte* p5);
	[DllImport("fltkglue")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetButtonValue(Fl_Button* p0, int p1);
	[SuppressUnmanagedCodeSecurity]
	public static unsafe void* AllocateBlock(uint p0) { return Crt.malloc(p0); }
	/// <summary>
	/// Bound to C strlen: it counts bytes up to the terminating zero, which must be present.
	/// </summary>
	[DllImport("libc", EntryPoint = "strlen", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint CStringLength(sbyte* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool CompareIntPointers(int* p0, int* p1);
	/// <summary>
	/// The stream and locale imports take ios_base, stream buffer, locale and output stream
	/// objects, each passed as ThisCall's object pointer.
	/// </summary>
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StreamIsGood(std.ios_base* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int StreamGetFlags(std.ios_base* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int StreamGetWidth(std.ios_base* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int StreamSetWidth(std.ios_base* p0, int p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void StreamSetFlag(StreamBuffer* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.locale* StreamBufferGetLocale(StreamBuffer* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe OutputStream* StreamWriteInt(OutputStream* p0, int p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe OutputStream* StreamFlush(OutputStream* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int LocaleNarrow(std.locale* p0, sbyte p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void LocaleDestroy(std.locale* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte StreamBufferPeek(StreamBuffer* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void LocaleInit(std.locale* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe OutputStream* StreamBufferOutput(StreamBuffer* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void StreamEnd(OutputStream* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int LocaleWriteChars(std.locale* p0, sbyte* p1, int p2);
	/// <summary>
	/// The __Cxx imports are the runtime's C++ exception helpers used for native exception objects
	/// crossing managed frames.
	/// </summary>
	[DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();
	[DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* p0);
	[DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
	[DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
	[DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool UnwindIsActive();
	[SuppressUnmanagedCodeSecurity]
	public static unsafe uint fread(void* p0, uint p1, uint p2, _iobuf* p3) { return Crt.fread(p0, p1, p2, p3); }
	[DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int strncmp(sbyte* p0, sbyte* p1, uint p2);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glBegin(uint p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void glEnd();
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glNormal3fv(float* p0);
	[DllImport("libGL.so.1", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void glVertex3fv(float* p0);
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe OutputStream* StreamWriteFloat(OutputStream* p0, float p1);
	[DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int clock();
	[SuppressUnmanagedCodeSecurity]
	public static unsafe int fseek(_iobuf* p0, int p1, int p2) { return Crt.fseek(p0, p1, p2); }
	[SuppressUnmanagedCodeSecurity]
	public static unsafe int ftell(_iobuf* p0) { return Crt.ftell(p0); }
	[SuppressUnmanagedCodeSecurity]
	public static unsafe uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3) { return Crt.fwrite(p0, p1, p2, p3); }
	[DllImport("MSVCP80.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe OutputStream* StreamWriteDouble(OutputStream* p0, double p1);
	/// <summary>
	/// _time64 and _difftime64 bind to C time and difftime; difftime returns its first argument
	/// minus its second, in seconds, as a double.
	/// </summary>
	[DllImport("libc", EntryPoint = "time", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe long _time64(long* p0);
	[DllImport("libc", EntryPoint = "difftime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern double _difftime64(long p0, long p1);
	[DllImport("MSVCR80.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _getFiberPtrId();
	[DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);
	[DllImport("MSVCR80.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();
	/// <summary>
	/// Sleep takes its delay in milliseconds.
	/// </summary>
	[DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);
	/// <summary>
	/// These forward to Crt for fatal error reporting, messages, aborting, exception chaining,
	/// unload registration and runtime exit.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static void ReportFatalError(string p0, Exception p1) { Crt.ReportFatalError(p0, p1); }
	[SuppressUnmanagedCodeSecurity]
	public static void ReportMessage(string p0) { Crt.ReportMessage(p0); }
	[SuppressUnmanagedCodeSecurity]
	public static void AbortProcess() { Crt.AbortProcess(); }
	[SuppressUnmanagedCodeSecurity]
	public static void ChainException(Exception p0, Exception p1) { Crt.ChainException(p0, p1); }
	[SuppressUnmanagedCodeSecurity]
	public static void RegisterUnloadHandler(EventHandler p0) { Crt.RegisterUnloadHandler(p0); }
	[SuppressUnmanagedCodeSecurity]
	public static void _cexit() { Crt._cexit(); }
	[DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
	[DllImport("MSVCR80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// The message string sits 12 bytes into the exception object, and StringCStr returns that
	/// string's character buffer, which belongs to the exception and is valid only while it lives.
	/// RuntimeErrorMessage uses the same offset.
	/// </summary>
	unsafe internal static sbyte* LogicErrorMessage(std.logic_error* a)
	{
		return StringCStr((std.basic_string*)((byte*)a + 12));
	}
	unsafe internal static sbyte* RuntimeErrorMessage(std.runtime_error* a)
	{
		return StringCStr((std.basic_string*)((byte*)a + 12));
	}
	/// <summary>
	/// Both compute in double and round the result to float; a negative argument gives NaN, as
	/// Math.Sqrt does.
	/// </summary>
	internal static float sqrtf(float _X)
	{
		return ((float)Math.Sqrt(_X));
	}
	internal static float sqrt(float _X)
	{
		return ((float)Math.Sqrt(_X));
	}
	/// <summary>
	/// Width and height are 16-bit fields at offsets 20 and 22, sign-extended to int.
	/// </summary>
	unsafe internal static int WidgetWidth(Fl_Widget* a)
	{
		return (*(((short*) ((byte*)a+ 20))));
	}
	unsafe internal static int WidgetHeight(Fl_Widget* a)
	{
		return (*(((short*) ((byte*)a+ 22))));
	}
	/// <summary>
	/// Returns only the low bit of the byte at 144, so the result is always 0 or 1.
	/// </summary>
	unsafe internal static sbyte GlWindowIsValid(Fl_Gl_Window* a)
	{
		return (sbyte)(*(((sbyte*) ((byte*)a+ 144))) & 1);
	}
	/// <summary>
	/// EventX, EventY and EventState read the toolkit's current event statics and mean anything
	/// only while an event is being handled.
	/// </summary>
	internal static int EventX()
	{
		return e_x;
	}
	internal static int EventY()
	{
		return e_y;
	}
	/// <summary>
	/// Returns the masked bits, not a bool: EventState(16777216) gives 16777216 when that bit is
	/// set and 0 otherwise, the same value EventButton1 returns.
	/// </summary>
	internal static int EventState(int i)
	{
		return e_state & i;
	}
	/// <summary>
	/// Bits 24, 25 and 26 of e_state are tested below (16777216 = 1&lt;&lt;24).
	/// </summary>
	internal static int EventButton1()
	{
		return e_state & 16777216;
	}
	internal static int EventButton2()
	{
		return e_state & 33554432;
	}
	internal static int EventButton3()
	{
		return e_state & 67108864;
	}
	/// <summary>
	/// ClearOcTree always runs first; bit 0 of b decides whether the tree's own storage is freed as
	/// well. The pointer is returned either way, so after a call with bit 0 set it must not be
	/// dereferenced.
	/// </summary>
	unsafe internal static void* DisposeOcTree(OcTree* a, uint b)
	{
		ClearOcTree(a);
		if ((b & 1) != 0) {
			delete((void*)a);
		}
		return (void*)a;
	}
	/// <summary>
	/// SetUpGlState runs first, then the viewport and a 20-degree vertical field of view. Near and
	/// far come from the ints at 156 and 160. A height of 0 makes the aspect ratio infinite or NaN.
	/// </summary>
	unsafe internal static void ResizeGlView(GLWindow* a, int width, int height)
	{
		SetUpGlState(a);
		glViewport(0, 0, width, height);
		// 5889 is GL_PROJECTION, so the perspective replaces the projection matrix; switching to
		// 5888, GL_MODELVIEW, afterwards sends later transforms to the model-view matrix.
		glMatrixMode(5889);
		glLoadIdentity();
		// A width of 800 and a height of 600 give an aspect of 1.333; the near and far ints are
		// widened to double.
		gluPerspective(20, (double)(float)width / (double)(float)height, *(((int*) ((byte*)a+ 156))), *(((int*) ((byte*)a+ 160))));
		glMatrixMode(5888);
	}
	/// <summary>
	/// Fills nx and ny from three rows of the window's float data and scales each to unit length.
	/// The first vector takes the floats at offsets 200, 216 and 232, the second those at 204, 220
	/// and 236, because the terms multiplied by 0 add nothing unless the data holds infinity or
	/// NaN.
	/// </summary>
	unsafe internal static void NormalizeVectorPair(GLWindow* a, float* nx, float* ny)
	{
		// column starts at offset 204, so column[-1] reads offset 200; adding 4 floats moves it 16
		// bytes to the next row.
		float* column = (float*)((byte*)a + 204);
		for (int n = 0; n < 3; n++) {
			nx[n] = 0;
			ny[n] = 0;
			nx[n] = (float)((double)column[-1] + nx[n]);
			ny[n] = (float)(column[-1] * 0d + ny[n]);
			nx[n] = (float)(column[0] * 0d + nx[n]);
			ny[n] = (float)((double)ny[n] + column[0]);
			nx[n] = (float)(column[1] * 0d + nx[n]);
			ny[n] = (float)(column[1] * 0d + ny[n]);
			column += 4;
		}
		// If the floats at 200, 216 and 232 are 3, 0 and 4, nxLength is 5 and nx becomes (0.6, 0,
		// 0.8). A vector whose three values are all 0 has length 0 and comes out as NaN in every
		// component.
		double x1 = nx[1];
		double x0 = *nx;
		double x2 = nx[2];
		float nxLength = (float)Math.Sqrt((float)(x0* x0+ x1* x1+ x2* x2));
		double y1 = ny[1];
		double y0 = *ny;
		double y2 = ny[2];
		float nyLength = (float)Math.Sqrt((float)(y1* y1+ y0* y0+ y2* y2));
		*nx = (float)((double)*nx / nxLength);
		nx[1] = (float)((double)nx[1] / nxLength);
		nx[2] = (float)((double)nx[2] / nxLength);
		*ny = (float)((double)*ny / nyLength);
		ny[1] = (float)((double)ny[1] / nyLength);
		ny[2] = (float)((double)ny[2] / nyLength);
	}
	/// <summary>
	/// Replaces the window's tree with a new one filled from fname. The old tree is cleared and
	/// freed before the new block is allocated.
	/// </summary>
	unsafe internal static void OpenOcTreeFile(GLWindow* a, sbyte* fname)
	{
		// The window keeps its tree pointer as a 32-bit value at offset 152; zero means no tree is
		// loaded.
		OcTree* old = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (old != null) {
			ClearOcTree(old);
			delete((void*)old);
		}
		// 152 bytes is the size this code uses for an OcTree object; InitOcTree builds the object
		// in this raw block.
		OcTree* block = (OcTree*)@new(152);
		bool constructed = false;
		OcTree* tree = null;
		try {
			if (block != null) {
				// If InitOcTree throws, constructed stays false and the finally frees the raw
				// block before the exception leaves this method. If @new returned null, tree stays
				// null.
				tree = InitOcTree(block);
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)block);
			}
		}
		*(((uint*) ((byte*)a+ 152))) = (uint)tree;
		// The new tree is stored in the window before it is read from the file, and RedrawWindow
		// runs only after reading has returned.
		ReadOcTreeFile(tree, fname);
		RedrawWindow();
	}
	/// <summary>
	/// Same load sequence as OpenOcTreeFile, with ReadVolumeFile reading the file instead of
	/// ReadOcTreeFile.
	/// </summary>
	unsafe internal static void OpenVolumeFile(GLWindow* a, sbyte* fname)
	{
		OcTree* old = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (old != null) {
			ClearOcTree(old);
			delete((void*)old);
		}
		OcTree* block = (OcTree*)@new(152);
		bool constructed = false;
		OcTree* tree = null;
		try {
			if (block != null) {
				tree = InitOcTree(block);
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)block);
			}
		}
		*(((uint*) ((byte*)a+ 152))) = (uint)tree;
		ReadVolumeFile(tree, fname);
		RedrawWindow();
	}
	/// <summary>
	/// Each ApplyTree method and each save or export method reads the window's tree and does
	/// nothing when none is loaded. StepFive, SaveOcTreeFile and ExportOcTreeFile do not request a
	/// redraw; the others redraw after the tree operation.
	/// </summary>
	unsafe internal static void ApplyTreeStepOne(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			RestoreOcTree(tree);
			RedrawWindow();
		}
	}
	unsafe internal static void ApplyTreeStepTwo(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			CollapseToKeptElements(tree);
			RedrawWindow();
		}
	}
	unsafe internal static void ApplyTreeStepThree(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			KeepBareFaces(tree);
			RedrawWindow();
		}
	}
	unsafe internal static void ApplyTreeStepFour(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			KeepBareEdges(tree);
			RedrawWindow();
		}
	}
	/// <summary>
	/// Writing the tree leaves it and the display unchanged, so no redraw follows.
	/// </summary>
	unsafe internal static void SaveOcTreeFile(GLWindow* a, sbyte* fname)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			WriteOcTreeFile(tree, fname);
		}
	}
	/// <summary>
	/// Unlike its neighbours, this step does not call RedrawWindow, so the screen keeps the old
	/// state until something else redraws it.
	/// </summary>
	unsafe internal static void ApplyTreeStepFive(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			CleanUpOcTree(tree);
		}
	}
	unsafe internal static void ExportOcTreeFile(GLWindow* a, sbyte* fname)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			WritePlyFile(tree, fname);
		}
	}
	unsafe internal static void ApplyTreeStepSix(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			DropCurveParts(tree);
			RedrawWindow();
		}
	}
	unsafe internal static void ApplyTreeStepSeven(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			DropSurfaceParts(tree);
			RedrawWindow();
		}
	}
	unsafe internal static void ApplyTreeDepthSpan(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			// The address of the root slot is passed, so AddRootLevel may replace the root itself.
			AddRootLevel(tree, (byte**)((byte*)tree + 4), 0);
			RedrawWindow();
		}
	}
	/// <summary>
	/// RunThinningIteration runs only while dbStop is false, but the redraw happens either way.
	/// </summary>
	unsafe internal static void ApplyTreeStepEight(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			ProcessOcTreeIfRunning(tree);
			RedrawWindow();
		}
	}
	unsafe internal static void ApplyTreeStepNine(GLWindow* a)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			ResetOcTreeStats(tree);
			RedrawWindow();
		}
	}
	/// <summary>
	/// The parent pointer is a 32-bit field at offset 4 of the widget.
	/// </summary>
	unsafe internal static Fl_Group* WidgetParent(Fl_Widget* a)
	{
		return (Fl_Group*)*(((uint*) ((byte*)a+ 4)));
	}
	/// <summary>
	/// Each setter below writes one field of the widget struct directly. A store alone does not
	/// trigger a redraw, so the caller must redraw for the change to show.
	/// </summary>
	unsafe internal static void WidgetSetType(Fl_Widget* a, byte t)
	{
		*(((byte*)a+ 56)) = t;
	}
	unsafe internal static void WidgetSetAlign(Fl_Widget* b, byte a)
	{
		*(((byte*)b+ 59)) = a;
	}
	/// <summary>
	/// The int is truncated to its low byte, so a value above 127 is stored as a negative sbyte;
	/// ButtonSetDownBox does the same at offset 74.
	/// </summary>
	unsafe internal static void WidgetSetBox(Fl_Widget* b, int a)
	{
		*(((sbyte*) ((byte*)b+ 58))) = (sbyte)a;
	}
	unsafe internal static void WidgetSetColor(Fl_Widget* b, uint a)
	{
		*(((uint*) ((byte*)b+ 48))) = a;
	}
	unsafe internal static void WidgetSetSelectionColor(Fl_Widget* b, uint a)
	{
		*(((uint*) ((byte*)b+ 52))) = a;
	}
	unsafe internal static void WidgetSetLabelType(Fl_Widget* b, int a)
	{
		*(((sbyte*) ((byte*)b+ 36))) = (sbyte)a;
	}
	unsafe internal static void WidgetSetLabelColor(Fl_Widget* b, uint a)
	{
		*(((uint*) ((byte*)b+ 40))) = a;
	}
	unsafe internal static void WidgetSetLabelFont(Fl_Widget* b, byte a)
	{
		*(((byte*)b+ 37)) = a;
	}
	unsafe internal static void WidgetSetLabelSize(Fl_Widget* b, byte a)
	{
		*(((byte*)b+ 38)) = a;
	}
	unsafe internal static void* WidgetGetUserData(Fl_Widget* a)
	{
		return (void*)*(((uint*) ((byte*)a+ 12)));
	}
	unsafe internal static void WidgetSetUserData(Fl_Widget* a, void* v)
	{
		*(((uint*) ((byte*)a+ 12))) = (uint)v;
	}
	unsafe internal static void WidgetSetWhen(Fl_Widget* a, byte i)
	{
		*(((byte*)a+ 60)) = i;
	}
	/// <summary>
	/// Stores the widget pointer as the group's resizable child at offset 76 without checking that
	/// the widget belongs to the group.
	/// </summary>
	unsafe internal static void GroupSetResizable(Fl_Group* a, Fl_Widget* o)
	{
		*(((uint*) ((byte*)a+ 76))) = (uint)o;
	}
	/// <summary>
	/// The cast relies on a menu bar starting with its menu base at offset 0.
	/// </summary>
	unsafe internal static void DestroyMenuBar(Fl_Menu_Bar* a)
	{
		DestroyMenu((Fl_Menu_*) a);
	}
	/// <summary>
	/// Reads the button's value byte at 72 as stored, without reducing it to 0 or 1.
	/// </summary>
	unsafe internal static sbyte ButtonGetValue(Fl_Button* a)
	{
		return *(((sbyte*) ((byte*)a+ 72)));
	}
	unsafe internal static void ButtonSetDownBox(Fl_Button* a, int b)
	{
		*(((sbyte*) ((byte*)a+ 74))) = (sbyte)b;
	}
	/// <summary>
	/// These handlers have the (frame, button, data) shape of widget callbacks. Each reads the GL
	/// window pointer stored at offset 48 of the main frame and ignores the button and data
	/// arguments.
	/// </summary>
	unsafe internal static void OnStepOneClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepOne((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnStepTwoClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepTwo((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnStepThreeClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepThree((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnStepFourClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepFour((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnStepFiveClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepFive((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnStepSixClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepSix((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnStepSevenClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepSeven((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnStepNineClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepNine((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnStepEightClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeStepEight((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	unsafe internal static void OnDepthSpanClicked(MainFrm* a, Fl_Button* b, void* c)
	{
		ApplyTreeDepthSpan((GLWindow*)*(((uint*) ((byte*)a+ 48))));
	}
	/// <summary>
	/// fabsf and abs compute in double and round back to float.
	/// </summary>
	internal static float fabsf(float _X)
	{
		return ((float)Math.Abs((double)_X));
	}
	internal static float abs(float _X)
	{
		return ((float)Math.Abs((double)_X));
	}
	/// <summary>
	/// Integer powers go through PowerInt, so pow(2, -3) returns 0.125 and pow(x, 0) returns 1.
	/// </summary>
	internal static float pow(float _X, int _Y)
	{
		return (PowerInt(_X, _Y));
	}
	/// <summary>
	/// NaN fails both tests, so it returns -1; -0.0 equals 0 and returns 0.
	/// </summary>
	internal static int SignOf(float val)
	{
		if (val > 0) {
			return 1;
		}
		if (val == 0) {
			return 0;
		}
		return -1;
	}
	/// <summary>
	/// Computes endpt = pt + t * dir one component at a time. Each output component is written
	/// after its inputs are read, so endpt may be the same array as pt or dir. For pt (1, 2, 3),
	/// dir (0, 0, 1) and t = 2 the result is (1, 2, 5).
	/// </summary>
	unsafe internal static void PointAlongRay(float* pt, float* dir, float t, float* endpt)
	{
		*endpt = (float)((double)*dir * t + *pt);
		endpt[1] = (float)((double)dir[1] * t + pt[1]);
		endpt[2] = (float)((double)dir[2] * t + pt[2]);
	}
	/// <summary>
	/// The test is strict: a difference equal to toler returns false, and so does any NaN, since
	/// every comparison with NaN is false.
	/// </summary>
	internal static bool NearlyEqual(float first, float second, float toler)
	{
		if (fabsf((float)((double)first - second)) < toler) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// The squares are summed in double and rounded to float before the square root, so
	/// VectorLength3(3, 4, 0) returns 5.
	/// </summary>
	internal static float VectorLength3(float x, float y, float z)
	{
		double yd = y;
		double xd = x;
		double zd = z;
		return ((float)Math.Sqrt((float)(yd* yd+ xd* xd+ zd* zd)));
	}
	/// <summary>
	/// Each partial sum is rounded to float before the next term is added. (1, 2, 3) with (4, 5, 6)
	/// gives 32.
	/// </summary>
	unsafe internal static float DotProduct(float* vec1, float* vec2)
	{
		float dot = (float)((float)((double)vec1[1] * vec2[1] + (float)((double)*vec1 * *vec2 + 0d)) + (double)vec1[2] * vec2[2]);
		return dot;
	}
	/// <summary>
	/// The result points from pt1 to pt2; pt1 (1, 1, 1) and pt2 (4, 5, 1) give (3, 4, 0).
	/// </summary>
	unsafe internal static void VectorFromPoints(float* pt1, float* pt2, float* vec)
	{
		*vec = (float)((double)*pt2 - *pt1);
		vec[1] = (float)((double)pt2[1] - pt1[1]);
		vec[2] = (float)((double)pt2[2] - pt1[2]);
	}
	unsafe internal static void NegateVector(float* vec)
	{
		*vec = -(*vec);
		vec[1] = -(vec[1]);
		vec[2] = -(vec[2]);
	}
	/// <summary>
	/// ratio 0 gives pt1 and 1 gives pt2; 0.25 between (0, 0, 0) and (4, 0, 0) gives (1, 0, 0).
	/// Ratios outside 0 to 1 extrapolate past the end points.
	/// </summary>
	unsafe internal static void InterpolatePoint(float* pt1, float* pt2, float ratio, float* pt)
	{
		double rest = 1d - ratio;
		*pt = (float)((double)*pt2 * ratio + *pt1 * rest);
		pt[1] = (float)((double)pt2[1] * ratio + pt1[1] * rest);
		pt[2] = (float)((double)pt2[2] * ratio + pt1[2] * rest);
	}
	unsafe internal static void AddVector(float* ept, float* vec, float* resultpt)
	{
		*resultpt = (float)((double)*ept + *vec);
		resultpt[1] = (float)((double)ept[1] + vec[1]);
		resultpt[2] = (float)((double)ept[2] + vec[2]);
	}
	/// <summary>
	/// Each difference is squared through pow and PowerInt. From (0, 0, 0) to (1, 2, 2) the sum is
	/// 9 and the result is 3.
	/// </summary>
	unsafe internal static float DistanceBetween(float* pt1, float* pt2)
	{
		float sum = 0;
		for (int n = 0; n < 3; n++) {
			float d = (float)((double)pt2[n] - pt1[n]);
			sum = (float)((double)pow(d, 2) + sum);
		}
		return ((float)Math.Sqrt(sum));
	}
	/// <summary>
	/// A zero vector returns 0, so NormalizeInto, NormalizeVector and CrossProductNormalized then
	/// divide by zero and produce NaN components.
	/// </summary>
	unsafe internal static float VectorMagnitude(float* vec)
	{
		double x = *vec;
		double y = vec[1];
		double z = vec[2];
		float result = (float)((float)((float)(x * x + 0d) + y * y) + z * z);
		return (float)Math.Sqrt(result);
	}
	/// <summary>
	/// Each component is read before it is written, so svec and dvec may be the same array.
	/// </summary>
	unsafe internal static void NormalizeInto(float* svec, float* dvec)
	{
		float length = VectorMagnitude(svec);
		*dvec = (float)((double)*svec / length);
		dvec[1] = (float)((double)svec[1] / length);
		dvec[2] = (float)((double)svec[2] / length);
	}
	unsafe internal static void NormalizeVector(float* vec)
	{
		float length = VectorMagnitude(vec);
		*vec = (float)((double)*vec / length);
		vec[1] = (float)((double)vec[1] / length);
		vec[2] = (float)((double)vec[2] / length);
	}
	unsafe internal static void MidPoint(float* p1, float* p2, float* center)
	{
		*center = (float)(((double)*p1 + *p2) * 0.5);
		center[1] = (float)(((double)p1[1] + p2[1]) * 0.5);
		center[2] = (float)(((double)p1[2] + p2[2]) * 0.5);
	}
	/// <summary>
	/// Moves pt in place so that center becomes the origin, then divides by len: pt (3, 5, 1),
	/// center (1, 1, 1) and len 2 give (1, 2, 0).
	/// </summary>
	unsafe internal static void NormalizePointAroundCenter(float* pt, float* center, float len)
	{
		*pt = (float)(((double)*pt - *center) / len);
		pt[1] = (float)(((double)pt[1] - center[1]) / len);
		pt[2] = (float)(((double)pt[2] - center[2]) / len);
	}
	/// <summary>
	/// cp must be distinct from vec1 and vec2, because cp[0] is written before cp[1] and cp[2] read
	/// all three components of both inputs. The x axis crossed with the y axis gives (0, 0, 1);
	/// parallel inputs give a zero vector and NaN after the divide.
	/// </summary>
	unsafe internal static void CrossProductNormalized(float* vec1, float* vec2, float* cp)
	{
		*cp = (float)((double)vec1[1] * vec2[2] - (double)vec1[2] * vec2[1]);
		cp[1] = (float)((double)vec1[2] * *vec2 - (double)*vec1 * vec2[2]);
		cp[2] = (float)((double)*vec1 * vec2[1] - (double)*vec2 * vec1[1]);
		float length = VectorMagnitude(cp);
		*cp = (float)((double)*cp / length);
		cp[1] = (float)((double)cp[1] / length);
		cp[2] = (float)((double)cp[2] / length);
	}
	/// <summary>
	/// Same cross product without normalizing, with the same rule that cp may not share memory with
	/// vec1 or vec2.
	/// </summary>
	unsafe internal static void CrossProduct(float* vec1, float* vec2, float* cp)
	{
		*cp = (float)((double)vec1[1] * vec2[2] - (double)vec1[2] * vec2[1]);
		cp[1] = (float)((double)vec1[2] * *vec2 - (double)*vec1 * vec2[2]);
		cp[2] = (float)((double)*vec1 * vec2[1] - (double)*vec2 * vec1[1]);
	}
	/// <summary>
	/// dver holds dvernum points packed three floats each. The first point is always measured, so
	/// dvernum must be at least 1; for 1 or less only that first point is checked.
	/// </summary>
	unsafe internal static float MinimumDistance(float* sver, float* dver, int dvernum)
	{
		float nearest = DistanceBetween(sver, dver);
		if (1 < dvernum) {
			float* point = dver + 3;
			uint left = (uint)(dvernum - 1);
			do {
				float distance = DistanceBetween(sver, point);
				if (distance < nearest) {
					nearest = distance;
				}
				point += 3;
				left--;
			} while (left > 0);
		}
		return nearest;
	}
	/// <summary>
	/// Only ratio[3], the fourth float, is used as the scale factor; the first three floats of
	/// ratio are ignored.
	/// </summary>
	unsafe internal static void ScaleVectorByRatioPointer(float* vec, float* ratio)
	{
		*vec = (float)((double)ratio[3] * *vec);
		vec[1] = (float)((double)ratio[3] * vec[1]);
		vec[2] = (float)((double)vec[2] * ratio[3]);
	}
	unsafe internal static void ScaleVector(float* vec, float ratio)
	{
		*vec = (float)((double)(*vec) * (double)ratio);
		vec[1] = (float)((double)ratio * (vec[1]));
		vec[2] = (float)((double)vec[2] * (double)ratio);
	}
	/// <summary>
	/// Exponentiation by squaring over the bits of |_Y|. For _X = 3 and _Y = 5 (binary 101): bit 0
	/// makes product 3 and _X becomes 9; bit 1 is clear and _X becomes 81; bit 2 makes product 243,
	/// and the exponent reaches 0.
	/// </summary>
	internal static float PowerInt(float _X, int _Y)
	{
		uint exponent;
		if (_Y >= 0) {
			exponent = (uint)_Y;
		} else {
			exponent = (uint)(-_Y);
		}
		float product = 1;
		for (;;) {
			// _X is squared only while exponent bits remain, so no extra square is computed after
			// the last bit.
			if ((exponent & 1) != 0) {
				product = (float)((double)product* (double)_X);
			}
			exponent >>= 1;
			if (exponent == 0) {
				break;
			}
			double square = (double)_X;
			_X = (float)(square* square);
		}
		float result;
		// A negative exponent gives the reciprocal: PowerInt(2, -2) returns 0.25, and 0 raised to
		// a negative power gives infinity.
		if (_Y < 0) {
			result = (float)(((double)1) / (double)product);
		} else {
			result = product;
		}
		return result;
	}
	unsafe internal static void ClearMemoryManager(MemoryManager* a)
	{
		ReleaseAllBlocks(a);
	}
	/// <summary>
	/// The four sizes live at offsets 480 to 492: node, inner leaf, element-block header and
	/// per-element size. RebuildOcTree passes 34, 1, 4 and 4, so a node takes 34 bytes and an
	/// element block with three elements takes 4 * 3 + 4 = 16 bytes.
	/// </summary>
	unsafe internal static void ConfigureMemoryManager(MemoryManager* a, int interNodeSize, int interLeafSize, int leafSize, int elementSize)
	{
		*(((int*) ((byte*)a+ 480))) = interNodeSize;
		*(((int*) ((byte*)a+ 484))) = interLeafSize;
		*(((int*) ((byte*)a+ 488))) = leafSize;
		*(((int*) ((byte*)a+ 492))) = elementSize;
	}
	/// <summary>
	/// Bump allocator over a list of blocks. When requestSize exceeds what is left, StartBlock is
	/// called with the list, the count, the remainder and the cursor. The subtraction after it
	/// relies on that call leaving at least requestSize free.
	/// </summary>
	unsafe internal static byte* AllocateFromBlocks(MemoryManager* a, byte*** ptrBlocks, int* blocksNum, int* remBlockSize, byte** curPtr, int requestSize)
	{
		// The test is strict, so a request equal to the remainder is served from the current block
		// and leaves a remainder of 0.
		if (requestSize > *remBlockSize) {
			StartBlock(a, ptrBlocks, blocksNum, remBlockSize, curPtr);
		}
		*remBlockSize = *remBlockSize - requestSize;
		byte* result = (byte*)*(uint*)curPtr;
		*(uint*)curPtr = (uint)(result + requestSize);
		return result;
	}
	/// <summary>
	/// The node pool keeps its block list at offset 0, block count at 4, remaining bytes at 8 and
	/// cursor at 12. With 100 bytes left and a node size of 34, the call returns the cursor, leaves
	/// 66 bytes and moves the cursor 34 bytes on.
	/// </summary>
	unsafe internal static byte* AllocateNodeBlock(MemoryManager* a)
	{
		int requestSize = *(((int*) ((byte*)a+ 480)));
		int* addr_of_remBlockSize = (int*)((byte*)a + 8);
		byte** addr_of_curPtr = (byte**)((byte*)a + 12);
		if (requestSize > *addr_of_remBlockSize) {
			StartBlock(a, (byte***)a, (int*)((byte*)a + 4), addr_of_remBlockSize, addr_of_curPtr);
		}
		*addr_of_remBlockSize = *addr_of_remBlockSize - requestSize;
		byte* result = (byte*)*(uint*)addr_of_curPtr;
		*(uint*)addr_of_curPtr = (uint)(result + requestSize);
		return result;
	}
	/// <summary>
	/// Same bump step over the leaf pool, whose list, count, remainder and cursor sit at offsets
	/// 16, 20, 24 and 28, using the size at 484.
	/// </summary>
	unsafe internal static byte* AllocateLeafBlock(MemoryManager* a)
	{
		int requestSize = *(((int*) ((byte*)a+ 484)));
		int* addr_of_remBlockSize = (int*)((byte*)a + 24);
		byte** addr_of_curPtr = (byte**)((byte*)a + 28);
		if (requestSize > *addr_of_remBlockSize) {
			StartBlock(a, (byte***)((byte*)a + 16), (int*)((byte*)a + 20), addr_of_remBlockSize, addr_of_curPtr);
		}
		*addr_of_remBlockSize = *addr_of_remBlockSize - requestSize;
		byte* result = (byte*)*(uint*)addr_of_curPtr;
		*(uint*)addr_of_curPtr = (uint)(result + requestSize);
		return result;
	}
	/// <summary>
	/// Blocks holding elemNum elements have their own pool. Its list, count, remainder and cursor
	/// are entries of four arrays starting at 32, 144, 256 and 368; each array spans 112 bytes, or
	/// 28 entries, so elemNum must be from 0 to 27.
	/// </summary>
	unsafe internal static byte* AllocateElementBlock(MemoryManager* a, int elemNum)
	{
		// Header size plus one slot per element: with sizes 4 and 4, elemNum 5 requests 24 bytes.
		int requestSize = *(((int*) ((byte*)a+ 492))) * elemNum + *(((int*) ((byte*)a+ 488)));
		int* addr_of_remBlockSize = (int*)((byte*)a + elemNum * 4 + 256);
		byte** addr_of_curPtr = (byte**)((byte*)a + elemNum * 4 + 368);
		if (requestSize > *addr_of_remBlockSize) {
			StartBlock(a, (byte***)((byte*)a + elemNum * 4 + 32), (int*)((byte*)a + elemNum * 4 + 144), addr_of_remBlockSize, addr_of_curPtr);
		}
		*addr_of_remBlockSize = *addr_of_remBlockSize - requestSize;
		byte* result = (byte*)*(uint*)addr_of_curPtr;
		*(uint*)addr_of_curPtr = (uint)(result + requestSize);
		return result;
	}
	/// <summary>
	/// Released pieces go to RecordFreedPiece with the pool's four free-list fields: 496 to 508 for
	/// nodes, 512 to 524 for leaves, and for element blocks entries of arrays starting at 528, 640,
	/// 752 and 864. The last array ends at byte 976, the size allocated for a MemoryManager.
	/// </summary>
	unsafe internal static void ReleaseNodeBlock(MemoryManager* a, byte* ptr)
	{
		RecordFreedPiece(a, (byte****)((byte*)a + 496), (byte****)((byte*)a + 500), (byte****)((byte*)a + 504), (int*)((byte*)a + 508), ptr);
	}
	unsafe internal static void ReleaseLeafBlock(MemoryManager* a, byte* ptr)
	{
		RecordFreedPiece(a, (byte****)((byte*)a + 512), (byte****)((byte*)a + 516), (byte****)((byte*)a + 520), (int*)((byte*)a + 524), ptr);
	}
	unsafe internal static void ReleaseElementBlock(MemoryManager* a, byte* ptr, int elemNum)
	{
		RecordFreedPiece(a, (byte****)((byte*)a + elemNum * 4 + 528), (byte****)((byte*)a + elemNum * 4 + 640), (byte****)((byte*)a + elemNum * 4 + 752), (int*)((byte*)a + elemNum * 4 + 864), ptr);
	}
	/// <summary>
	/// Builds a tree in raw memory: the four floats at 96 to 108, an empty root at offset 4, a new
	/// MemoryManager at offset 0, flags 113 to 116 set to 1 and the other flag bytes cleared. The
	/// manager is not configured here; RebuildOcTree configures the one it creates.
	/// </summary>
	unsafe internal static OcTree* InitOcTree(OcTree* a)
	{
		*(((float*) ((byte*)a+ 96))) = 5f;
		*(((float*) ((byte*)a+ 100))) = 0.5f;
		*(((float*) ((byte*)a+ 104))) = 5f;
		*(((float*) ((byte*)a+ 108))) = 0.5f;
		*(((int*) ((byte*)a+ 4))) = 0;
		// If ConstructMemoryManager throws, the finally frees the raw block before the exception
		// propagates; if @new returns null, manager stays null, and ClearOcTree checks for that.
		MemoryManager* manager = null;
		MemoryManager* block = (MemoryManager*)@new(976);
		bool constructed = false;
		try {
			if (block != null) {
				manager = ConstructMemoryManager(block);
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)block);
			}
		}
		*((uint*) a) = (uint)manager;
		*(((sbyte*) ((byte*)a+ 113))) = 1;
		*(((sbyte*) ((byte*)a+ 114))) = 1;
		*(((sbyte*) ((byte*)a+ 115))) = 1;
		*(((sbyte*) ((byte*)a+ 116))) = 1;
		*(((sbyte*) ((byte*)a+ 119))) = 0;
		*(((sbyte*) ((byte*)a+ 117))) = 0;
		*(((sbyte*) ((byte*)a+ 120))) = 0;
		*(((sbyte*) ((byte*)a+ 118))) = 0;
		*(((sbyte*) ((byte*)a+ 121))) = 0;
		*(((sbyte*) ((byte*)a+ 122))) = 0;
		*(((sbyte*) ((byte*)a+ 144))) = 0;
		// Returns the same pointer it was given, so it can be used directly on a fresh block from
		// @new.
		return a;
	}
	/// <summary>
	/// The root is zeroed first because every node lives in the manager's blocks, which are
	/// released next.
	/// </summary>
	unsafe internal static void ClearOcTree(OcTree* a)
	{
		*(((int*) ((byte*)a+ 4))) = 0;
		// The manager is released through ClearMemoryManager and then the manager object itself is
		// freed.
		MemoryManager* manager = (MemoryManager*)*((uint*) a);
		if (manager != null) {
			ClearMemoryManager(manager);
			delete((void*)manager);
		}
	}
	unsafe internal static void* DeleteMemoryManager(MemoryManager* a, uint b)
	{
		ClearMemoryManager(a);
		if ((b & 1) != 0) {
			delete((void*)a);
		}
		return (void*)a;
	}
	/// <summary>
	/// Steps from a node to its child (i, j, k) and computes the child's packed position. Positions
	/// hold x, y and z as 20-bit fields at bit offsets 40, 20 and 0. A node whose header bit 0 is
	/// set is a leaf, and for it the node, position and level come back unchanged.
	/// </summary>
	unsafe internal static void Leaf(byte* pNode, ulong n64Position, int nLevel, int i, int j, int k, byte** pNext, ulong* nNextPos, int* nNextLevel)
	{
		// Child pointers are 32-bit values starting 2 bytes into the node, at index (i * 2 + j) *
		// 2 + k; child (1, 0, 1) is index 5, read at byte 22.
		if ((*pNode & 1) == 0) {
			*pNext = (byte*)*(uint*)(pNode + ((i * 2 + j) * 2 + k) * 4 + 2);
			// The shift count is 18 - nLevel: at level 0 a child is 262144 units wide, at level 1
			// it is 131072, so the root spans 2^19 units on each axis and fits in a 20-bit field.
			// This matches getCornerPos called with nLevel + 1.
			int size = 1 << 18 - nLevel;
			*nNextPos = (ulong)((((long)(size * i) << 20 | (long)(size * j)) << 20 | (long)(size * k)) + (long)n64Position);
			*nNextLevel = nLevel + 1;
			return;
		}
		*pNext = pNode;
		*nNextPos = n64Position;
		*nNextLevel = nLevel;
	}
	/// <summary>
	/// Same step without tracking the position.
	/// </summary>
	unsafe internal static void Leaf(byte* pNode, int nLevel, int i, int j, int k, byte** pNext, int* nNextLevel)
	{
		if ((*pNode & 1) == 0) {
			*pNext = (byte*)*(uint*)(pNode + ((i * 2 + j) * 2 + k) * 4 + 2);
			*nNextLevel = nLevel + 1;
			return;
		}
		*pNext = pNode;
		*nNextLevel = nLevel;
	}
	/// <summary>
	/// The header's bits 5 to 31 mark which of 27 elements a node holds: bit 5 the cell, bits 6 to
	/// 11 faces, 12 to 23 edges and 24 to 31 points. Elements are stored after the header in
	/// ascending bit order, so this count is the number of element slots.
	/// </summary>
	unsafe internal static int countElements(int* pLeaf)
	{
		int count = 0;
		int flags = *pLeaf;
		int bit = 6;
		// Nine groups of three bits with bit starting at 6 cover bits 5 to 31; a header with only
		// bits 5 and 24 set counts 2.
		for (uint groups = 9; groups > 0; groups -= 1) {
			if ((flags >> bit - 1 & 1) != 0) {
				count++;
			}
			if ((flags >> bit & 1) != 0) {
				count++;
			}
			if ((flags >> bit + 1 & 1) != 0) {
				count++;
			}
			bit += 3;
		}
		return count;
	}
	/// <summary>
	/// Counts how many of header bits 5 to 5 + elemInd - 1 are set, which is the slot index of the
	/// element at bit 5 + elemInd. elemInd 0 or less gives 0.
	/// </summary>
	unsafe internal static int countElements(int* pLeaf, int elemInd)
	{
		int index = 0;
		int count = 0;
		if (0 < elemInd) {
			int flags = *pLeaf;
			do {
				if ((flags >> index + 5 & 1) != 0) {
					count++;
				}
				index++;
			} while (index < elemInd);
		}
		return count;
	}
	/// <summary>
	/// Like countElements, but skips elements whose low two bits equal 2. It gives the number of
	/// elements CopyNodeCompact keeps when it copies this node.
	/// </summary>
	unsafe internal static int countElements2(byte* pLeafNode)
	{
		int* elem = (int*)(pLeafNode + 4);
		int count = 0;
		int flags = *(int*)pLeafNode;
		int bit = 6;
		for (uint groups = 9; groups > 0; groups -= 1) {
			if ((flags >> bit - 1 & 1) != 0) {
				// The element slot pointer advances for every present element, kept or not, so
				// slots stay aligned with header bits.
				if ((*elem & 3) != 2) {
					count++;
				}
				elem++;
			}
			if ((flags >> bit & 1) != 0) {
				if ((*elem & 3) != 2) {
					count++;
				}
				elem++;
			}
			if ((flags >> bit + 1 & 1) != 0) {
				if ((*elem & 3) != 2) {
					count++;
				}
				elem++;
			}
			bit += 3;
		}
		return count;
	}
	/// <summary>
	/// pNode and nLevel are arrays of the eight cells meeting at a point, indexed (i * 2 + j) * 2 +
	/// k. Cell index holds the shared point as its corner 7 - index, at header bit 31 - index. The
	/// first cell at least maxLevel deep that holds the point wins; elemPtr stays null if none
	/// does.
	/// </summary>
	unsafe internal static void getPointElement(NodeSlot* pNode, LevelSlot* nLevel, int maxLevel, int** elemPtr)
	{
		*elemPtr = null;
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < 2; j++) {
				for (int k = 0; k < 2; k++) {
					int index = (i * 2 + j) * 2 + k;
					// Header bits 5 and 24 with the point at header bit 24 (index 7):
					// countElements(child, 19) counts the cell bit, giving 1, so the element sits
					// at child + 2, just past the header and the cell element.
					if (((int*)nLevel)[index] >= maxLevel) {
						int* child = ((int**)pNode)[index];
						int bit = 7 - index;
						if ((*child >> bit + 24 & 1) != 0) {
							*elemPtr = child + countElements(child, bit + 19) + 1;
							return;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// pNode and nLevel hold the four cells around an edge. bit = (edgeDir * 2 - i) * 2 - j + 3
	/// runs from 0 to 11, selecting header bits 12 to 23; for edgeDir 1 and cell (0, 0) it is 7,
	/// header bit 19.
	/// </summary>
	unsafe internal static void getEdgeElement(EdgeNodeSlot* pNode, EdgeLevelSlot* nLevel, int edgeDir, int maxLevel, int** elemPtr)
	{
		*elemPtr = null;
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < 2; j++) {
				int index = i * 2 + j;
				if (((int*)nLevel)[index] >= maxLevel) {
					int* child = ((int**)pNode)[index];
					int bit = ((edgeDir << 1) - i << 1) - j + 3;
					if ((*child >> bit + 12 & 1) != 0) {
						*elemPtr = child + countElements(child, bit + 7) + 1;
						return;
					}
				}
			}
		}
	}
	/// <summary>
	/// Header bits 6 to 11 hold the face elements: bit is faceDir*2 - index + 1, in 0 to 5. Of the
	/// two cells sharing the face, the first one deep enough and holding the face wins.
	/// </summary>
	unsafe internal static void getFaceElement(byte** pNode, int* nLevel, int faceDir, int maxLevel, int** elemPtr)
	{
		*elemPtr = null;
		for (int index = 0; index < 2; index++) {
			if (nLevel[index] >= maxLevel) {
				int* child = (int*)pNode[index];
				int bit = (faceDir << 1) - index + 1;
				if ((*child >> bit + 6 & 1) != 0) {
					*elemPtr = child + countElements(child, bit + 1) + 1;
					return;
				}
			}
		}
	}
	/// <summary>
	/// The cell element, when header bit 5 is set, is always the first slot after the header.
	/// </summary>
	unsafe internal static void getCellElement(byte* pNode, int nLevel, int maxLevel, int** elemPtr)
	{
		*elemPtr = null;
		// A node shallower than maxLevel reports no cell element even if it holds one.
		if (nLevel >= maxLevel && (*(int*)pNode & 32) != 0) {
			*elemPtr = (int*)(pNode + 4);
		}
	}
	/// <summary>
	/// Same search as the point lookup above, also reporting which of the eight cells supplied the
	/// element.
	/// </summary>
	unsafe internal static void getPointElement(NodeSlot* pNode, LevelSlot* nLevel, int maxLevel, int** elemPtr, int* I, int* J, int* K)
	{
		*elemPtr = null;
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < 2; j++) {
				for (int k = 0; k < 2; k++) {
					int index = (i * 2 + j) * 2 + k;
					if (((int*)nLevel)[index] >= maxLevel) {
						int* child = ((int**)pNode)[index];
						int bit = 7 - index;
						if ((*child >> bit + 24 & 1) != 0) {
							*elemPtr = child + countElements(child, bit + 19) + 1;
							*I = i;
							*J = j;
							*K = k;
							return;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Same search as the edge lookup above, also reporting which of the four cells supplied the
	/// element.
	/// </summary>
	unsafe internal static void getEdgeElement(EdgeNodeSlot* pNode, EdgeLevelSlot* nLevel, int edgeDir, int maxLevel, int** elemPtr, int* I, int* J)
	{
		*elemPtr = null;
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < 2; j++) {
				int index = i * 2 + j;
				if (((int*)nLevel)[index] >= maxLevel) {
					int* child = ((int**)pNode)[index];
					int bit = ((edgeDir << 1) - i << 1) - j + 3;
					if ((*child >> bit + 12 & 1) != 0) {
						*elemPtr = child + countElements(child, bit + 7) + 1;
						*I = i;
						*J = j;
						return;
					}
				}
			}
		}
	}
	/// <summary>
	/// Same search as the face lookup above, also reporting which of the two cells supplied the
	/// element.
	/// </summary>
	unsafe internal static void getFaceElement(byte** pNode, int* nLevel, int faceDir, int maxLevel, int** elemPtr, int* I)
	{
		*elemPtr = null;
		for (int index = 0; index < 2; index++) {
			if (nLevel[index] >= maxLevel) {
				int* child = (int*)pNode[index];
				int bit = (faceDir << 1) - index + 1;
				if ((*child >> bit + 6 & 1) != 0) {
					*elemPtr = child + countElements(child, bit + 1) + 1;
					*I = index;
					return;
				}
			}
		}
	}
	/// <summary>
	/// Adds the offset of corner (i, j, k) of a cell at level nLevel - 1, where the step is 1
	/// &lt;&lt; (19 - nLevel). For nLevel 1 and (1, 1, 1) it adds 262144 to each packed field.
	/// </summary>
	internal static ulong getCornerPos(ulong n64Pos, int i, int j, int k, int nLevel)
	{
		// The addition is done on the packed value, so a field that exceeded 20 bits would carry
		// into the next field; coordinates stay under 2^20 while positions remain inside the
		// root's 2^19 span.
		int size = 1 << 19 - nLevel;
		return (((ulong)(size * i) << 20 | (ulong)(size * j)) << 20 | (ulong)(size * k)) + n64Pos;
	}
	/// <summary>
	/// Moves the tree into a fresh MemoryManager by deep-copying from the old root, which packs the
	/// nodes into new blocks.
	/// </summary>
	unsafe internal static void RebuildOcTree(OcTree* a)
	{
		// The old manager and old root are captured before the new manager replaces them, because
		// CopySubtree writes the new root into the slot at offset 4.
		MemoryManager* oldManager = (MemoryManager*)*((uint*) a);
		byte* root = (byte*)*(((uint*) ((byte*)a+ 4)));
		MemoryManager* manager = null;
		MemoryManager* block = (MemoryManager*)@new(976);
		bool constructed = false;
		try {
			if (block != null) {
				manager = ConstructMemoryManager(block);
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)block);
			}
		}
		*((uint*) a) = (uint)manager;
		// The new manager must be configured before CopySubtree copies into it, since allocation
		// reads these sizes.
		ConfigureMemoryManager(manager, 34, 1, 4, 4);
		CopySubtree(a, (byte**)((byte*)a + 4), 0, root);
		// The old manager is freed only after the copy. The old nodes, including root, live in its
		// blocks until CopySubtree has finished reading them.
		if (oldManager != null) {
			ClearMemoryManager(oldManager);
			delete((void*)oldManager);
		}
	}
	/// <summary>
	/// ClearNodeMarks runs over the current nodes before the rebuild moves them.
	/// </summary>
	unsafe internal static void ResetOcTree(OcTree* a)
	{
		ClearNodeMarks(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0);
		RebuildOcTree(a);
	}
	/// <summary>
	/// The sentry's ok flag is the byte at offset 4; any nonzero value means the stream may be
	/// written.
	/// </summary>
	unsafe internal static bool SentryIsOk(OutputStream.sentry* a)
	{
		return *(((byte*)a+ 4)) != 0;
	}
	/// <summary>
	/// Drops elements marked for removal by first marking the leaves that hold them, then
	/// rebuilding those leaves from the root down.
	/// </summary>
	unsafe internal static void CompactDroppedElements(OcTree* a)
	{
		byte** rootSlot = (byte**)((byte*)a + 4);
		MarkLeavesWithDropped(a, (byte*)*(uint*)rootSlot, 0);
		// MarkLeavesWithDropped gets the root value, while CompactMarkedLeaves gets the slot and
		// may install a new root.
		CompactMarkedLeaves(a, rootSlot, 0);
	}
	unsafe internal static void DrawOcTreeFaces(OcTree* a)
	{
		// 7 is GL_QUADS, so EmitLiveFaces must emit vertices in groups of four.
		glBegin(7);
		EmitLiveFaces(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
	}
	/// <summary>
	/// 2896 is GL_LIGHTING. Lighting is off while the lines are drawn so they take the current
	/// colour, then turned on again whether or not it was on before; 1 is GL_LINES, so vertices are
	/// used in pairs.
	/// </summary>
	unsafe internal static void DrawOcTreeEdges(OcTree* a)
	{
		glDisable(2896);
		glBegin(1);
		EmitLiveEdges(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
		glEnable(2896);
	}
	/// <summary>
	/// 0 is GL_POINTS. The point size is GL state and stays 3.5 after this returns until another
	/// call changes it.
	/// </summary>
	unsafe internal static void DrawOcTreePoints(OcTree* a)
	{
		glPointSize(3.5f);
		glBegin(0);
		EmitLivePoints(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
		glBegin(1);
		glEnd();
	}
	unsafe internal static void DrawOcTreeCells(OcTree* a)
	{
		glPointSize(3.5f);
		glBegin(0);
		EmitLiveCells(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
	}
	unsafe internal static void DrawOcTreeDroppedFaces(OcTree* a)
	{
		glBegin(7);
		EmitDroppedFaces(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
	}
	unsafe internal static void DrawOcTreeStructure(OcTree* a)
	{
		glDisable(2896);
		glBegin(1);
		EmitOcTreeEdges(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
		glEnable(2896);
	}
	/// <summary>
	/// Dropped points are drawn slightly smaller, at size 3.
	/// </summary>
	unsafe internal static void DrawOcTreeDroppedPoints(OcTree* a)
	{
		glPointSize(3);
		glBegin(0);
		EmitDroppedPoints(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
	}
	/// <summary>
	/// Point size 10 and line width 3 remain set in GL after this returns and affect later drawing.
	/// </summary>
	unsafe internal static void DrawOcTreeKeptPointsAndEdges(OcTree* a)
	{
		glPointSize(10);
		glBegin(0);
		EmitKeptPoints(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
		glLineWidth(3);
		glBegin(1);
		EmitKeptEdges(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
	}
	unsafe internal static void DrawOcTreeKeptCells(OcTree* a)
	{
		glPointSize(10);
		glBegin(0);
		EmitKeptCells(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
	}
	/// <summary>
	/// Cells are drawn as quads, so EmitSolidCells must emit vertices in groups of four.
	/// </summary>
	unsafe internal static void DrawOcTreeSolidCells(OcTree* a)
	{
		glBegin(7);
		EmitSolidCells(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
	}
	unsafe internal static void DrawOcTreeKeptFaces(OcTree* a)
	{
		glBegin(7);
		EmitKeptFaces(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0);
		glEnd();
	}
	/// <summary>
	/// Descends from pNode to the node at tree depth that contains the position packed in
	/// n64FaceCenter. Each step picks one child and does not test the leaf bit, so every node
	/// passed through above the depth at offset 8 must be an internal node.
	/// </summary>
	unsafe internal static void FindLeafForPosition(OcTree* a, ulong n64FaceCenter, byte* pNode, int nLevel, ulong n64Pos, byte** pLeafNode)
	{
		// The three 20-bit fields are unpacked once; 1048575 is 2^20 - 1.
		ulong x = n64FaceCenter >> 40 & 1048575;
		ulong y = n64FaceCenter >> 20 & 1048575;
		ulong z = n64FaceCenter & 1048575;
		int* depth = (int*)((byte*)a + 8);
		int i = nLevel + 1;
		uint* children;
		int child;
		for (;;) {
			children = (uint*)(pNode + 2);
			// With i = nLevel + 1 the step is half the current cell, so this is the cell's centre.
			ulong cornerPos = getCornerPos(n64Pos, 1, 1, 1, i);
			int ci;
			// ci is 1 when the centre's x exceeds the point's x, and 0 otherwise, including
			// equality; cj and ck follow the same rule for y and z.
			if ((cornerPos >> 40 & 1048575) > x) {
				ci = 1;
			} else {
				ci = 0;
			}
			int cj;
			if ((cornerPos >> 20 & 1048575) > y) {
				cj = 1;
			} else {
				cj = 0;
			}
			int ck;
			if ((cornerPos & 1048575) > z) {
				ck = 1;
			} else {
				ck = 0;
			}
			child = (ci * 2 + cj) * 2 + ck;
			ulong nextPos = getCornerPos(n64Pos, ci, cj, ck, i);
			// The loop stops once nLevel reaches depth - 1, and the child chosen on that pass is
			// returned. With depth 1 and nLevel 0, the root's chosen child is returned after a
			// single step.
			if (nLevel >= *depth - 1) {
				break;
			}
			n64Pos = nextPos;
			nLevel++;
			i++;
			pNode = (byte*)children[child];
		}
		*pLeafNode = (byte*)children[child];
	}
	/// <summary>
	/// Copies a node while dropping elements whose low two bits equal 2. The header keeps only bits
	/// 0, 2, 3 and 4 (mask 29), and each kept element's bit is set again as its value is copied, so
	/// the new node's elements stay packed and in bit order.
	/// </summary>
	unsafe internal static void CopyNodeCompact(OcTree* a, byte* pOldNode, byte* pNewNode)
	{
		*(int*) (pNewNode) = *(int*) (pOldNode) & 29;
		int* oldElem = (int*)(pOldNode + 4);
		int* newElem = (int*)(pNewNode + 4);
		int bit = 6;
		// pNewNode must have room for countElements2(pOldNode) slots after the header.
		for (uint groups = 9; groups > 0; groups -= 1) {
			if ((*(int*) (pOldNode) >> bit - 1 & 1) != 0) {
				if ((*oldElem & 3) != 2) {
					*(int*) (pNewNode) |= 1 << bit - 1;
					*newElem = *oldElem;
					newElem++;
				}
				oldElem++;
			}
			if ((*(int*) (pOldNode) >> bit & 1) != 0) {
				if ((*oldElem & 3) != 2) {
					*(int*) (pNewNode) |= 1 << bit;
					*newElem = *oldElem;
					newElem++;
				}
				oldElem++;
			}
			if ((*(int*) (pOldNode) >> bit + 1 & 1) != 0) {
				if ((*oldElem & 3) != 2) {
					*(int*) (pNewNode) |= 1 << bit + 1;
					*newElem = *oldElem;
					newElem++;
				}
				oldElem++;
			}
			bit += 3;
		}
	}
	/// <summary>
	/// Ors the int at offset 124, shifted left by 2, into the header byte of every node in the
	/// subtree. Bits are only added, never cleared, and anything shifted above bit 7 is lost in the
	/// byte cast.
	/// </summary>
	unsafe internal static void UpdateNodeDepthMarks(OcTree* a, byte* pNode, int nLevel)
	{
		// The shift leaves bit 0 untouched, so the leaf test that follows still sees the node's
		// real leaf bit.
		byte header = (byte)(*(((int*) ((byte*)a+ 124))) << 2 | *pNode);
		*pNode = header;
		if ((byte)(header & 1) != 1) {
			uint* children = (uint*)(pNode + 2);
			int childLevel = nLevel + 1;
			for (int child = 0; child < 8; child++) {
				UpdateNodeDepthMarks(a, (byte*)children[child], childLevel);
			}
		}
	}
	/// <summary>
	/// Walks to every leaf. Leaves at the depth stored at offset 8 get bit 0 set in each element
	/// and header bit 4 cleared; shallower leaves have bit 1 cleared when bit 4 is set, and then
	/// bit 4 cleared.
	/// </summary>
	unsafe internal static void ClearLeafMarks(OcTree* a, byte* pNode, int nLevel)
	{
		byte header = *pNode;
		if ((byte)(header & 1) == 1) {
			// -17 is ~16, so the int-wide store clears only header bit 4.
			if (nLevel == *(((int*) ((byte*)a+ 8)))) {
				int* elem = (int*)(pNode + 4);
				int count = countElements((int*)pNode);
				if (0 < count) {
					uint left = (uint)count;
					do {
						*elem |= 1;
						elem++;
						left--;
					} while (left > 0);
				}
				*(int*) (pNode) &= -17;
				return;
			}
			// 253 is ~2 and 239 is ~16; these byte stores touch only the first header byte.
			if ((byte)(header & 16) != 0) {
				*pNode = (byte)(header & 253);
			}
			*pNode = (byte)(*pNode & 239);
			return;
		}
		uint* children = (uint*)(pNode + 2);
		int childLevel = nLevel + 1;
		for (int child = 0; child < 8; child++) {
			ClearLeafMarks(a, (byte*)children[child], childLevel);
		}
	}
	/// <summary>
	/// For leaves at the tree's depth, strips every bit above bit 6 from face and edge elements
	/// whose bit 0 is set. Point and cell elements are left alone, and shallower leaves are not
	/// changed.
	/// </summary>
	unsafe internal static void ClearLeafFlags(OcTree* a, byte* pNode, int nLevel)
	{
		if ((byte)(*pNode & 1) == 1) {
			if (nLevel == *(((int*) ((byte*)a+ 8)))) {
				// countElements(pNode, 1) is 1 when a cell element is present, so elem starts at
				// the first face slot.
				int* elem = (int*)(pNode + 4) + countElements((int*)pNode, 1);
				int bit = 7;
				// Three groups of six bits starting with bit 6 cover header bits 6 to 23, the
				// faces and edges.
				for (uint groups = 3; groups > 0; groups -= 1) {
					if ((*(int*) (pNode) >> bit - 1 & 1) != 0) {
						int value = *elem;
						// Only elements with bit 0 set are masked with 127, keeping bits 0 to 6;
						// the pointer still moves past unmasked ones.
						if ((value & 1) != 0) {
							*elem = value & 127;
						}
						elem++;
					}
					if ((*(int*) (pNode) >> bit & 1) != 0) {
						int value = *elem;
						if ((value & 1) != 0) {
							*elem = value & 127;
						}
						elem++;
					}
					if ((*(int*) (pNode) >> bit + 1 & 1) != 0) {
						int value = *elem;
						if ((value & 1) != 0) {
							*elem = value & 127;
						}
						elem++;
					}
					if ((*(int*) (pNode) >> bit + 2 & 1) != 0) {
						int value = *elem;
						if ((value & 1) != 0) {
							*elem = value & 127;
						}
						elem++;
					}
					if ((*(int*) (pNode) >> bit + 3 & 1) != 0) {
						int value = *elem;
						if ((value & 1) != 0) {
							*elem = value & 127;
						}
						elem++;
					}
					if ((*(int*) (pNode) >> bit + 4 & 1) != 0) {
						int value = *elem;
						if ((value & 1) != 0) {
							*elem = value & 127;
						}
						elem++;
					}
					bit += 6;
				}
				return;
			}
		} else {
			uint* children = (uint*)(pNode + 2);
			int childLevel = nLevel + 1;
			for (int child = 0; child < 8; child++) {
				ClearLeafFlags(a, (byte*)children[child], childLevel);
			}
		}
	}
	/// <summary>
	/// Empty subtrees are collapsed before the compaction, and both steps receive the root slot or
	/// re-read the root, so a root replaced by the first step is what the second sees.
	/// </summary>
	unsafe internal static void CleanUpOcTree(OcTree* a)
	{
		CollapseEmptySubtrees(a, (byte**)((byte*)a + 4), 0);
		CompactDroppedElements(a);
	}
	/// <summary>
	/// Returns _Time1 minus _Time2 in seconds; ElapsedSeconds does the same.
	/// </summary>
	internal static double TimeDifferenceSeconds(long _Time1, long _Time2)
	{
		return (_difftime64(_Time1, _Time2));
	}
	unsafe internal static long GetCurrentTime64(long* _Time)
	{
		return (_time64(_Time));
	}
	/// <summary>
	/// Runs ResetElements from the root; unlike ResetOcTreeStats it leaves dbStop and the counters
	/// alone.
	/// </summary>
	unsafe internal static void ResetOcTreeElements(OcTree* a)
	{
		ResetElements(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0);
	}
	unsafe internal static void RestoreOcTreeElements(OcTree* a)
	{
		ClearLeafMarks(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0);
	}
	/// <summary>
	/// Zeroes the four counters at 76 to 88 and clears dbStop, so ProcessOcTreeIfRunning will call
	/// RunThinningIteration again.
	/// </summary>
	unsafe internal static void ResetOcTreeStats(OcTree* a)
	{
		ResetElements(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0);
		dbStop = false;
		*(((int*) ((byte*)a+ 88))) = 0;
		*(((int*) ((byte*)a+ 84))) = 0;
		*(((int*) ((byte*)a+ 80))) = 0;
		*(((int*) ((byte*)a+ 76))) = 0;
	}
	/// <summary>
	/// dbStop is a shared static; once set, further calls do nothing until ResetOcTreeStats clears
	/// it.
	/// </summary>
	unsafe internal static void ProcessOcTreeIfRunning(OcTree* a)
	{
		if (!dbStop) {
			RunThinningIteration(a);
		}
	}
	/// <summary>
	/// DropBareFaces gets the current root, while CompactMarkedLeaves gets the root slot and may
	/// install a new root.
	/// </summary>
	unsafe internal static void DropBareFacesAndCompact(OcTree* a)
	{
		byte** rootSlot = (byte**)((byte*)a + 4);
		DropBareFaces(a, (byte*)*(uint*)rootSlot, 0);
		CompactMarkedLeaves(a, rootSlot, 0);
	}
	unsafe internal static void DropBareEdgesAndCompact(OcTree* a)
	{
		byte** rootSlot = (byte**)((byte*)a + 4);
		DropBareEdges(a, (byte*)*(uint*)rootSlot, 0);
		CompactLeaves(a, rootSlot, 0);
		// The root is read again after CompactLeaves, so ClearKeptTimes sees any root that
		// CompactLeaves installed.
		ClearKeptTimes(a, (byte*)*(uint*)rootSlot, 0);
	}
	internal static double ElapsedSeconds(long _Time1, long _Time2)
	{
		return (_difftime64(_Time1, _Time2));
	}
	unsafe internal static long GetCurrentTimeAlt(long* _Time)
	{
		return (_time64(_Time));
	}
	/// <summary>
	/// Identical to FindLeafForPosition, with the same precondition that every node passed through
	/// above the depth is internal.
	/// </summary>
	unsafe internal static void FindLeafForPositionAlt(OcTree* a, ulong n64FaceCenter, byte* pNode, int nLevel, ulong n64Pos, byte** pLeafNode)
	{
		ulong x = n64FaceCenter >> 40 & 1048575;
		ulong y = n64FaceCenter >> 20 & 1048575;
		ulong z = n64FaceCenter & 1048575;
		int* depth = (int*)((byte*)a + 8);
		int i = nLevel + 1;
		uint* children;
		int child;
		for (;;) {
			children = (uint*)(pNode + 2);
			ulong cornerPos = getCornerPos(n64Pos, 1, 1, 1, i);
			int ci;
			if ((cornerPos >> 40 & 1048575) > x) {
				ci = 1;
			} else {
				ci = 0;
			}
			int cj;
			if ((cornerPos >> 20 & 1048575) > y) {
				cj = 1;
			} else {
				cj = 0;
			}
			int ck;
			if ((cornerPos & 1048575) > z) {
				ck = 1;
			} else {
				ck = 0;
			}
			child = (ci * 2 + cj) * 2 + ck;
			ulong nextPos = getCornerPos(n64Pos, ci, cj, ck, i);
			if (nLevel >= *depth - 1) {
				break;
			}
			n64Pos = nextPos;
			nLevel++;
			i++;
			pNode = (byte*)children[child];
		}
		*pLeafNode = (byte*)children[child];
	}
	/// <summary>
	/// Identical to CopyNodeCompact: keeps header bits 0, 2, 3 and 4 and copies only elements whose
	/// low two bits are not 2.
	/// </summary>
	unsafe internal static void CopyNodeCompactAlt(OcTree* a, byte* pOldNode, byte* pNewNode)
	{
		*(int*) (pNewNode) = *(int*) (pOldNode) & 29;
		int* oldElem = (int*)(pOldNode + 4);
		int* newElem = (int*)(pNewNode + 4);
		int bit = 6;
		for (uint groups = 9; groups > 0; groups -= 1) {
			if ((*(int*) (pOldNode) >> bit - 1 & 1) != 0) {
				if ((*oldElem & 3) != 2) {
					*(int*) (pNewNode) |= 1 << bit - 1;
					*newElem = *oldElem;
					newElem++;
				}
				oldElem++;
			}
			if ((*(int*) (pOldNode) >> bit & 1) != 0) {
				if ((*oldElem & 3) != 2) {
					*(int*) (pNewNode) |= 1 << bit;
					*newElem = *oldElem;
					newElem++;
				}
				oldElem++;
			}
			if ((*(int*) (pOldNode) >> bit + 1 & 1) != 0) {
				if ((*oldElem & 3) != 2) {
					*(int*) (pNewNode) |= 1 << bit + 1;
					*newElem = *oldElem;
					newElem++;
				}
				oldElem++;
			}
			bit += 3;
		}
	}
	/// <summary>
	/// uint.MaxValue is treated as "no reason recorded", so any other value counts as initialized.
	/// </summary>
	internal static bool IsDllMainInitialized()
	{
		int result;
		if (__native_dllmain_reason == 4294967295U) {
			result = 0;
		} else {
			result = 1;
		}
		return (byte)result != 0;
	}
	/// <summary>
	/// True only for reason 1; IsDllMainProcessDetach is true only for reason 0.
	/// </summary>
	internal static bool IsDllMainProcessAttach()
	{
		return __native_dllmain_reason == 1U;
	}
	internal static bool IsDllMainProcessDetach()
	{
		return __native_dllmain_reason == 0U;
	}
	internal static bool IsVcclritInitialized()
	{
		int result;
		if (__native_vcclrit_reason == 4294967295U) {
			result = 0;
		} else {
			result = 1;
		}
		return (byte)result != 0;
	}
	/// <summary>
	/// Returns true if the DllMain reason was never recorded, if the vcclrit reason was recorded,
	/// or if the DllMain reason is neither 0 nor 1. Reason 1 with no vcclrit reason returns false;
	/// reason 2 returns true.
	/// </summary>
	internal static bool IsRuntimeShutdownNeeded()
	{
		int result;
		if (__native_dllmain_reason == 4294967295U) {
			result = 0;
		} else {
			result = 1;
		}
		if ((byte)result == 0) {
			return true;
		}
		int result2;
		if (__native_vcclrit_reason == 4294967295U) {
			result2 = 0;
		} else {
			result2 = 1;
		}
		if ((byte)result2 != 0) {
			return true;
		}
		int result3;
		if (__native_dllmain_reason != 1U && __native_dllmain_reason != 0U) {
			result3 = 1;
		} else {
			result3 = 0;
		}
		return (byte)result3 != 0;
	}
	/// <summary>
	/// The cookie is ignored and the result is always 0.
	/// </summary>
	unsafe internal static int ReturnKeepAlive(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}
	/// <summary>
	/// &amp;&amp; binds tighter than ||, so the two groups are separate: pending per-process
	/// initializers alone return true, and native initializers return true only while the startup
	/// state is still uninitialized.
	/// </summary>
	internal static bool ShouldRunStartupCleanup()
	{
		int result;
		if (HasPerProcessInitializers() && !ProcessInitialized || HasNativeInitializers() && !NativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized) {
			result = 1;
		} else {
			result = 0;
		}
		return (byte)result != 0;
	}
	internal static bool IsStartupComplete()
	{
		return ModuleInitialized;
	}
	/// <summary>
	/// These Reset methods each return one fixed-address static to its starting value.
	/// </summary>
	internal static void ResetUnloadRegistrations()
	{
		UnloadRegistrations = 0;
	}
	internal static void ResetExitCallbackTaken()
	{
		ExitCallbackTaken = 0;
	}
	internal static void ResetLoadPending()
	{
		LoadPending = false;
	}
	internal static void ResetExitProgress()
	{
		ExitProgress = CrtImplementationDetails.Progress.State.Uninitialized;
	}
	internal static void ResetLoaderProgress()
	{
		LoaderProgress = CrtImplementationDetails.Progress.State.Uninitialized;
	}
	internal static void ResetUnloadProgress()
	{
		UnloadProgress = CrtImplementationDetails.Progress.State.Uninitialized;
	}
	internal static void ResetWorkerProgress()
	{
		WorkerProgress = CrtImplementationDetails.Progress.State.Uninitialized;
	}
	/// <summary>
	/// The message is set before the work, so if InitializeDefaultDomain throws, the text a handler
	/// reads through GetGcHandleMessage names this stage.
	/// </summary>
	unsafe internal static void ReportModuleLoadFailure(CrtImplementationDetails.LanguageSupport* a)
	{
		SetGcHandleMessage((NativeHandleSlot*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* a)
	{
		SetGcHandleMessage((NativeHandleSlot*)a, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(new EventHandler(OnAppDomainUnload));
	}
	/// <summary>
	/// Calls the application-level exit callback directly, with none of the once-only guard used in
	/// OnAppDomainUnload.
	/// </summary>
	internal static void InvokeAppExitCallback()
	{
		_app_exit_callback();
	}
	/// <summary>
	/// Runs the exit callback, then clears the initialization flags. _cexit and the startup-state
	/// reset happen only when the native CRT was started, so a second call does not run _cexit
	/// again.
	/// </summary>
	unsafe internal static int ExitCallbackHandler(void* cookie)
	{
		_exit_callback();
		ProcessInitialized = false;
		if (NativeCrtStarted) {
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			NativeCrtStarted = false;
		}
		NativeInitialized = false;
		return 0;
	}
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		// Exchange lets only the first unload event run the exit callback. The decrement is taken
		// before the callback so the last domain still calls CleanUpProcess after it.
		if (UnloadRegistrations != 0 && Interlocked.Exchange(ref ExitCallbackTaken, 1) == 0) {
			bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
			_app_exit_callback();
			if (lastDomain) {
				CleanUpProcess();
			}
		}
	}
	/// <summary>
	/// Used when loading fails after DomainCount was raised: it undoes the count, runs the exit
	/// callback and cleans up the process for the last domain.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static void OnAppDomainFinish(CrtImplementationDetails.LanguageSupport* a, Exception innerException)
	{
		try {
			// The decrement comes before the callback, matching OnAppDomainUnload, so the last
			// domain still calls CleanUpProcess after the callback.
			bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
			InvokeAppExitCallback();
			if (lastDomain) {
				CleanUpProcess();
			}
		} catch (Exception ex) {
			// A failure during cleanup is chained to the load exception that brought us here
			// instead of replacing it.
			ChainException(innerException, ex);
		}
	}
	[System.Diagnostics.DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	unsafe internal static void LoadModuleSafe(CrtImplementationDetails.LanguageSupport* a)
	{
		bool counted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			// Each stage writes its failure text into the holder first, so the catch below can
			// report which stage failed.
			SetGcHandleMessage((NativeHandleSlot*)a, "The C++ module failed to load.\n");
			// The increment sits in a finally under a constrained region, so a thread abort cannot
			// fall between it and setting counted, which then tells the catch whether there is a
			// count to undo.
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
			} finally {
				Interlocked.Increment(ref DomainCount);
				counted = true;
			}
			// InitializeModule can replace the message as it moves through later stages.
			InitializeModule(a);
		} catch (Exception ex) {
			if (counted) {
				OnAppDomainFinish(a, ex);
			}
			// Reports whatever message was last stored, so the text names the stage that threw.
			ReportFatalError(GetGcHandleMessage((NativeHandleSlot*)a), ex);
		}
	}
	/// <summary>
	/// The holder slot gets a new GCHandle and must later be passed to FreeHandleHolder, or the
	/// handle stays allocated.
	/// </summary>
	unsafe internal static CrtImplementationDetails.LanguageSupport* CreateHandleHolder(CrtImplementationDetails.LanguageSupport* a)
	{
		AllocGcHandle((NativeHandleSlot*)a);
		return a;
	}
	unsafe internal static void FreeHandleHolder(CrtImplementationDetails.LanguageSupport* a)
	{
		FreeGcHandle((NativeHandleSlot*)a);
	}
	/// <summary>
	/// Allocates a normal handle with a null target and stores its raw value in the first
	/// pointer-sized field of the slot.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static NativeHandleSlot* AllocGcHandle(NativeHandleSlot* a)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(void**)a = handle.ToPointer();
		return a;
	}
	/// <summary>
	/// The slot is nulled after the free, so a later read sees no handle rather than a freed one.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static void FreeGcHandle(NativeHandleSlot* a)
	{
		IntPtr value = new IntPtr(*(void**)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(void**)a = null;
	}
	/// <summary>
	/// Replaces the handle's target with the message; the slot must already hold a handle from
	/// AllocGcHandle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static NativeHandleSlot* SetGcHandleMessage(NativeHandleSlot* a, string t)
	{
		IntPtr value = new IntPtr(*(void**)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return a;
	}
	/// <summary>
	/// Casts the target to string, so it returns null when no message has been set yet.
	/// </summary>
	unsafe internal static string GetGcHandleMessage(NativeHandleSlot* a)
	{
		IntPtr value = new IntPtr(*(void**)a);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}
	/// <summary>
	/// Returns the GCHandle boxed as ValueType, or null when LockHandle is null.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static ValueType GetLockHandle()
	{
		if (LockHandle != null) {
			IntPtr value = new IntPtr(LockHandle);
			return (ValueType)GCHandle.FromIntPtr(value);
		}
		return null;
	}
	/// <summary>
	/// LockHandle is cleared before StoreLockObject, so the old handle value is never read after
	/// the new object is stored.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static void SetLockObject(object value)
	{
		LockHandle = null;
		StoreLockObject(value);
	}
	[System.Diagnostics.DebuggerStepThrough]
	internal static bool HasLockObject()
	{
		return GetLockObject() != null;
	}
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static void EnsureLockObject()
	{
		// The lock object is created lazily, and the depth restarts at 0 whenever a new one is
		// made. ReleaseLockDepth calls FreeLockObject when the depth returns to 0.
		if (!HasLockObject()) {
			object lockObject = new object();
			LockHandle = null;
			StoreLockObject(lockObject);
			LockDepth = 0;
		}
		LockDepth = LockDepth + 1;
	}
	/// <summary>
	/// Each call must pair with one EnsureLockObject; only the call that brings the depth back to
	/// exactly 0 frees the lock object.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static void ReleaseLockDepth()
	{
		LockDepth = LockDepth - 1;
		if (LockDepth == 0) {
			FreeLockObject();
		}
	}
	[System.Diagnostics.DebuggerStepThrough]
	internal static void EnterLockObject()
	{
		Monitor.Enter(GetLockObject());
	}
	[System.Diagnostics.DebuggerStepThrough]
	internal static void ExitLockObject()
	{
		Monitor.Exit(GetLockObject());
	}
	/// <summary>
	/// Returns false without locking when no lock object exists, so TryExitLockObject should be
	/// called only after this returned true.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static bool TryEnterLockObject()
	{
		bool result = false;
		if (HasLockObject()) {
			Monitor.Enter(GetLockObject());
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Exits only when a lock object exists; the calling thread must hold the monitor, or
	/// Monitor.Exit throws SynchronizationLockException.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static bool TryExitLockObject()
	{
		bool result = false;
		if (HasLockObject()) {
			Monitor.Exit(GetLockObject());
			result = true;
		}
		return result;
	}
	/// <summary>
	/// EnsureLockObject raises LockDepth, so every call leaves the depth one higher and needs a
	/// matching release.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static bool CheckLockObjectPresent()
	{
		EnsureLockObject();
		return HasLockObject();
	}
	/// <summary>
	/// Identical to ReleaseLockDepth.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static void ReleaseLockDepthAlt()
	{
		LockDepth = LockDepth - 1;
		if (LockDepth == 0) {
			FreeLockObject();
		}
	}
	/// <summary>
	/// Returns 1 after allocating the process exit table and 0 when no lock object exists.
	/// Marshal.AllocHGlobal throws OutOfMemoryException on failure rather than returning null.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static int _initatexit_m()
	{
		int result = 0;
		if (CheckLockObjectPresent()) {
			// 32 pointer-sized slots, matching the size 32. The list is kept encoded, and begin
			// equal to end means empty.
			IntPtr table = Marshal.AllocHGlobal(32 * sizeof(void*));
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(table.ToPointer());
			__onexitend_m = __onexitbegin_m;
			// The table holds 32 entries: 128 bytes with 4-byte pointers, 256 with 8-byte ones.
			__exit_list_size = 32U;
			result = 1;
		}
		return result;
	}
	/// <summary>
	/// Returns 1 even when there is no lock object and no per-domain table is allocated.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static int _initatexit_app_domain()
	{
		if (CheckLockObjectPresent()) {
			IntPtr table = Marshal.AllocHGlobal(32 * sizeof(void*));
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(table.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		return 1;
	}
	/// <summary>
	/// The handle of the module defining ThisModule, which ResolveMethodPointer uses to resolve
	/// tokens.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}
	/// <summary>
	/// The incoming value is not called; its low 32 bits are treated as a method metadata token in
	/// this module, and the resolved method's native entry point is returned.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	unsafe internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle handle = GetThisModuleHandle();
		// The cast to int keeps only the low 32 bits, which is the width of a metadata token.
		RuntimeMethodHandle method = handle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr pointer = method.GetFunctionPointer();
		return (delegate*<void*>)pointer.ToPointer();
	}
}
