using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using std;

// Edits of a skeleton, in the thinning model of Module.Skeleton.cs. Elements an edit removes
// get -1 at +4, so ResetGraph can bring them back; the graph counts its edits at 396 and keeps
// the time before the first one at 404.
internal partial class Module
{
    /// <summary>
    /// The live kept elements of dimension dim that share a face (an edge of faces, a point of
    /// edges) with e.
    /// </summary>
    static unsafe int KeptNeighbours(CellComplex* c, byte* e, int dim, int type, bool all)
    {
        int least = int.MaxValue, total = 0, count;
        int* faces = Faces(e, dim, &count);
        for (int n = 0; n < count; n++)
        {
            int around, kept = 0;
            int* co = Cofaces(Cell(c, dim - 1, faces[n]), dim - 1, &around);
            for (int k = 0; k < around; k++)
            {
                if (co[k] >= 0 && IsLive(Cell(c, dim, co[k])) && ClassOf(Cell(c, dim, co[k]), dim) == type && Cell(c, dim, co[k]) != e)
                {
                    kept++;
                }
            }
            least = Math.Min(least, kept);
            total += kept;
        }
        return all ? total : least;
    }

    /// <summary>
    /// Erosion (grow false), rounds times: the kept elements of dimension dim at the rim of their
    /// part (a face they share with no other kept one) become eroded. Dilation (grow true): eroded
    /// elements next to a kept one are kept again.
    /// </summary>
    static unsafe void Reclass(CellComplex* c, int dim, int rounds, bool grow)
    {
        for (int round = 0; round < rounds; round++)
        {
            List<IntPtr> change = new List<IntPtr>();
            for (int i = 0; i < CellCount(c, dim); i++)
            {
                byte* e = Cell(c, dim, i);
                if (IsLive(e) && ClassOf(e, dim) == (grow ? Eroded : Kept) && (KeptNeighbours(c, e, dim, Kept, grow) > 0) == grow)
                {
                    change.Add((IntPtr)e);
                }
            }
            foreach (IntPtr e in change)
            {
                int value;
                ClassOf((byte*)e, dim, &value);
                SetClass((byte*)e, dim, grow ? Kept : Eroded, value);
            }
        }
    }

    /// <summary>
    /// Dilation, then the eroded elements left are removed, with the lower elements that this
    /// leaves bare and that are not kept.
    /// </summary>
    static unsafe void Dilate(CellComplex* c, int dim, int rounds)
    {
        Reclass(c, dim, rounds, true);
        HashSet<IntPtr> eroded = new HashSet<IntPtr>();
        for (int i = 0; i < CellCount(c, dim); i++)
        {
            if (ClassOf(Cell(c, dim, i), dim) == Eroded)
            {
                eroded.Add((IntPtr)Cell(c, dim, i));
            }
        }
        RemoveWithBareFaces(c, dim, eroded, Math.Max(1, *(int*)((nint)c + 316)));
    }

    /// <summary>
    /// Removes the live elements of dimension dim in remove, and then, dimension by dimension,
    /// the unkept elements below them that are left bare.
    /// </summary>
    static unsafe void RemoveWithBareFaces(CellComplex* c, int dim, HashSet<IntPtr> remove, int time)
    {
        HashSet<int> below = new HashSet<int>();
        foreach (IntPtr p in remove)
        {
            byte* e = (byte*)p;
            if (!IsLive(e))
            {
                continue;
            }
            *(int*)(e + 4) = time;
            int count;
            int* faces = Faces(e, dim, &count);
            for (int n = 0; n < count; n++)
            {
                below.Add(faces[n]);
            }
        }
        for (int d = dim - 1; d >= 0 && below.Count > 0; d--)
        {
            HashSet<int> next = new HashSet<int>();
            foreach (int i in below)
            {
                byte* e = Cell(c, d, i);
                int first, count;
                if (!IsLive(e) || ClassOf(e, d) == Kept || LiveCofaces(c, e, d, &first) != 0)
                {
                    continue;
                }
                *(int*)(e + 4) = time;
                int* faces = Faces(e, d, &count);
                for (int n = 0; n < count; n++)
                {
                    next.Add(faces[n]);
                }
            }
            below = next;
        }
    }

    // The first erosion and dilation work on the surface part, the second on the curve part.
    public static unsafe void ErodeSurface(CellComplex* a) { Reclass(a, 2, *(int*)((nint)a + 456), false); }
    public static unsafe void DilateSurface(CellComplex* a) { Dilate(a, 2, *(int*)((nint)a + 460)); }
    public static unsafe void ErodeCurves(CellComplex* a) { Reclass(a, 1, *(int*)((nint)a + 464), false); }
    public static unsafe void DilateCurves(CellComplex* a) { Dilate(a, 1, *(int*)((nint)a + 468)); }

