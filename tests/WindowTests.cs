using Xunit;

// The main window's rules: trampolines reach their handlers, dragging turns the view, and the
// module start-up counts and runs the exit callbacks.
public unsafe class WindowTests
{
    static bool exitCallbackRan;
    static void ExitCallback() { exitCallbackRan = true; }

    [Fact]
    public void TrampolinesFindTheFrameThroughTheParentsUserData()
    {
        GLWindow* view = TestData.ViewOf(TestData.Block);
        MainFrm* frm = (MainFrm*)Crt.zalloc(92);
        *(uint*)((byte*)frm + 48) = (uint)view;
        Fl_Widget* window = (Fl_Widget*)Crt.zalloc(128);
        Module1.WidgetSetUserData(window, frm);
        Fl_Widget* nine = (Fl_Widget*)Crt.zalloc(76);
        Fl_Widget* toggle = (Fl_Widget*)Crt.zalloc(76);
        *(uint*)((byte*)nine + 4) = (uint)window;
        *(uint*)((byte*)toggle + 4) = (uint)window;
        Module1.WidgetSetCallback(nine, &Module1.cb_StepNine, null);
        Module1.WidgetSetCallback(toggle, &Module1.cb_Toggle, (void*)114);

        Module1.dbStop = true;
        *(int*)((byte*)TestData.Tree(view) + 80) = 7;
        Module1.DispatchCallback(nine, null);
        Assert.False(Module1.dbStop);
        Assert.Equal(0, *(int*)((byte*)TestData.Tree(view) + 80));

        Assert.Equal(1, *((sbyte*)TestData.Tree(view) + 114));
        Module1.DispatchCallback(toggle, null);
        Assert.Equal(0, *((sbyte*)TestData.Tree(view) + 114));
    }

    [Fact]
    public void DraggingTurnsTheViewAboutTheScreenAxesAndZooms()
    {
        GLWindow* view = Module1.CreateGLWindow(0, 0, 100, 100);
        Module1.aim = 100; Module1.aio = 100; Module1.ain = 0x01000000;
        Assert.Equal(1, Module1.GLWindowHandle(view, 1));
        Module1.aim = 280;
        Assert.Equal(1, Module1.GLWindowHandle(view, 5));
        float* nx = stackalloc float[3];
        float* ny = stackalloc float[3];
        Module1.NormalizeVectorPair(view, nx, ny);
        Assert.Equal(0, nx[0], 4); Assert.Equal(0, nx[1], 4); Assert.Equal(1, nx[2], 4);
        Assert.Equal(1, ny[1], 4);

        Module1.ain = 0x04000000;
        Module1.aio = 200;
        Module1.GLWindowHandle(view, 5);
        Assert.True(*(float*)((byte*)view + 164) > 6);
    }

    [Fact]
    public void StartUpCountsTheModuleAndExitRunsTheRegisteredCallbacks()
    {
        e.LanguageSupport* a = Module1.CreateHandleHolder((e.LanguageSupport*)Crt.zalloc(8));
        int before = Module1.ahu;
        Module1.LoadModuleSafe(a);
        Module1.FreeHandleHolder(a);
        Assert.Equal(before + 1, Module1.ahu);
        Assert.True(Module1.ahs && Module1.ahr && Module1.aic);
        Module1._atexit_m_appdomain(&ExitCallback);

        Module1.OnAppDomainUnload(null, null);
        Assert.True(exitCallbackRan);
        Assert.Equal(before, Module1.ahu);
        Assert.False(Module1.aic);
    }
}
