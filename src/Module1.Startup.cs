using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
	// The C++/CLI module start-up state (an EXE records no DllMain or vcclrit reason).
	internal static uint __native_dllmain_reason = 4294967295U;
	internal static uint __native_vcclrit_reason = 4294967295U;
	internal static __enative_startup_state __native_startup_state;
	// ahr: per-process initialisers ran; aht: native initialisers ran; ahs: the module is
	// initialised; aic: the native CRT was initialised here and needs _cexit.
	internal static bool ahr;
	internal static bool aht;
	internal static bool ahs;
	internal static bool aic;
	// The number of domains using the module; aya runs when it drops to 0.
	internal static int ahu;
	// The process-wide exit table: encoded begin and end, and its capacity.
	unsafe internal static delegate*<void>* aih;
	unsafe internal static delegate*<void>* aii;
	internal static uint aig;

	internal static bool axf()
	{
		return false;
	}
	internal static bool axg()
	{
		return false;
	}
	/// <summary>
	/// The default domain's initialisation: its exit table.
	/// </summary>
	internal static void axj()
	{
		_initatexit_app_domain();
	}
	/// <summary>
	/// The module initialiser. Each stage leaves its own failure message in the handle first.
	/// </summary>
	unsafe internal static void axx(e.LanguageSupport* a)
	{
		ReportModuleLoadFailure(a);
		aic = true;
		SetGcHandleMessage((NativeHandleSlot*)a, "The C++ module failed to load during native initialization.\n");
		aht = true;
		SetGcHandleMessage((NativeHandleSlot*)a, "The C++ module failed to load during process initialization.\n");
		_initatexit_m();
		ahr = true;
		RegisterUnloadEvents(a);
		UnloadRegistrations = 1;
		ahs = true;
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
		RunExitTable(ref aih, ref aii);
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
	unsafe internal static void aya()
	{
		ExitCallbackHandler(null);
	}
	unsafe internal static void ayn(object value)
	{
		AppDomainHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}
	unsafe internal static object ayo()
	{
		if (AppDomainHandle == null) {
			return null;
		}
		return GCHandle.FromIntPtr(new IntPtr(AppDomainHandle)).Target;
	}
	unsafe internal static void ayp()
	{
		GCHandle.FromIntPtr(new IntPtr(AppDomainHandle)).Free();
		AppDomainHandle = null;
	}
}
