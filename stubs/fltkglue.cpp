// Glue between the program and the real FLTK 1.3 library. The program's code keeps each FLTK
// object as a block of its own memory with FLTK 1.1's 32-bit layout, because its inline helpers
// read and write the fields there. Each constructor here creates the real widget for such a
// block and keeps the pair; the fields the helpers read are kept up to date in the block and the
// ones they write are applied to the real widget. Callbacks, draw and handle call back into the
// program through the entry points it hands over.
#include <FL/Fl.H>
#include <FL/Fl_Window.H>
#include <FL/Fl_Double_Window.H>
#include <FL/Fl_Gl_Window.H>
#include <FL/Fl_Group.H>
#include <FL/Fl_Button.H>
#include <FL/Fl_Check_Button.H>
#include <FL/Fl_Menu_Bar.H>
#include <FL/Fl_Menu_Item.H>
#include <FL/Fl_Value_Slider.H>
#include <FL/Fl_Value_Input.H>
#include <FL/Fl_File_Chooser.H>
#include <map>
#include <stdint.h>

typedef unsigned char uchar;
static void (*managedCallback)(void* block, void* item);
static void (*managedDraw)(void* block);
static int (*managedHandle)(void* block, int event, int x, int y, int state);

static std::map<void*, Fl_Widget*> widgets;
static std::map<Fl_Widget*, void*> blocks;

#define AT(b, off, T) (*(T*)((char*)(b) + (off)))

static void* blockOf(Fl_Widget* w) { return w && blocks.count(w) ? blocks[w] : 0; }

// The fields the program's helpers read: parent, size, button or valuator value, GL validity.
static void syncRead() {
	for (auto& p : widgets) {
		void* b = p.first;
		Fl_Widget* w = p.second;
		AT(b, 4, uint32_t) = (uint32_t)(uintptr_t)blockOf(w->parent());
		AT(b, 20, short) = (short)w->w();
		AT(b, 22, short) = (short)w->h();
		if (Fl_Button* bt = dynamic_cast<Fl_Button*>(w)) AT(b, 72, char) = bt->value();
		if (Fl_Valuator* v = dynamic_cast<Fl_Valuator*>(w)) AT(b, 72, double) = v->value();
		if (Fl_Gl_Window* g = dynamic_cast<Fl_Gl_Window*>(w)) AT(b, 144, char) = (g->valid() ? 1 : 0) | (g->context_valid() ? 2 : 0);
	}
}

// The fields the program's helpers write: label style, colours, type, box, align, when,
// resizable and a button's down box.
static void applyWrites() {
	for (auto& p : widgets) {
		void* b = p.first;
		Fl_Widget* w = p.second;
		w->labeltype((Fl_Labeltype)AT(b, 36, uchar));
		w->labelfont(AT(b, 37, uchar));
		w->labelsize(AT(b, 38, uchar));
		w->labelcolor(AT(b, 40, unsigned));
		w->color(AT(b, 48, unsigned));
		w->selection_color(AT(b, 52, unsigned));
		if (!w->as_window()) w->type(AT(b, 56, uchar));
		w->box((Fl_Boxtype)AT(b, 58, uchar));
		w->align((Fl_Align)AT(b, 59, uchar));
		w->when(AT(b, 60, uchar));
		if (Fl_Group* g = w->as_group()) {
			void* r = (void*)(uintptr_t)AT(b, 76, uint32_t);
			g->resizable(r && widgets.count(r) ? widgets[r] : (r == b ? w : 0));
		}
		if (Fl_Button* bt = dynamic_cast<Fl_Button*>(w)) bt->down_box((Fl_Boxtype)AT(b, 74, uchar));
		if (Fl_Valuator* v = dynamic_cast<Fl_Valuator*>(w)) v->bounds(AT(b, 88, double), AT(b, 96, double));
	}
}

static void widgetCallback(Fl_Widget* w, void* item) {
	syncRead();
	applyWrites();
	if (managedCallback) managedCallback(blockOf(w), item);
}

// Pairs a new widget with its block and writes its current fields into the block.
template <class W> static W* attach(void* b, W* w) {
	widgets[b] = w;
	blocks[w] = b;
	AT(b, 8, uint32_t) = 0;
	AT(b, 12, uint32_t) = 0;
	AT(b, 36, uchar) = w->labeltype();
	AT(b, 37, uchar) = (uchar)w->labelfont();
	AT(b, 38, uchar) = (uchar)w->labelsize();
	AT(b, 40, unsigned) = w->labelcolor();
	AT(b, 48, unsigned) = w->color();
	AT(b, 52, unsigned) = w->selection_color();
	AT(b, 56, uchar) = w->type();
	AT(b, 58, uchar) = w->box();
	AT(b, 59, uchar) = (uchar)w->align();
	AT(b, 60, uchar) = w->when();
	if (Fl_Group* g = w->as_group()) AT(b, 76, uint32_t) = 0;
	if (Fl_Button* bt = dynamic_cast<Fl_Button*>((Fl_Widget*)w)) AT(b, 74, uchar) = bt->down_box();
	if (Fl_Valuator* v = dynamic_cast<Fl_Valuator*>((Fl_Widget*)w)) {
		AT(b, 88, double) = v->minimum();
		AT(b, 96, double) = v->maximum();
	}
	w->callback(widgetCallback);
	syncRead();
	return w;
}

