/*
 * Declares the program's native entry points in one static table: libc string, number and math
 * routines, OpenGL and GLU drawing calls, FLTK widget calls reached through the fltkglue library,
 * and C++ runtime helpers from the MSVCP80 and MSVCR80 libraries. Extern members are resolved by
 * P/Invoke on first call, so a missing library or export shows up then, as DllNotFoundException or
 * EntryPointNotFoundException, and not when the class loads. The memory and stream members have
 * bodies instead and pass their arguments unchanged to Crt. Any block or _iobuf handle they hand
 * out belongs to Crt and must go back through these same members.
 */
using System.Runtime.CompilerServices;
using System.Security;
using System.Runtime.InteropServices;

#pragma warning disable 109

internal unsafe partial class Module
{
	/// <summary>
	/// The native members: C functions from libc, GL and GLU, FLTK through the glue, and the C++
	/// runtime's members bound to MSVCP80.dll, which no job calls; memory and files go to the
	/// C-runtime stand-in. Sizes travel as uint, so no size_t argument can exceed uint.MaxValue.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern void* memmove(void*  p0, void* p1, uint  p2);
	/// <summary>
	/// Extern members without an EntryPoint bind by their exact C# name, so renaming one, like this
	/// one, breaks the lookup at its first call; DestroyLockit undoes a ConstructLockit on the same
	/// storage.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void DestroyLockit(std._Lockit*  p0);
	/// <summary>
	/// Takes the caller's storage for the lock object as its first argument and returns a pointer
	/// of the same type; pass that storage to DestroyLockit once the guarded work is done.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern std._Lockit* ConstructLockit(std._Lockit*  p0, int  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void DestroyWidget(Fl_Widget*  p0);
	[SuppressUnmanagedCodeSecurity]
	public static void delete(void*  p0) { Crt.free(p0); }
	/// <summary>
	/// The @ prefix lets the C# keyword new serve as the method name; whatever Crt.malloc returns
	/// on failure is passed back as is, and no managed exception is raised here.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static void* @new(uint  p0) { return Crt.malloc(p0); }
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void ThrowStringLengthError(std._String_base*  p0);
	/// <summary>
	/// The __Cxx members bind by exact name to MSVCR80.dll exports; keep their names and argument
	/// order as declared.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCR80.dll")]
	public static extern void __CxxUnregisterExceptionObject(void*  p0, int  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCR80.dll")]
	public static extern void _CxxThrowException(void*  p0, _s__ThrowInfo*  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCR80.dll")]
	public static extern int __CxxRegisterExceptionObject(void*  p0, void* p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCR80.dll")]
	public static extern int __CxxQueryExceptionSize();
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCR80.dll")]
	public static extern int __CxxDetectRethrow(void*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCR80.dll")]
	public static extern int __CxxExceptionFilter(void*  p0, void* p1, int  p2, void* p3);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void ThrowStringRangeError(std._String_base*  p0);
	/// <summary>
	/// Counts bytes up to the first zero byte, excluding it, so p0 must point at a zero-terminated
	/// string; for the bytes of "abc" followed by zero it returns 3.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern uint strlen(sbyte*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern _Cvtvec _Getcvt();
	/// <summary>
	/// Uses the same Crt.free as delete, so in this table array and single-object frees behave the
	/// same.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static void DeleteArray(void*  p0) { Crt.free(p0); }
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void DestroyGlWindow(Fl_Gl_Window* p0);
	/// <summary>
	/// EntryPoint maps this overload to the glue's ConstructWindowAt export. That lets it share the
	/// C# name with the ConstructWindow overload that binds by name and takes no position; here p1
	/// to p4 are position and size in FLTK's x, y, width, height order, and p5 is the label.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue", EntryPoint = "ConstructWindowAt")]
	public static extern Fl_Window* ConstructWindow(Fl_Window* p0, int  p1, int  p2, int  p3, int  p4, sbyte*  p5);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void InitGlWindow(Fl_Gl_Window*  p0);
	/// <summary>
	/// libc exit never returns, so statements after a call to it never run.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern void exit(int  p0);
	/// <summary>
	/// fopen, fseek, fread and fclose pass their arguments unchanged to Crt; a handle from fopen or
	/// OpenFile is Crt's and must stay with the Crt-backed members.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static int fclose(_iobuf*  p0) { return Crt.fclose(p0); }
	[SuppressUnmanagedCodeSecurity]
	public static int fseek(_iobuf*  p0, int  p1, int  p2) { return Crt.fseek(p0, p1, p2); }
	[SuppressUnmanagedCodeSecurity]
	public static uint fread(void*  p0, uint  p1, uint  p2, _iobuf*  p3) { return Crt.fread(p0, p1, p2, p3); }
	[SuppressUnmanagedCodeSecurity]
	public static _iobuf* fopen(sbyte*  p0, sbyte* p1) { return Crt.fopen(p0, p1); }
	[SuppressUnmanagedCodeSecurity]
	public static void* NewArray(uint  p0) { return Crt.malloc(p0); }
	/// <summary>
	/// Once GL_COLOR_MATERIAL is enabled through glEnable, the named material property follows the
	/// current glColor instead of glMaterial values.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glColorMaterial(uint  p0, uint  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glMaterialf(uint  p0, uint  p1, float  p2);
	/// <summary>
	/// p2 must point at as many floats as the named parameter takes, four for a colour, one for
	/// shininess.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glMaterialfv(uint  p0, uint  p1, float*  p2);
	/// <summary>
	/// A light position takes four floats; with w = 0 the light is directional, and the position is
	/// transformed by the modelview matrix current at this call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glLightfv(uint  p0, uint  p1, float*  p2);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glLightModeli(uint  p0, int  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glClearColor(float  p0, float  p1, float  p2, float  p3);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glLineWidth(float  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glShadeModel(uint  p0);
	/// <summary>
	/// glFrontFace decides which winding counts as front, and glCullFace then drops front or back
	/// faces only while GL_CULL_FACE is enabled.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glFrontFace(uint  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glDisable(uint  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glCullFace(uint  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glEnable(uint  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glDepthFunc(uint  p0);
	/// <summary>
	/// Multiplies the current matrix rather than replacing it, so glMatrixMode with GL_PROJECTION
	/// and glLoadIdentity must come first or the new projection stacks on the old one. The field of
	/// view is in degrees, and both near and far distances must be positive.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGLU.so.1")]
	public static extern void gluPerspective(double  p0, double  p1, double  p2, double  p3);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glLoadIdentity();
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glMatrixMode(uint  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glViewport(int  p0, int  p1, int  p2, int  p3);
	/// <summary>
	/// Closes the primitive opened by glBegin; between the two calls only vertex, normal, colour
	/// and material calls are valid.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glEnd();
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glVertex3f(float  p0, float  p1, float  p2);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glBegin(uint  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glPointSize(float  p0);
	/// <summary>
	/// Pops the stack of the matrix mode current at this call; each glPushMatrix needs one matching
	/// pop, or the stack overflows or underflows.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glPopMatrix();
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glBlendFunc(uint  p0, uint  p1);
	/// <summary>
	/// Reads 16 floats in column-major order, so the translation sits in elements 12, 13 and 14.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glMultMatrixf(float*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glTranslatef(float  p0, float  p1, float  p2);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glPolygonMode(uint  p0, uint  p1);
	/// <summary>
	/// Takes nine doubles: eye position, point looked at, then the up vector. The up vector must
	/// not be parallel to the viewing direction, or the view is undefined.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGLU.so.1")]
	public static extern void gluLookAt(double  p0, double  p1, double  p2, double  p3, double  p4, double  p5, double  p6, double  p7, double  p8);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glPushMatrix();
	/// <summary>
	/// p0 is a bitmask; clearing colour and depth in one call means passing both bits ORed
	/// together.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glClear(uint  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void ClearStreamState(std.ios_base* p0, int  p1, bool  p2);
	/// <summary>
	/// LockMutex and UnlockMutex must be paired on a mutex built by ConstructMutex, and
	/// DestroyMutex may run only after the last unlock.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void LockMutex(std._Mutex*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void UnlockMutex(std._Mutex*  p0);
	/// <summary>
	/// p1 must hold as many floats as the query returns: 16 for a matrix, 4 for a colour.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glGetFloatv(uint  p0, float*  p1);
	/// <summary>
	/// The angle is in degrees, about the axis (p1, p2, p3), and it composes with the current
	/// matrix.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glRotatef(float  p0, float  p1, float  p2, float  p3);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern int SelectGlVisual(int  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern int HandleWindowEvent(Fl_Window* p0, int  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void DestroyLocinfo(std._Locinfo*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern std._Locinfo* ConstructLocinfo(std._Locinfo* p0, sbyte*  p1);
	/// <summary>
	/// MarshalAs U1 reads the result as a one-byte C++ bool; default marshalling would read a
	/// four-byte value and could take stray upper bytes as true.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")][return: MarshalAs(UnmanagedType.U1)]
	public static extern bool UncaughtException();
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void RegisterFacet(std.locale.facet* p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern bad_cast* ConstructBadCast(bad_cast*  p0, sbyte*  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern std.locale.facet* GetFacet(std.locale*  p0, uint  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void DestroyException(exception*  p0);
	/// <summary>
	/// This overload copies from the exception at p1 into the storage at p0; the one-argument
	/// overload below builds a default exception.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern exception* ConstructException(exception*  p0, exception*  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern exception* ConstructException(exception*  p0);
	/// <summary>
	/// Returns libc's own static structure, which a later localeconv or setlocale call can
	/// overwrite; copy any field that must persist.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern lconv* localeconv();
	/// <summary>
	/// Scans at most p2 bytes for the byte value of p1 and returns null when none matches.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern void* memchr(void*  p0, int  p1, uint  p2);
	/// <summary>
	/// Returns the length of the leading run of p0 that holds no byte of p1; for "ab,c" and "," it
	/// returns 2.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern uint strcspn(sbyte*  p0, sbyte*  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Window* ConstructWindow(Fl_Window* p0, int  p1, int  p2, sbyte*  p3);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void DestroyDoubleWindow(Fl_Double_Window* p0);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Menu_* ConstructMenu(Fl_Menu_* p0, int  p1, int  p2, int  p3, int  p4, sbyte*  p5);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern int RunEventLoop();
	/// <summary>
	/// EntryPoint keeps the C# name fl_file_chooser while binding to the glue export FileChooser.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue", EntryPoint = "FileChooser")]
	public static extern sbyte* fl_file_chooser(sbyte* p0, sbyte*  p1, sbyte*  p2, int  p3);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern int SetButtonValue(Fl_Button* p0, int  p1);
	/// <summary>
	/// libc strncpy writes no terminator when the source is p2 bytes or longer, and pads with zero
	/// bytes when it is shorter.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern sbyte* strncpy(sbyte*  p0, sbyte* p1, uint  p2);
	/// <summary>
	/// Searching for 0 returns a pointer to the terminator, not null.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern sbyte* strchr(sbyte* p0, int  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void DestroyMenu(Fl_Menu_* p0);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Group* CurrentGroup();
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Value_Slider* ConstructValueSlider(Fl_Value_Slider* p0, int  p1, int  p2, int  p3, int  p4, sbyte* p5);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void ActivateWidget(Fl_Widget*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void DeactivateWidget(Fl_Widget*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern int CheckEvents();
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Round_Button* ConstructRoundButton(Fl_Round_Button* p0, int  p1, int  p2, int  p3, int  p4, sbyte* p5);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Check_Button* ConstructCheckButton(Fl_Check_Button* p0, int  p1, int  p2, int  p3, int  p4, sbyte* p5);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void SetValuatorStep(Fl_Valuator* p0, double  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void EndGroup(Fl_Group* p0);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern int SetValuatorValue(Fl_Valuator* p0, double  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Value_Input* ConstructValueInput(Fl_Value_Input* p0, int  p1, int  p2, int  p3, int  p4, sbyte* p5);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Button* ConstructButton(Fl_Button* p0, int  p1, int  p2, int  p3, int  p4, sbyte* p5);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern Fl_Group* ConstructGroup(Fl_Group* p0, int  p1, int  p2, int  p3, int  p4, sbyte* p5);
	[SuppressUnmanagedCodeSecurity, DllImport("fltkglue")]
	public static extern void SetMenuItems(Fl_Menu_* p0, Fl_Menu_Item*  p1);
	/// <summary>
	/// fgets, fwrite, fgetc, setvbuf, fflush, ungetc, fputc, fgetpos and fsetpos all pass their
	/// arguments unchanged to Crt, so return codes and end-of-file signals follow Crt.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static sbyte* fgets(sbyte* p0, int  p1, _iobuf*  p2) { return Crt.fgets(p0, p1, p2); }
	[SuppressUnmanagedCodeSecurity]
	public static uint fwrite(void* p0, uint  p1, uint  p2, _iobuf*  p3) { return Crt.fwrite(p0, p1, p2, p3); }
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glVertex3fv(float*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glNormal3f(float  p0, float  p1, float  p2);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glColor4fv(float*  p0);
	[SuppressUnmanagedCodeSecurity]
	public static int fgetc(_iobuf*  p0) { return Crt.fgetc(p0); }
	/// <summary>
	/// An empty p1 matches at once and returns p0.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern sbyte* strstr(sbyte* p0, sbyte*  p1);
	[SuppressUnmanagedCodeSecurity]
	public static void* malloc(uint  p0) { return Crt.malloc(p0); }
	/// <summary>
	/// p0 must come from one of the Crt-backed allocators here, because the block is handed to
	/// Crt.realloc.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static void* realloc(void* p0, uint  p1) { return Crt.realloc(p0, p1); }
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern int strncmp(sbyte* p0, sbyte*  p1, uint  p2);
	[SuppressUnmanagedCodeSecurity]
	public static int ftell(_iobuf*  p0) { return Crt.ftell(p0); }
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glNormal3fv(float*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glColor3f(float  p0, float  p1, float  p2);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glColor3fv(float*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glNormal3d(double  p0, double  p1, double  p2);
	/// <summary>
	/// Scaling also scales normals, so lit surfaces turn darker or brighter unless normals are
	/// renormalized, for example with GL_NORMALIZE enabled.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libGL.so.1")]
	public static extern void glScalef(float  p0, float  p1, float  p2);
	/// <summary>
	/// Returns a value from 0 to libc's RAND_MAX, in a sequence that repeats on every run unless
	/// libc is seeded.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern int rand();
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern int clock();
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern _Ctypevec _Getctype();
	[SuppressUnmanagedCodeSecurity]
	public static void free(void*  p0) { Crt.free(p0); }
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void DestroyIosBase(std.ios_base*  p0);
	/// <summary>
	/// p1 is the character table from _Getctype; _Toupper takes the same table.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern int _Tolower(int  p0, _Ctypevec*  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern int _Toupper(int  p0, _Ctypevec*  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void DestroyMutex(std._Mutex*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern std.locale* ConstructLocale(std.locale*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern std._Mutex* ConstructMutex(std._Mutex* p0);
	[SuppressUnmanagedCodeSecurity]
	public static int setvbuf(_iobuf*  p0, sbyte* p1, int  p2, uint  p3) { return Crt.setvbuf(p0, p1, p2, p3); }
	[SuppressUnmanagedCodeSecurity]
	public static int fflush(_iobuf*  p0) { return Crt.fflush(p0); }
	[SuppressUnmanagedCodeSecurity]
	public static int ungetc(int  p0, _iobuf*  p1) { return Crt.ungetc(p0, p1); }
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void InitIosBase(std.ios_base*  p0);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCP80.dll")]
	public static extern void AddStandardStream(std.ios_base*  p0);
	[SuppressUnmanagedCodeSecurity]
	public static _iobuf* OpenFile(sbyte* p0, int  p1, int  p2) { return Crt.OpenFile(p0, p1, p2); }
	[SuppressUnmanagedCodeSecurity]
	public static int fputc(int  p0, _iobuf*  p1) { return Crt.fputc(p0, p1); }
	/// <summary>
	/// p1 points at a 64-bit position slot; fsetpos restores a value saved this way.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static int fgetpos(_iobuf*  p0, long*  p1) { return Crt.fgetpos(p0, p1); }
	[SuppressUnmanagedCodeSecurity]
	public static int fsetpos(_iobuf*  p0, long*  p1) { return Crt.fsetpos(p0, p1); }
	/// <summary>
	/// p0 must have room for both strings plus one terminator, because libc strcat appends without
	/// checking size.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern sbyte* strcat(sbyte* p0, sbyte*  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern double atof(sbyte*  p0);
	/// <summary>
	/// p1, when not null, receives the address where parsing stopped. With base 0 the prefix picks
	/// the base, so "0x1F" gives 31.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern uint strtoul(sbyte* p0, sbyte**  p1, int  p2);
	/// <summary>
	/// libc atoi reports no error: "abc" yields 0, and "12x" yields 12.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern int atoi(sbyte*  p0);
	/// <summary>
	/// The copy comes from Crt, so release it with free or delete from this table.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static sbyte* strdup(sbyte*  p0) { return Crt.strdup(p0); }
	/// <summary>
	/// Rounds toward negative infinity: floor(-2.5) is -3, not -2.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern double floor(double  p0);
	/// <summary>
	/// Returns a negative, zero or positive value as p0 sorts before, equal to or after p1,
	/// comparing bytes as unsigned.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, DllImport("libc")]
	public static extern int strcmp(sbyte* p0, sbyte*  p1);
	[SuppressUnmanagedCodeSecurity, DllImport("MSVCR80.dll")]
	public static extern uint _mainCRTStartup();
	
}
