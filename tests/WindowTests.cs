/*
 * Covers construction of the main window and the skeleton panel, checked by reading widget
 * pointers from their blocks. It also renders frames through the view and reads them back with
 * glReadPixels, drives the view's event handler by setting the module's FLTK event statics, and
 * checks module start-up and unload through their counters and flags. Slot, a 32-bit read at a
 * byte offset, is shared with the step tests.
 */
using System.Runtime.InteropServices;
using Xunit;

// The main window: start, display toggles, dragging the view, and the module start-up and exit.
public unsafe class WindowTests
{
    /// <summary>
    /// Set only by ExitCallback, which is registered for unload so that the test can see the
    /// callback ran.
    /// </summary>
    static bool exitCallbackRan;
    static void ExitCallback() { exitCallbackRan = true; }

    [DllImport("libGL.so.1")]
    static extern void glReadPixels(int x, int y, int w, int h, uint format, uint type, byte* data);

    /// <summary>
    /// Pointers in these blocks are stored as 32-bit values, so the word is read as uint.
    /// </summary>
    internal static uint Slot(void* block, int offset)
    {
        return *(uint*)((byte*)block + offset);
    }

    [Fact]
    public void StartBuildsTheMainWindowAndTheSkeletonPanel()
    {
        MainFrm* frm = Module1.CreateMainFrm();
        // The menu bar at 4, the ten step buttons at 8..44, the view at 48, the ten toggles at 52..88.
        for (int offset = 4; offset <= 88; offset += 4)
            Assert.Equal(Slot(frm, 0), Slot((void*)Slot(frm, offset), 4));
        Fl_Window* panel = Module.CreateSkeletonPanel();
        // Controls ends with a zero entry, so the index of the first zero is the number of
        // controls, 25.
        int controls = System.Array.IndexOf(Module.Controls, 0);
        Assert.Equal(25, controls);
        for (int n = 0; n < controls; n++)
            Assert.Equal((uint)panel, Slot((void*)Module.Controls[n], 4));
    }

    static byte[] Frame(GLWindow* view)
    {
        Module1.GLWindowDraw(view);
        // One 200 x 200 region read as GL_RGBA with GL_UNSIGNED_BYTE, 4 bytes per pixel.
        byte[] pixels = new byte[200 * 200 * 4];
        fixed (byte* p = pixels)
            glReadPixels(245, 207, 200, 200, 6408, 5121, p);
        return pixels;
    }

    [Fact]
    public void ADisplayToggleSetsItsFlagAndChangesTheFrame()
    {
        MainFrm* frm = Module1.CreateMainFrm();
        GLWindow* view = (GLWindow*)Slot(frm, 48);
        Module1.OpenVolumeFile(view, TestData.C(TestData.Block));
        Module1.DoubleWindowShow((Fl_Double_Window*)Slot(frm, 0));
        // Fifty event rounds give the window time to appear before frames are read.
        for (int n = 0; n < 50; n++)
            Module.CheckEvents();
        byte[] faces = Frame(view);
        Fl_Widget* toggle = (Fl_Widget*)Slot(frm, 52);
        // Clearing the button and firing its callback must zero the byte at 113 of the tree and
        // change the frame. Setting it back must give the first frame again exactly.
        Module.SetButtonValue((Fl_Button*)toggle, 0);
        Module1.DispatchCallback(toggle, null);
        Assert.Equal(0, *((sbyte*)TestData.Tree(view) + 113));
        Assert.NotEqual(faces, Frame(view));
        Module.SetButtonValue((Fl_Button*)toggle, 1);
        Module1.DispatchCallback(toggle, null);
        Assert.Equal(faces, Frame(view));
    }

    [Fact]
    public void DraggingTurnsTheViewAboutTheScreenAxesAndZooms()
    {
        GLWindow* view = Module1.CreateGLWindow(0, 0, 100, 100);
        // FLTK push (1) then drag (5) with button 1 held. Moving 180 pixels right turns the view's
        // x direction onto z while y stays at 1.
        Module1.e_x = 100; Module1.e_y = 100; Module1.e_state = 0x01000000;
        Assert.Equal(1, Module1.GLWindowHandle(view, 1));
        Module1.e_x = 280;
        Assert.Equal(1, Module1.GLWindowHandle(view, 5));
        float* nx = stackalloc float[3];
        float* ny = stackalloc float[3];
        Module1.NormalizeVectorPair(view, nx, ny);
        Assert.Equal(0, nx[0], 4); Assert.Equal(0, nx[1], 4); Assert.Equal(1, nx[2], 4);
        Assert.Equal(1, ny[1], 4);

        // Dragging 100 pixels down with button 3 held must raise the float at byte 164 of the view
        // above 6.
        Module1.e_state = 0x04000000;
        Module1.e_y = 200;
        Module1.GLWindowHandle(view, 5);
        Assert.True(*(float*)((byte*)view + 164) > 6);
    }

    [Fact]
    public void StartUpCountsTheModuleAndExitRunsTheRegisteredCallbacks()
    {
        // The handle holder is built on a zeroed 8-byte block and freed after the load. Loading
        // must raise DomainCount by one and set all three start-up flags.
        CrtImplementationDetails.LanguageSupport* a = Module1.CreateHandleHolder((CrtImplementationDetails.LanguageSupport*)Crt.zalloc(8));
        int before = Module1.DomainCount;
        Module1.LoadModuleSafe(a);
        Module1.FreeHandleHolder(a);
        Assert.Equal(before + 1, Module1.DomainCount);
        Assert.True(Module1.ModuleInitialized && Module1.ProcessInitialized && Module1.NativeCrtStarted);
        Module1._atexit_m_appdomain(&ExitCallback);

        // Unloading must run the registered callback, bring DomainCount back and clear
        // NativeCrtStarted.
        Module1.OnAppDomainUnload(null, null);
        Assert.True(exitCallbackRan);
        Assert.Equal(before, Module1.DomainCount);
        Assert.False(Module1.NativeCrtStarted);
    }
}
