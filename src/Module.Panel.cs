/*
 * Builds the skeleton panel and draws the complex it edits. CreateSkeletonPanel allocates the one
 * shared complex and every widget. Control records each widget's address in Controls and routes
 * its callback to cb_Panel, passing the widget's own index as user data. cb_Panel switches on that
 * index, reads the valuators' current numbers straight from widget memory, runs the matching
 * Module call on Complex and redraws. Every control except Open mesh stays inactive until a mesh
 * loads, and again after Clear; DrawCellComplex reads the same complex at its display times.
 */
using System;
using System.Collections.Generic;
using std;

// The skeleton panel: one control for each job on the cell complex, built from Module's FLTK
// declarations, and the drawing of the complex in the 3D view.
internal partial class Module
{
    /// <summary>
    /// Allocated once, as 600 zeroed bytes, by CreateSkeletonPanel. Every callback acts on it, so
    /// it must exist before any control fires.
    /// </summary>
    internal static unsafe CellComplex* Complex;
    /// <summary>
    /// Widget addresses are kept as 32-bit ints, indexed by the constants below; the 32 slots hold
    /// the 25 controls.
    /// </summary>
    internal static int[] Controls = new int[32];

    /// <summary>
    /// Fl_Valuator's value (the double at 72) and its bounds (88, 96), FLTK 1.1's inline members.
    /// </summary>
    static unsafe double ValuatorValue(int control)
    {
        // Only valid for controls built as valuators (sliders and value inputs); on a button the
        // double at 72 is not a value.
        return *(double*)(Controls[control] + 72);
    }

    static unsafe void ValuatorBounds(Fl_Valuator* v, double min, double max)
    {
        *(double*)((nint)v + 88) = min;
        *(double*)((nint)v + 96) = max;
    }