    /// <summary>
    /// The skeleton's graph. Its connected parts go into the list at 548; the points where
    /// three or more curve edges meet are its junctions (412), those with one its ends (416).
    /// </summary>
    public static unsafe void BuildSkeletonGraph(CellComplex* a)
    {
        Classify(a);
        StoreComponents(a, Components(a, 3));
        int junctions = 0, ends = 0;
        for (int i = 0; i < CellCount(a, 0); i++)
        {
            byte* p = Cell(a, 0, i);
            int degree = 0, count, first;
            int* co = Cofaces(p, 0, &count);
            for (int n = 0; n < count; n++)
            {
                if (co[n] >= 0 && IsLive(Cell(a, 1, co[n])) && LiveCofaces(a, Cell(a, 1, co[n]), 1, &first) == 0)
                {
                    degree++;
                }
            }
            if (IsLive(p) && degree >= 3)
            {
                junctions++;
            }
            if (IsLive(p) && degree == 1)
            {
                ends++;
            }
        }
        *(int*)((nint)a + 412) = junctions;
        *(int*)((nint)a + 416) = ends;
    }

    /// <summary>
    /// The elements the edits removed come back.
    /// </summary>
    public static unsafe void RestoreEditedElements(CellComplex* a)
    {
        for (int d = 0; d < 4; d++)
        {
            for (int i = 0; i < CellCount(a, d); i++)
            {
                if (*(int*)(Cell(a, d, i) + 4) == -1)
                {
                    *(int*)(Cell(a, d, i) + 4) = 0;
                }
            }
        }
    }

    /// <summary>
    /// Whether edits were made since the graph was built, so there is a time to go back to.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool HasEdits(CellComplex* a)
    {
        return *(int*)((nint)a + 396) != 0;
    }

    /// <summary>
    /// No edits any more, and the graph of the restored skeleton.
    /// </summary>
    public static unsafe void ClearEdits(CellComplex* a)
    {
        *(int*)((nint)a + 396) = 0;
        BuildSkeletonGraph(a);
    }

    /// <summary>
    /// One edit step, which cuts one edge from the end of every curve (with its end point).
    /// The first edit keeps the time it started from.
    /// </summary>
    public static unsafe void CutCurveEnds(CellComplex* a)
    {
        if (*(int*)((nint)a + 396) == 0)
        {
            *(int*)((nint)a + 404) = *(int*)((nint)a + 316);
        }
        *(int*)((nint)a + 396) += 1;
        List<IntPtr> cut = new List<IntPtr>();
        for (int i = 0; i < CellCount(a, 1); i++)
        {
            byte* e = Cell(a, 1, i);
            int count, first;
            if (!IsLive(e) || LiveCofaces(a, e, 1, &first) != 0)
            {
                continue;
            }
            int* ends = Faces(e, 1, &count);
            for (int n = 0; n < count; n++)
            {
                byte* p = Cell(a, 0, ends[n]);
                if (LiveCofaces(a, p, 0, &first) == 1)
                {
                    cut.Add((IntPtr)e);
                    cut.Add((IntPtr)p);
                }
            }
        }
        foreach (IntPtr e in cut)
        {
            *(int*)((byte*)e + 4) = -1;
        }
    }

    /// <summary>
    /// After edits, the classes and the list of parts again.
    /// </summary>
    public static unsafe void UpdateAfterEdits(CellComplex* a)
    {
        Classify(a);
        StoreComponents(a, Components(a, 4));
    }

    // The s1 mode: with s1Clr the surface part goes (MarkBareFaces) with what it leaves bare
    // (RemoveMarkedFaces), so the curves stay; without it the curves go (RemoveBareEdges) with the
    // points they leave bare (RemoveBarePoints).
    /// <summary>
    /// Marks every live element of dimension dim in no live element of the next one.
    /// </summary>
    static unsafe void MarkBare(CellComplex* a, int dim, int mark)
    {
        int first;
        for (int i = 0; i < CellCount(a, dim); i++)
        {
            byte* e = Cell(a, dim, i);
            if (IsLive(e) && LiveCofaces(a, e, dim, &first) == 0)
            {
                *(int*)(e + 4) = mark;
            }
        }
    }

    public static unsafe void MarkBareFaces(CellComplex* a)
    {
        MarkBare(a, 2, -2);
    }

    public static unsafe void RemoveMarkedFaces(CellComplex* a)
    {
        HashSet<IntPtr> surface = new HashSet<IntPtr>();
        for (int i = 0; i < CellCount(a, 2); i++)
        {
            if (*(int*)(Cell(a, 2, i) + 4) == -2)
            {
                surface.Add((IntPtr)Cell(a, 2, i));
                *(int*)(Cell(a, 2, i) + 4) = 0;
            }
        }
        RemoveWithBareFaces(a, 2, surface, -1);
    }

    public static unsafe void RemoveBareEdges(CellComplex* a)
    {
        MarkBare(a, 1, -1);
    }

    public static unsafe void RemoveBarePoints(CellComplex* a)
    {
        MarkBare(a, 0, -1);
    }
}
