using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1 {
	// Fl::e_x, Fl::e_y and Fl::e_state of the event being handled, handed over by the glue.
	internal static int e_x;
	internal static int e_y;
	internal static int e_state;

	[DllImport("fltkglue")]
	public static extern unsafe void SetManagedEntries(delegate* unmanaged<void*, void*, void> callback, delegate* unmanaged<void*, void> draw, delegate* unmanaged<void*, int, int, int, int, int> handle);
	[DllImport("fltkglue")]
	public static extern void RedrawAll();

	// Widget callbacks: a widget's (or a menu item's) callback slot at +8 holds an index into this
	// table, and its user data at +12 is handed to the function.
	static readonly List<IntPtr> Callbacks = new List<IntPtr> { IntPtr.Zero };

	unsafe internal static void WidgetSetCallback(void* w, delegate*<Fl_Widget*, void*, void> cb, void* v)
	{
		*(((int*) ((byte*)w+ 8))) = Callbacks.Count;
		*(((uint*) ((byte*)w+ 12))) = (uint)v;
		Callbacks.Add((IntPtr)cb);
	}
	[UnmanagedCallersOnly]
	unsafe static void OnWidgetCallback(void* block, void* item)
	{
		DispatchCallback(block, item);
	}
	unsafe internal static void DispatchCallback(void* block, void* item)
	{
		byte* source = item != null ? (byte*)item : (byte*)block;
		int index = *(((int*) (source+ 8)));
		if (index > 0) {
			((delegate*<Fl_Widget*, void*, void>)Callbacks[index])((Fl_Widget*)block, (void*)*(((uint*) (source+ 12))));
		}
	}
	[UnmanagedCallersOnly]
	unsafe static void OnGlWindowDraw(void* block)
	{
		GLWindowDraw((GLWindow*)block);
	}
	[UnmanagedCallersOnly]
	unsafe static int OnGlWindowHandle(void* block, int e, int x, int y, int state)
	{
		e_x = x;
		e_y = y;
		e_state = state;
		return GLWindowHandle((GLWindow*)block, e);
	}

	internal static void RedrawWindow()
	{
		RedrawAll();
	}
	/// <summary>
	/// The GL state the view keeps: background, depth test, one light with two-sided lighting,
	/// colours as materials, and lighting left on for the draw wrappers.
	/// </summary>
	unsafe internal static void SetUpGlState(GLWindow* a)
	{
		float* light = stackalloc float[] { 1, 1, 2, 0 };
		float* specular = stackalloc float[] { 0.3f, 0.3f, 0.3f, 1 };
		glClearColor(0.15f, 0.15f, 0.2f, 1);
		glEnable(2929);
		glDepthFunc(515);
		glShadeModel(7425);
		// The light is set in eye space, before the model's rotation.
		glLoadIdentity();
		glLightfv(16384, 4611, light);
		glEnable(16384);
		glLightModeli(2898, 1);
		glColorMaterial(1032, 5634);
		glEnable(2903);
		glMaterialfv(1032, 4610, specular);
		glMaterialf(1032, 5633, 30);
		glFrontFace(2305);
		glCullFace(1029);
		glPolygonMode(1032, 6914);
		glEnable(2896);
	}

	// GLWindow: the Fl_Gl_Window part (0..151), the tree at 152, near and far at 156 and 160, the
	// camera distance at 164, the last mouse position at 168 and 172, the rotation at 200.
	unsafe internal static GLWindow* CreateGLWindow(int x, int y, int w, int h)
	{
		GLWindow* a = (GLWindow*)@new(264);
		ConstructWindow((Fl_Window*)a, x, y, w, h, null);
		InitGlWindow((Fl_Gl_Window*)a);
		*(((uint*) ((byte*)a+ 152))) = 0;
		*(((int*) ((byte*)a+ 156))) = 1;
		*(((int*) ((byte*)a+ 160))) = 100;
		*(((float*) ((byte*)a+ 164))) = 6;
		float* m = (float*)((byte*)a + 200);
		for (int n = 0; n < 16; n++) {
			m[n] = n % 5 == 0 ? 1 : 0;
		}
		EndGroup((Fl_Group*)a);
		return a;
	}
	/// <summary>
	/// The tree is drawn through the wrappers its display flags at 113..122 select.
	/// </summary>
	unsafe internal static void GLWindowDraw(GLWindow* a)
	{
		if (GlWindowIsValid((Fl_Gl_Window*)a) == 0) {
			ResizeGlView(a, WidgetWidth((Fl_Widget*)a), WidgetHeight((Fl_Widget*)a));
		}
		glClear(16640);
		glLoadIdentity();
		gluLookAt(0, 0, *(((float*) ((byte*)a+ 164))), 0, 0, 0, 0, 1, 0);
		glMultMatrixf((float*)((byte*)a + 200));
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)a+ 152)));
		if (tree != null) {
			DrawOcTreeByFlags(tree);
		}
		if (Module.Complex != null) {
			Module.DrawCellComplex(Module.Complex);
		}
	}
	/// <summary>
	/// Multiplies the rotation at 200 by a rotation of deg degrees about the unit axis (x, y, z),
	/// which is given in model space.
	/// </summary>
	unsafe internal static void RotateView(GLWindow* a, float deg, float* axis)
	{
		double t = deg * Math.PI / 180, c = Math.Cos(t), s = Math.Sin(t);
		double x = axis[0], y = axis[1], z = axis[2];
		double* r = stackalloc double[] {
			c + x * x * (1 - c), y * x * (1 - c) + z * s, z * x * (1 - c) - y * s,
			x * y * (1 - c) - z * s, c + y * y * (1 - c), z * y * (1 - c) + x * s,
			x * z * (1 - c) + y * s, y * z * (1 - c) - x * s, c + z * z * (1 - c) };
		float* m = (float*)((byte*)a + 200);
		float* old = stackalloc float[12];
		for (int n = 0; n < 12; n++) {
			old[n] = m[n];
		}
		for (int col = 0; col < 3; col++) {
			for (int row = 0; row < 3; row++) {
				m[col * 4 + row] = (float)(old[row] * r[col * 3] + old[4 + row] * r[col * 3 + 1] + old[8 + row] * r[col * 3 + 2]);
			}
		}
	}
	/// <summary>
	/// A drag with the left button turns the model about the screen's axes, a drag with another
	/// button moves the camera nearer or further; everything else is the window's.
	/// </summary>
	unsafe internal static int GLWindowHandle(GLWindow* a, int e)
	{
		int* last = (int*)((byte*)a + 168);
		if (e == 1) {
			last[0] = EventX();
			last[1] = EventY();
			return 1;
		}
		if (e == 5) {
			int dx = EventX() - last[0];
			int dy = EventY() - last[1];
			last[0] = EventX();
			last[1] = EventY();
			if (EventButton1() != 0) {
				float* nx = stackalloc float[3];
				float* ny = stackalloc float[3];
				NormalizeVectorPair(a, nx, ny);
				RotateView(a, dx * 0.5f, ny);
				RotateView(a, dy * 0.5f, nx);
			} else {
				float* dist = (float*)((byte*)a + 164);
				*dist = (float)(*dist * Math.Exp(dy * 0.01));
			}
			WidgetInvalidate((Fl_Widget*)a);
			return 1;
		}
		return HandleWindowEvent((Fl_Window*)a, e);
	}

	// MainFrm: the window at 0, the menu bar at 4, the step buttons at 8..44, the GLWindow at 48
	// and the display toggles at 52..88, each 4 bytes.
	unsafe internal static MainFrm* FrameOf(Fl_Widget* o)
	{
		return (MainFrm*)WidgetGetUserData((Fl_Widget*)WidgetParent(o));
	}
	unsafe internal static void cb_StepOne(Fl_Widget* o, void* v) { OnStepOneClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_StepTwo(Fl_Widget* o, void* v) { OnStepTwoClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_StepThree(Fl_Widget* o, void* v) { OnStepThreeClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_StepFour(Fl_Widget* o, void* v) { OnStepFourClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_StepFive(Fl_Widget* o, void* v) { OnStepFiveClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_StepSix(Fl_Widget* o, void* v) { OnStepSixClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_StepSeven(Fl_Widget* o, void* v) { OnStepSevenClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_StepEight(Fl_Widget* o, void* v) { OnStepEightClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_StepNine(Fl_Widget* o, void* v) { OnStepNineClicked(FrameOf(o), (Fl_Button*)o, v); }
	unsafe internal static void cb_DepthSpan(Fl_Widget* o, void* v) { OnDepthSpanClicked(FrameOf(o), (Fl_Button*)o, v); }
	/// <summary>
	/// A display toggle: its user data is the offset of its flag in the tree.
	/// </summary>
	unsafe internal static void cb_Toggle(Fl_Widget* o, void* v)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)(GLWindow*)*(((uint*) ((byte*)FrameOf(o)+ 48)))+ 152)));
		if (tree != null) {
			*(((sbyte*) ((byte*)tree+ (int)v))) = ButtonGetValue((Fl_Button*)o);
			RedrawWindow();
		}
	}
	/// <summary>
	/// The toggles show the flags of a newly loaded tree.
	/// </summary>
	unsafe static void SyncToggles(MainFrm* frm)
	{
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)(GLWindow*)*(((uint*) ((byte*)frm+ 48)))+ 152)));
		for (int n = 0; n < 10; n++) {
			SetButtonValue((Fl_Button*)*(((uint*) ((byte*)frm+ 52 + 4 * n))), tree != null ? *(((sbyte*) ((byte*)tree+ 113 + n))) : 0);
		}
	}
	/// <summary>
	/// The file menu's items: each asks for a file and hands it to its job; a cancelled chooser
	/// does nothing.
	/// </summary>
	unsafe internal static void cb_Open(Fl_Widget* o, void* v) { ChooseFileFor(FrameOf(o), "Open octree", 0); }
	unsafe internal static void cb_OpenVolume(Fl_Widget* o, void* v) { ChooseFileFor(FrameOf(o), "Open volume", 1); }
	unsafe internal static void cb_Save(Fl_Widget* o, void* v) { ChooseFileFor(FrameOf(o), "Save octree", 2); }
	unsafe internal static void cb_Export(Fl_Widget* o, void* v) { ChooseFileFor(FrameOf(o), "Export PLY", 3); }
	// Closing the main window ends the program.
	unsafe internal static void cb_Quit(Fl_Widget* o, void* v) { Environment.Exit(0); }
	unsafe static void ChooseFileFor(MainFrm* frm, string title, int job)
	{
		GLWindow* view = (GLWindow*)*(((uint*) ((byte*)frm+ 48)));
		sbyte* fname = fl_file_chooser(Crt.str(title), Crt.str(job == 1 ? "*.vol" : job == 3 ? "*.ply" : "*.oct"), null, 0);
		if (fname == null) {
			return;
		}
		switch (job) {
		case 0:
			OpenOcTreeFile(view, fname);
			SyncToggles(frm);
			break;
		case 1:
			OpenVolumeFile(view, fname);
			SyncToggles(frm);
			break;
		case 2:
			SaveOcTreeFile(view, fname);
			break;
		default:
			ExportOcTreeFile(view, fname);
			break;
		}
	}
	unsafe static void SetMenuItem(byte* item, string text, delegate*<Fl_Widget*, void*, void> cb, int flags)
	{
		*(((uint*) (item+ 0))) = text == null ? 0 : (uint)Crt.str(text);
		*(((int*) (item+ 4))) = 0;
		*(((int*) (item+ 8))) = 0;
		*(((int*) (item+ 12))) = 0;
		*(((int*) (item+ 16))) = flags;
		*(((int*) (item+ 20))) = 0;
		*(((int*) (item+ 24))) = 0;
		if (cb != null) {
			WidgetSetCallback(item, cb, null);
		}
	}
	/// <summary>
	/// The main window, built the way FLUID builds one: menu bar, the 3D view, a column of step
	/// buttons and the display toggles.
	/// </summary>
	unsafe internal static MainFrm* CreateMainFrm()
	{
		MainFrm* frm = (MainFrm*)@new(92);
		Fl_Double_Window* w = (Fl_Double_Window*)@new(128);
		ConstructWindow((Fl_Window*)w, 900, 640, Crt.str("Octree cell complex"));
		WidgetSetType((Fl_Widget*)w, 241);
		WidgetSetCallback(w, &cb_Quit, null);
		WidgetSetUserData((Fl_Widget*)w, frm);
		*(((uint*) frm)) = (uint)w;

		Fl_Menu_Bar* menu = (Fl_Menu_Bar*)@new(104);
		ConstructMenu((Fl_Menu_*)menu, 0, 0, 900, 25, null);
		byte* items = (byte*)@new(28 * 7);
		SetMenuItem(items, "&File", null, 64);
		SetMenuItem(items + 28, "Open...", &cb_Open, 0);
		SetMenuItem(items + 56, "Open volume...", &cb_OpenVolume, 0);
		SetMenuItem(items + 84, "Save...", &cb_Save, 0);
		SetMenuItem(items + 112, "Export...", &cb_Export, 0);
		SetMenuItem(items + 140, null, null, 0);
		SetMenuItem(items + 168, null, null, 0);
		SetMenuItems((Fl_Menu_*)menu, (Fl_Menu_Item*)items);
		*(((uint*) ((byte*)frm+ 4))) = (uint)menu;

		GLWindow* view = CreateGLWindow(0, 25, 690, 615);
		*(((uint*) ((byte*)frm+ 48))) = (uint)view;
		GroupSetResizable((Fl_Group*)w, (Fl_Widget*)view);

		string[] steps = { "Step one", "Step two", "Step three", "Step four", "Step five", "Step six", "Step seven", "Step eight", "Step nine", "Depth span" };
		delegate*<Fl_Widget*, void*, void>* handlers = stackalloc delegate*<Fl_Widget*, void*, void>[] {
			&cb_StepOne, &cb_StepTwo, &cb_StepThree, &cb_StepFour, &cb_StepFive,
			&cb_StepSix, &cb_StepSeven, &cb_StepEight, &cb_StepNine, &cb_DepthSpan };
		for (int n = 0; n < 10; n++) {
			Fl_Button* b = (Fl_Button*)@new(76);
			ConstructButton(b, 700, 35 + 28 * n, 190, 25, Crt.str(steps[n]));
			WidgetSetCallback(b, handlers[n], null);
			*(((uint*) ((byte*)frm+ 8 + 4 * n))) = (uint)b;
		}
		for (int n = 0; n < 10; n++) {
			Fl_Check_Button* b = (Fl_Check_Button*)@new(76);
			ConstructCheckButton(b, 700, 330 + 28 * n, 190, 25, Crt.str(DisplayFlagNames[n]));
			WidgetSetCallback(b, &cb_Toggle, (void*)(113 + n));
			*(((uint*) ((byte*)frm+ 52 + 4 * n))) = (uint)b;
		}
		EndGroup((Fl_Group*)w);
		SyncToggles(frm);
		return frm;
	}

	unsafe static MainFrm* mainFrame;

	/// <summary>
	/// The main window's tree is released when the module unloads, as a static object would be.
	/// </summary>
	unsafe static void ReleaseMainFrmTree()
	{
		GLWindow* view = (GLWindow*)*(((uint*) ((byte*)mainFrame+ 48)));
		OcTree* tree = (OcTree*)*(((uint*) ((byte*)view+ 152)));
		*(((uint*) ((byte*)view+ 152))) = 0;
		if (tree != null) {
			DisposeOcTree(tree, 1);
		}
	}

	static void Main()
	{
		unsafe {
			byte* support = stackalloc byte[8];
			CrtImplementationDetails.LanguageSupport* a = CreateHandleHolder((CrtImplementationDetails.LanguageSupport*)support);
			LoadModuleSafe(a);
			FreeHandleHolder(a);
			SetManagedEntries(&OnWidgetCallback, &OnGlWindowDraw, &OnGlWindowHandle);
			mainFrame = CreateMainFrm();
			_atexit_m_appdomain(&ReleaseMainFrmTree);
			DoubleWindowShow((Fl_Double_Window*)*(((uint*) mainFrame)));
			WindowShow(Module.CreateSkeletonPanel());
			RunEventLoop();
		}
	}
}
