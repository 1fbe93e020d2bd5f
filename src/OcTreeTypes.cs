global using exception = std.exception;

// Native types of the program and of the libraries it was built with. Each is opaque memory
// reached through offsets; a size is given only where a value of the type is passed or kept.
internal struct OcTree { }
internal struct MemoryManager { }
internal struct GLWindow { }
internal struct MainFrm { }
internal struct NodeSlot { }
internal struct LevelSlot { }
internal struct EdgeNodeSlot { }
internal struct EdgeLevelSlot { }
internal struct NativeHandleSlot { }
internal struct AssignableRef { }
internal struct ReferenceSlot { }
internal struct StreamBuffer { }
internal struct OutputStream { internal struct sentry { } }
internal struct _EXCEPTION_POINTERS { }
internal struct _iobuf { }
internal struct Fl_Widget { }
internal struct Fl_Group { }
internal struct Fl_Window { }
internal struct Fl_Double_Window { }
internal struct Fl_Gl_Window { }
internal struct Fl_Button { }
internal struct Fl_Check_Button { }
internal struct Fl_Round_Button { }
internal struct Fl_Menu_ { }
internal struct Fl_Menu_Bar { }
internal struct Fl_Menu_Item { }
internal struct Fl_Valuator { }
internal struct Fl_Value_Slider { }
internal struct Fl_Value_Input { }

internal enum __enative_startup_state { __uninitialized }

namespace CrtImplementationDetails {
	internal struct LanguageSupport { }
	internal sealed class ThisModule { }
	internal static class Progress {
		internal enum State { Uninitialized }
	}
}

namespace std {
	internal struct exception { }
	internal struct logic_error { }
	internal struct runtime_error { }
	internal struct ios_base { }
}
