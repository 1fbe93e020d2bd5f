using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
	// The C++/CLI module start-up state (an EXE records no DllMain or vcclrit reason).
	internal static uint __native_dllmain_reason = 4294967295U;
	internal static uint __native_vcclrit_reason = 4294967295U;
	internal static __enative_startup_state __native_startup_state;
	// ProcessInitialized: per-process initialisers ran; NativeInitialized: native initialisers ran;
	// ModuleInitialized: the module is initialised; NativeCrtStarted: the native CRT was
	// initialised here and needs _cexit.
	internal static bool ProcessInitialized;
	internal static bool NativeInitialized;
	internal static bool ModuleInitialized;
	internal static bool NativeCrtStarted;
	// The number of domains using the module; CleanUpProcess runs when it drops to 0.
	internal static int DomainCount;
	// The process-wide exit table: encoded begin and end, and its capacity.
	unsafe internal static delegate*<void>* __onexitbegin_m;
	unsafe internal static delegate*<void>* __onexitend_m;
	internal static uint __exit_list_size;

	internal static bool HasPerProcessInitializers()
	{
		return false;
	}
	internal static bool HasNativeInitializers()
	{
		return false;
	}
	/// <summary>
	/// The default domain's initialisation: its exit table.
	/// </summary>
	internal static void InitializeDefaultDomain()
	{
		_initatexit_app_domain();
	}
	/// <summary>
	/// The module initialiser. Each stage leaves its own failure message in the handle first.
	/// </summary>
	unsafe internal static void InitializeModule(CrtImplementationDetails.LanguageSupport* a)
	{
		ReportModuleLoadFailure(a);
		NativeCrtStarted = true;
		SetGcHandleMessage((NativeHandleSlot*)a, "The C++ module failed to load during native initialization.\n");
		NativeInitialized = true;
		SetGcHandleMessage((NativeHandleSlot*)a, "The C++ module failed to load during process initialization.\n");
		_initatexit_m();
		ProcessInitialized = true;
		RegisterUnloadEvents(a);
		UnloadRegistrations = 1;
		ModuleInitialized = true;
	}
	/// <summary>
	/// Runs the entries of an exit table from the last registered to the first, then frees it.
	/// </summary>
	unsafe static void RunExitTable(ref delegate*<void>* begin, ref delegate*<void>* end)
	{
		delegate*<void>* first = (delegate*<void>*)_decode_pointer(begin);
		delegate*<void>* last = (delegate*<void>*)_decode_pointer(end);
		if (first == null) {
			return;
		}
		begin = end = (delegate*<void>*)_encoded_null();
		while (--last >= first) {
			(*last)();
		}
		Marshal.FreeHGlobal((IntPtr)first);
	}
	unsafe internal static void _exit_callback()
	{
		RunExitTable(ref __onexitbegin_m, ref __onexitend_m);
	}
	unsafe internal static void _app_exit_callback()
	{
		RunExitTable(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
	}
	/// <summary>
	/// Registers a function to run when the domain unloads, growing the table when it is full.
	/// </summary>
	unsafe internal static void _atexit_m_appdomain(delegate*<void> func)
	{
		delegate*<void>* first = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
		delegate*<void>* last = (delegate*<void>*)_decode_pointer(__onexitend_app_domain);
		long count = last - first;
		if (count == __exit_list_size_app_domain) {
			__exit_list_size_app_domain *= 2;
			first = (delegate*<void>*)Marshal.ReAllocHGlobal((IntPtr)first, (IntPtr)(__exit_list_size_app_domain * sizeof(void*)));
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(first);
		}
		first[count] = func;
		__onexitend_app_domain = (delegate*<void>*)_encode_pointer(first + count + 1);
	}
	/// <summary>
	/// The final process clean-up once no domain uses the module.
	/// </summary>
	unsafe internal static void CleanUpProcess()
	{
		ExitCallbackHandler(null);
	}
	unsafe internal static void StoreLockObject(object value)
	{
		LockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}
	unsafe internal static object GetLockObject()
	{
		if (LockHandle == null) {
			return null;
		}
		return GCHandle.FromIntPtr(new IntPtr(LockHandle)).Target;
	}
	unsafe internal static void FreeLockObject()
	{
		GCHandle.FromIntPtr(new IntPtr(LockHandle)).Free();
		LockHandle = null;
	}
}
