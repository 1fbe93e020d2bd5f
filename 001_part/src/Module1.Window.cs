using System;

internal partial class Module1 {
	// Fl::e_x, Fl::e_y and Fl::e_state of the event being handled, handed over by the glue.
	internal static int aim;
	internal static int aio;
	internal static int ain;

	internal static void RedrawWindow() { throw new NotImplementedException("issue 3"); }
	unsafe internal static void ajx(GLWindow* a) { throw new NotImplementedException("issue 3"); }

	static void Main()
	{
		throw new NotImplementedException("issue 3");
	}
}