    /// <summary>
    /// Reads the vertices and faces of a PLY file into the mesh at 84, centred and scaled into
    /// -0.5..0.5 with its bounding box; faces become fans of triangles. A file it rejects leaves
    /// the complex as it was.
    /// </summary>
    public static unsafe bool LoadMesh(CellComplex* a, sbyte* fname)
    {
        // A null handle returns before anything is read or changed.
        PlyFile* ply = ply_open_for_reading(fname);
        if (ply == null)
        {
            return false;
        }
        List<float> positions = new List<float>();
        List<uint> corners = new List<uint>();
        // Property request layout: the name at 0, the stored type at 8 and the offset into item at
        // 12; for lists, the count's type is at 24 and its offset at 28. Vertices use type 7 as
        // floats at 4*k, and lists use an int count at 0 and their array address at 4, as the
        // reads below expect.
        byte* want = stackalloc byte[32];
        // One element lands here at a time: either x, y and z as floats, or a list's count in
        // item[0] and its array in item[1].
        int* item = stackalloc int[8];
        sbyte* vertex = stackalloc sbyte[] { (sbyte)'v', (sbyte)'e', (sbyte)'r', (sbyte)'t', (sbyte)'e', (sbyte)'x', 0 };
        for (int n = 0; n < *(int*)((nint)ply + 12); n++)
        {
            // The element count is at ply+12. ply+16 holds an array of element addresses, and each
            // element starts with the address of its name.
            sbyte* name = (sbyte*)*(int*)((int*)*(int*)((nint)ply + 16))[n];
            // Selects the element that the property requests and reads below apply to, and returns
            // its count.
            int count = ply_get_element_description(ply, name);
            bool isVertex = equal_strings(name, vertex) != 0;
            // Every element not named vertex is read as faces. Both list names are requested at
            // offset 4, so whichever one the file uses fills item[1].
            string[] props = isVertex ? new string[] { "x", "y", "z" } : new string[] { "vertex_indices", "vertex_index" };
            for (int k = 0; k < props.Length; k++)
            {
                *(int*)want = (int)Crt.str(props[k]);
                *(int*)(want + 8) = isVertex ? 7 : 3;
                *(int*)(want + 12) = isVertex ? 4 * k : 4;
                *(int*)(want + 24) = 3;
                *(int*)(want + 28) = 0;
                ply_get_property(ply, name, want);
                // The name string from Crt.str is freed once the request has been made.
                Crt.free((void*)*(int*)want);
            }
            for (int e = 0; e < count; e++)
            {
                // Cleared so that an element with neither list leaves a count of 0 and a null
                // array, and is skipped.
                item[0] = 0;
                item[1] = 0;
                ply_get_element(ply, item);
                if (isVertex)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        positions.Add(((float*)item)[k]);
                    }
                }
                else if (item[1] != 0)
                {
                    int* indices = (int*)item[1];
                    // Fan triangulation: corners a b c d give (a,b,c) and (a,c,d). A list shorter
                    // than 3 adds nothing.
                    for (int k = 2; k < item[0]; k++)
                    {
                        corners.Add((uint)indices[0]);
                        corners.Add((uint)indices[k - 1]);
                        corners.Add((uint)indices[k]);
                    }
                    // Each element's list array is freed here, once its indices are copied.
                    free(indices);
                }
            }
        }
        ply_close(ply);
        // Every rejection happens before ClearAll; moving a check below it would wipe the complex
        // on a bad file.
        int vertices = positions.Count / 3;
        if (vertices == 0)
        {
            return false;
        }
        foreach (uint corner in corners)
        {
            // A negative index also fails here, because the cast to uint turns it into a huge
            // value.
            if (corner >= vertices)
            {
                return false;
            }
        }
        ClearAll(a);
        // A 24-byte native box, extended point by point and deleted as soon as the centre and
        // extent have been read.
        CBoundingBox* box = ConstructBoundingBox((CBoundingBox*)@new(24u));
        float* p = stackalloc float[3];
        for (int v = 0; v < vertices; v++)
        {
            for (int k = 0; k < 3; k++)
            {
                p[k] = positions[3 * v + k];
            }
            Extend(box, p);
        }
        double* center = stackalloc double[3];
        GetCenter(box, (Vector3D*)center);
        // The floor keeps the division below finite when all vertices coincide. With extent 2 and
        // centre (1,1,1), the point (2,0,1) becomes (0.5,-0.5,0).
        float extent = Math.Max(GetMaxExtent(box), 1e-6f);
        delete(box);
        ShapeNameSpace.Shape* mesh = (ShapeNameSpace.Shape*)((nint)a + 84);
        // Both vectors are set up empty first, then given room for exactly vertices and
        // corners.Count items.
        Construct((vector_Vertex*)((nint)mesh + 4));
        Construct((vector_uint*)((nint)mesh + 20));
        AllocateStorage((vector_Vertex*)((nint)mesh + 4), (uint)vertices);
        double* vertexData = stackalloc double[6];
        for (int v = 0; v < vertices; v++)
        {
            for (int k = 0; k < 3; k++)
            {
                vertexData[k] = (positions[3 * v + k] - center[k]) / extent;
                // The last three of the six doubles (48 bytes, one Vertex) are zero for every
                // vertex.
                vertexData[3 + k] = 0;
            }
            // Built in place at the first-element address (mesh+8) plus 48 per vertex. Nothing is
            // pushed, so the end address after this loop is set by hand to first + 48 × count.
            ConstructVertex((ShapeNameSpace.Vertex*)(*(int*)((nint)mesh + 8) + 48 * v), (ShapeNameSpace.Vertex*)vertexData);
        }
        *(int*)((nint)mesh + 12) = *(int*)((nint)mesh + 8) + 48 * vertices;
        AllocateStorage((vector_uint*)((nint)mesh + 20), (uint)corners.Count);
        // Indices are copied straight into the reserved array, and the end address is then set by
        // hand to first + 4 × count.
        for (int k = 0; k < corners.Count; k++)
        {
            ((uint*)*(int*)((nint)mesh + 24))[k] = corners[k];
        }
        *(int*)((nint)mesh + 28) = *(int*)((nint)mesh + 24) + 4 * corners.Count;
        return true;
    }

    /// <summary>
    /// A new volume of resolution n, filled from the mesh by HandleVersion.
    /// </summary>
    internal static unsafe void Voxelize(CellComplex* a, int n)
    {
        // Frees the previous volume before making one of resolution n; the Voxelize button calls
        // this again on the mesh already loaded.
        FreeVolume(a);
        NewVolume(a, n);
        HandleVersion(a, 0);
    }

    static unsafe int DisplayTime(CellComplex* a, int dim)
    {
        // Dimension 3 reads its time at 316; the others read at 540 - 4*dim, so points use 540,
        // edges 536 and faces 532.
        return *(int*)((nint)a + (dim == 3 ? 316 : 540 - 4 * dim));
    }

    /// <summary>
    /// Whether the view shows an element at the complex's display times: live, or removed later.
    /// </summary>
    static unsafe bool Shown(CellComplex* a, int dim, int i)
    {
        // Each element's removal time sits at +4, and 0 means never removed. An element removed at
        // time 7 therefore shows while the display time is at most 6.
        int removed = *(int*)(Cell(a, dim, i) + 4);
        return removed == 0 || removed > DisplayTime(a, dim);
    }

    static unsafe void GridVertex(CellComplex* a, int point)
    {
        byte* p = Cell(a, 0, point);
        // The resolution at a+80 is used as a float. Integer grid coordinates at +8, +12 and +16
        // map to g/n - 0.5, so with n = 32 the coordinate 16 lands at 0 and 0..n spans -0.5..0.5.
        float n = *(int*)((nint)a + 80);
        glVertex3f(*(int*)(p + 8) / n - 0.5f, *(int*)(p + 12) / n - 0.5f, *(int*)(p + 16) / n - 0.5f);
    }

    /// <summary>
    /// Draws the complex: faces on the outside of the solid light blue, bare faces green and kept
    /// ones (surfaces) orange, bare edges (curves) red, lone points white; the selected part of
    /// the list at 548 yellow.
    /// </summary>
    public static unsafe void DrawCellComplex(CellComplex* a)
    {
        // With no points there is nothing to draw, and no glBegin/glEnd pair is opened.
        if (CellCount(a, 0) == 0)
        {
            return;
        }
        HashSet<int> selected = new HashSet<int>();
        // The selected part at 564 is 1-based, with 0 meaning none. Entry index-1 of the 16-byte
        // list at 552 holds, at +4 and +8, the start and end of its codes.
        int index = *(int*)((nint)a + 564);
        if (index > 0 && *(int*)((nint)a + 552) != 0)
        {
            int entry = *(int*)((nint)a + 552) + 16 * (index - 1);
            for (int code = *(int*)(entry + 4); code < *(int*)(entry + 8); code += 4)
            {
                // Each code is index*4 + dim, so face 5 appears as 22 and edge 5 as 21.
                selected.Add(*(int*)code);
            }
        }
        int count;
        float* n = stackalloc float[3];
        // GL_QUADS: each face sends four corners.
        glBegin(7);
        for (int i = 0; i < CellCount(a, 2); i++)
        {
            byte* f = Cell(a, 2, i);
            int* cells = Faces(f, 2, &count);
            // Its two cells; a negative slot means there is no cell on that side.
            int* co = Cofaces(f, 2, &count);
            int shownCells = 0;
            for (int k = 0; k < 2; k++)
            {
                if (co[k] >= 0 && Shown(a, 3, co[k]))
                {
                    shownCells++;
                }
            }
            // A face between two shown cells lies inside the solid and is not drawn.
            if (!Shown(a, 2, i) || shownCells == 2)
            {
                continue;
            }
            int type = ClassOf(f, 2);
            // Selection wins over kept, kept wins over bare, and bare wins over boundary.
            if (selected.Contains(i * 4 + 2))
            {
                glColor3f(1, 1, 0.2f);
            }
            else if (type == Kept)
            {
                glColor3f(1, 0.6f, 0.1f);
            }
            else if (shownCells == 0)
            {
                glColor3f(0.4f, 0.9f, 0.4f);
            }
            else
            {
                glColor3f(0.55f, 0.75f, 1);
            }
            // The corners: both ends of the first edge, then of the second edge in reverse.
            int* e0 = Faces(Cell(a, 1, cells[0]), 1, &count);
            int* e1 = Faces(Cell(a, 1, cells[1]), 1, &count);
            byte* p0 = Cell(a, 0, e0[0]), p1 = Cell(a, 0, e0[1]), p2 = Cell(a, 0, e1[0]);
            for (int k = 0; k < 3; k++)
            {
                // The axis on which all three corners agree gets 1, so a face lying in z = 3 gets
                // (0,0,1), always pointing to the positive side.
                n[k] = *(int*)(p0 + 8 + 4 * k) == *(int*)(p1 + 8 + 4 * k) && *(int*)(p0 + 8 + 4 * k) == *(int*)(p2 + 8 + 4 * k) ? 1 : 0;
            }
            glNormal3f(n[0], n[1], n[2]);
            GridVertex(a, e0[0]);
            GridVertex(a, e0[1]);
            GridVertex(a, e1[1]);
            GridVertex(a, e1[0]);
        }
        glEnd();
        // Lighting (2896 is GL_LIGHTING) is off for lines and points, so their colours show
        // unshaded; it is turned back on at the end.
        glDisable(2896);
        glLineWidth(3);
        // GL_LINES, with two ends per edge.
        glBegin(1);
        for (int i = 0; i < CellCount(a, 1); i++)
        {
            byte* e = Cell(a, 1, i);
            // An edge is drawn only when it is live and no shown face holds it.
            if (!Shown(a, 1, i) || !ShownBare(a, e, 1))
            {
                continue;
            }
            if (selected.Contains(i * 4 + 1))
            {
                glColor3f(1, 1, 0.2f);
            }
            else
            {
                glColor3f(1, 0.2f, 0.2f);
            }
            int* ends = Faces(e, 1, &count);
            GridVertex(a, ends[0]);
            GridVertex(a, ends[1]);
        }
        glEnd();
        glPointSize(5);
        // GL_POINTS; a point is drawn only when no shown edge uses it.
        glBegin(0);
        glColor3f(1, 1, 1);
        for (int i = 0; i < CellCount(a, 0); i++)
        {
            if (Shown(a, 0, i) && ShownBare(a, Cell(a, 0, i), 0))
            {
                GridVertex(a, i);
            }
        }
        glEnd();
        // Line width and lighting are restored so that later drawing is unaffected.
        glLineWidth(1);
        glEnable(2896);
    }

    /// <summary>
    /// Whether no element of dimension dim + 1 that contains e is shown.
    /// </summary>
    static unsafe bool ShownBare(CellComplex* a, byte* e, int dim)
    {
        int count;
        // count comes from Cofaces; negative entries are empty slots and are skipped.
        int* co = Cofaces(e, dim, &count);
        for (int k = 0; k < count; k++)
        {
            if (co[k] >= 0 && Shown(a, dim + 1, co[k]))
            {
                return false;
            }
        }
        return true;
    }

    // The panel's controls, by index into Controls.
    const int OpenMesh = 0, Resolution = 1, VoxelizeButton = 2, FaceThreshold = 3, EdgeThreshold = 4,
        Skeletonize = 5, Prepare = 6, Finish = 7, FacePatch = 8, EdgePatch = 9, SetPatches = 10, Erosion1 = 11, Dilation1 = 12,
        Open1 = 13, Erosion2 = 14, Dilation2 = 15, Open2 = 16, BuildGraph = 17, ResetGraphButton = 18, Selection = 19,
        S1Clear = 20, ApplyS1 = 21, Times = 22, Repeat = 23, Clear = 24, Last = 25;

    static unsafe void SetControlsActive(bool active)
    {
        // Starts at Resolution, so Open mesh stays usable while nothing is loaded.
        for (int n = Resolution; n < Last; n++)
        {
            if (active)
            {
                ActivateWidget((Fl_Widget*)Controls[n]);
            }
            else
            {
                DeactivateWidget((Fl_Widget*)Controls[n]);
            }
        }
    }

    static unsafe void cb_Panel(Fl_Widget* o, void* v)
    {
        CellComplex* c = Complex;
        // v is the control's own index, set by Control. Indices without a case (the sliders and
        // inputs) only redraw.
        switch ((int)v)
        {
            case OpenMesh:
                sbyte* fname = fl_file_chooser(Crt.str("Open mesh"), Crt.str("*.ply"), null, 0);
                // A cancelled chooser or a rejected file returns before the redraw and leaves the
                // controls as they were.
                if (fname == null || !LoadMesh(c, fname))
                {
                    return;
                }
                // A new mesh is voxelized at once, at the slider's current resolution.
                Voxelize(c, (int)ValuatorValue(Resolution));
                SetControlsActive(true);
                break;
            case VoxelizeButton:
                Voxelize(c, (int)ValuatorValue(Resolution));
                break;
            case Skeletonize:
                RunSkeletonization(c, (float)ValuatorValue(FaceThreshold), (float)ValuatorValue(EdgeThreshold));
                break;
            case Prepare:
                PrepareSkeletonization(c, (float)ValuatorValue(FaceThreshold), (float)ValuatorValue(EdgeThreshold));
                break;
            case Finish:
                FinishSkeletonization(c);
                break;
            case SetPatches:
                SetPatchSizes(c, (int)ValuatorValue(FacePatch), (int)ValuatorValue(EdgePatch));
                break;
            case Open1:
                SetFirstErosionDilation(c, (int)ValuatorValue(Erosion1), (int)ValuatorValue(Dilation1));
                break;
            case Open2:
                SetSecondErosionDilation(c, (int)ValuatorValue(Erosion2), (int)ValuatorValue(Dilation2));
                break;
            case BuildGraph:
                InitializeGraph(c);
                break;
            case ResetGraphButton:
                ResetGraph(c);
                break;
            case Selection:
                SetSelectedIndex(c, (int)ValuatorValue(Selection));
                break;
            case ApplyS1:
                // The check box's state picks the mode: when ticked, surfaces are cleared.
                ApplyS1Mode(c, Module1.ButtonGetValue((Fl_Button*)Controls[S1Clear]) != 0);
                break;
            case Repeat:
                CutCurveEnds(c, (int)ValuatorValue(Times));
                break;
            case Clear:
                ClearAll(c);
                // Clearing also puts the panel back to its start state, with only Open mesh
                // active.
                SetControlsActive(false);
                break;
        }
        // Every callback, handled or not, ends with a redraw.
        Module1.RedrawWindow();
    }

    static unsafe Fl_Widget* Control(int index, Fl_Widget* widget, int type, double value, double min, double max)
    {
        // The address is kept as an int, matching the 32-bit addresses every offset here relies
        // on.
        Controls[index] = (int)widget;
        Module1.WidgetSetCallback(widget, &cb_Panel, (void*)index);
        // A negative type keeps the widget's default type.
        if (type >= 0)
        {
            Module1.WidgetSetType(widget, (byte)type);
        }
        // Bounds and a step of 1 are set only when a real range is given; buttons pass 0, 0 and
        // skip this.
        if (max > min)
        {
            ValuatorBounds((Fl_Valuator*)widget, min, max);
            SetValuatorStep((Fl_Valuator*)widget, 1);
        }
        // A zero value is left as the widget's default. Input writes its value afterwards, so a 0
        // there still takes effect.
        if (value != 0)
        {
            SetValuatorValue((Fl_Valuator*)widget, value);
        }
        return widget;
    }

    static unsafe Fl_Widget* Button(int index, int x, int y, int w, string label)
    {
        // 76 bytes for a native button, 25 pixels high.
        return Control(index, (Fl_Widget*)ConstructButton((Fl_Button*)@new(76u), x, y, w, 25, Crt.str(label)), -1, 0, 0, 0);
    }

    static unsafe Fl_Widget* Input(int index, int x, int y, string label, double value)
    {
        Fl_Widget* w = (Fl_Widget*)ConstructValueInput((Fl_Value_Input*)@new(120u), x, y, 50, 25, Crt.str(label));
        Control(index, w, -1, 0, 0, 0);
        SetValuatorValue((Fl_Valuator*)w, value);
        return w;
    }

    /// <summary>
    /// The skeleton panel beside the main window, with its cell complex.
    /// </summary>
    public static unsafe Fl_Window* CreateSkeletonPanel()
    {
        // 600 zeroed bytes cover every offset read here (up to 564), and leave every count and
        // time at zero until a mesh loads.
        Complex = (CellComplex*)Crt.zalloc(600u);
        Fl_Window* w = ConstructWindow((Fl_Window*)@new(128u), 910, 0, 330, 560, Crt.str("Skeleton"));
        Button(OpenMesh, 10, 10, 310, "Open mesh...");
        // Resolution starts at 32 within 8..96, in whole steps. Alignment 4 (FL_ALIGN_LEFT) puts
        // its label to the left of the slider.
        Control(Resolution, (Fl_Widget*)ConstructValueSlider((Fl_Value_Slider*)@new(120u), 100, 40, 220, 25, Crt.str("Resolution")), 5, 32, 8, 96);
        Module1.WidgetSetAlign((Fl_Widget*)Controls[Resolution], 4);
        Button(VoxelizeButton, 10, 70, 310, "Voxelize");
        // One label spans the pair of inputs; the second input has none.
        Input(FaceThreshold, 130, 105, "Face / edge thr.", 4);
        Input(EdgeThreshold, 190, 105, null, 4);
        Button(Skeletonize, 10, 140, 100, "Skeletonize");
        Button(Prepare, 115, 140, 100, "Prepare");
        Button(Finish, 220, 140, 100, "Finish");
        Input(FacePatch, 130, 175, "Patch sizes", 0);
        Input(EdgePatch, 190, 175, null, 0);
        Button(SetPatches, 250, 175, 70, "Set");
        Input(Erosion1, 130, 210, "Surf. erode/dil.", 1);
        Input(Dilation1, 190, 210, null, 1);
        Button(Open1, 250, 210, 70, "Apply");
        Input(Erosion2, 130, 245, "Curve erode/dil.", 1);
        Input(Dilation2, 190, 245, null, 1);
        Button(Open2, 250, 245, 70, "Apply");
        Button(BuildGraph, 10, 280, 150, "Build graph");
        Button(ResetGraphButton, 170, 280, 150, "Reset graph");
        // Selection runs from 0 to 20 and starts at 0, so nothing is selected until the slider
        // moves.
        Control(Selection, (Fl_Widget*)ConstructValueSlider((Fl_Value_Slider*)@new(120u), 100, 315, 220, 25, Crt.str("Selected part")), 5, 0, 0, 20);
        Module1.WidgetSetAlign((Fl_Widget*)Controls[Selection], 4);
        Control(S1Clear, (Fl_Widget*)ConstructCheckButton((Fl_Check_Button*)@new(76u), 10, 350, 150, 25, Crt.str("s1: clear surfaces")), -1, 0, 0, 0);
        Button(ApplyS1, 170, 350, 150, "Apply s1 mode");
        Input(Times, 130, 385, "Repeat", 1);
        Button(Repeat, 190, 385, 130, "Cut curve ends");
        Button(Clear, 10, 420, 310, "Clear");
        // Ends the window's group so that later widgets are not added to it.
        EndGroup((Fl_Group*)w);
        // Until a mesh loads, only Open mesh responds.
        SetControlsActive(false);
        return w;
    }
}