static void detach(void* b) {
	if (!widgets.count(b)) return;
	Fl_Widget* w = widgets[b];
	widgets.erase(b);
	blocks.erase(w);
	delete w;
}

// The GL view: draw and handle go to the program's GLWindow.
class GlueGlWindow : public Fl_Gl_Window {
public:
	GlueGlWindow(int x, int y, int w, int h, const char* l) : Fl_Gl_Window(x, y, w, h, l) {}
	void draw() {
		syncRead();
		if (managedDraw) managedDraw(blockOf(this));
	}
	int handle(int e) {
		syncRead();
		if (!managedHandle) return Fl_Gl_Window::handle(e);
		return managedHandle(blockOf(this), e, Fl::event_x(), Fl::event_y(), Fl::event_state());
	}
	int baseHandle(int e) { return Fl_Gl_Window::handle(e); }
};

extern "C" {

void SetManagedEntries(void (*callback)(void*, void*), void (*draw)(void*), int (*handle)(void*, int, int, int, int)) {
	managedCallback = callback;
	managedDraw = draw;
	managedHandle = handle;
}

void* ConstructWindowAt(void* b, int x, int y, int w, int h, const char* l) { attach(b, new Fl_Double_Window(x, y, w, h, l)); return b; }
void* ConstructWindow(void* b, int w, int h, const char* l) { attach(b, new Fl_Double_Window(w, h, l)); return b; }
void* ConstructButton(void* b, int x, int y, int w, int h, const char* l) { attach(b, new Fl_Button(x, y, w, h, l)); return b; }
void* ConstructCheckButton(void* b, int x, int y, int w, int h, const char* l) { attach(b, new Fl_Check_Button(x, y, w, h, l)); return b; }
void* ConstructMenu(void* b, int x, int y, int w, int h, const char* l) { attach(b, new Fl_Menu_Bar(x, y, w, h, l)); return b; }
void* ConstructValueSlider(void* b, int x, int y, int w, int h, const char* l) { attach(b, new Fl_Value_Slider(x, y, w, h, l)); return b; }
void* ConstructValueInput(void* b, int x, int y, int w, int h, const char* l) { attach(b, new Fl_Value_Input(x, y, w, h, l)); return b; }

// Fl_Gl_Window::init(): the window made by the constructor above becomes the GL view.
void InitGlWindow(void* b) {
	Fl_Widget* old = widgets[b];
	Fl_Group* parent = old->parent();
	int x = old->x(), y = old->y(), w = old->w(), h = old->h();
	const char* l = old->label();
	detach(b);
	Fl_Group::current(parent);
	attach(b, new GlueGlWindow(x, y, w, h, l));
}

void DestroyMenu(void* b) { detach(b); }

void WindowShow(void* b) { applyWrites(); widgets[b]->show(); }
void DoubleWindowShow(void* b) { WindowShow(b); }
int HandleWindowEvent(void* b, int e) { return ((GlueGlWindow*)widgets[b])->baseHandle(e); }
void WidgetInvalidate(void* b) { widgets[b]->redraw(); }
void ActivateWidget(void* b) { widgets[b]->activate(); }
void DeactivateWidget(void* b) { widgets[b]->deactivate(); }
void EndGroup(void* b) { ((Fl_Group*)widgets[b])->end(); }
int SetButtonValue(void* b, int v) { int r = ((Fl_Button*)widgets[b])->value(v); AT(b, 72, char) = (char)v; return r; }
void SetValuatorStep(void* b, double s) { ((Fl_Valuator*)widgets[b])->step(s); }
int SetValuatorValue(void* b, double v) { int r = ((Fl_Valuator*)widgets[b])->value(v); AT(b, 72, double) = v; return r; }
void RedrawAll() { Fl::redraw(); }
int RunEventLoop() { return Fl::run(); }
int CheckEvents() { return Fl::check(); }
char* FileChooser(const char* message, const char* pattern, const char* fname, int relative) { return fl_file_chooser(message, pattern, fname, relative); }

// Fl_Menu_::menu(): the items are in FLTK 1.1's 28-byte layout (text 0, shortcut 4, callback 8,
// user data 12, flags 16, label type 20, font 21, size 22, colour 24). An item with a callback
// calls the program back with its own address.
void SetMenuItems(void* b, void* items) {
	int n = 0;
	for (int depth = 0;; n++) {
		char* it = (char*)items + 28 * n;
		if (!AT(it, 0, uint32_t)) { if (depth-- == 0) break; continue; }
		if (AT(it, 16, int) & FL_SUBMENU) depth++;
	}
	Fl_Menu_Item* menu = new Fl_Menu_Item[n + 1]();
	for (int i = 0; i <= n; i++) {
		char* it = (char*)items + 28 * i;
		menu[i].text = (const char*)(uintptr_t)AT(it, 0, uint32_t);
		menu[i].shortcut_ = AT(it, 4, int);
		menu[i].callback_ = AT(it, 8, uint32_t) ? widgetCallback : 0;
		menu[i].user_data_ = it;
		menu[i].flags = AT(it, 16, int);
		menu[i].labeltype_ = AT(it, 20, uchar);
		menu[i].labelfont_ = AT(it, 21, uchar);
		menu[i].labelsize_ = AT(it, 22, uchar) ? AT(it, 22, uchar) : FL_NORMAL_SIZE;
		menu[i].labelcolor_ = AT(it, 24, unsigned);
	}
	((Fl_Menu_*)widgets[b])->menu(menu);
}

}
