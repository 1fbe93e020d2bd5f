using System;
using System.Collections.Generic;
using std;

// The cell complex (CellComplex, 600 bytes) and its skeleton.
// Layout beside the fields Module names: the elements of dimension 0..3 as vector<element*> at
// 0, 16, 32 and 48; the byte volume (a vector of planes of rows of bytes) at 64 and its
// resolution at 80; the mesh (a Shape: vertices at +4, triangle corners at +20) at 84; the work
// queue at 136; the numbers of junctions and ends of the skeleton graph at 412 and 416.
// An element keeps at +4 the iteration it was removed at (0 while it lives, -1 when an edit
// removed it); a point keeps its grid position at +8, +12 and +16. Points, edges and faces keep
// a class in their packed type (0 inner, 1 free, 2 bare, 3 kept, 4 eroded) and the iteration they
// became bare as its value; a kept edge or face's mark radius is how long it stayed bare.
// The model is the octree steps' thinning: a live element in exactly one live element of the next
// dimension is free and goes with it; a bare face (edge) that stays bare for the face (edge)
// threshold of iterations is kept, so surfaces and curves of the shape survive as its skeleton.
internal partial class Module
{
    public static int iterNum;

    const int Inner = 0, Free = 1, Bare = 2, Kept = 3, Eroded = 4;

    static unsafe vector_elementptr* Cells(CellComplex* c, int dim) { return (vector_elementptr*)((nint)c + 16 * dim); }
    static unsafe int CellCount(CellComplex* c, int dim) { return (int)VectorSize(Cells(c, dim)); }
    static unsafe byte* Cell(CellComplex* c, int dim, int i) { return (byte*)((int*)*(int*)((nint)c + 16 * dim + 4))[i]; }
    static unsafe bool IsLive(byte* e) { return *(int*)(e + 4) == 0; }

    static unsafe int ClassOf(byte* e, int dim, int* value)
    {
        int type = Inner;
        *value = 0;
        if (dim == 0)
        {
            GetElementType((elementU_0d*)e, &type, value);
        }
        if (dim == 1)
        {
            GetElementType((elementU_1d*)e, &type, value);
        }
        if (dim == 2)
        {
            GetElementType((elementU_2d*)e, &type, value);
        }
        return type;
    }

    static unsafe void SetClass(byte* e, int dim, int type, int value)
    {
        if (dim == 0)
        {
            SetElementType((elementU_0d*)e, type, value);
        }
        if (dim == 1)
        {
            SetElementType((elementU_1d*)e, type, value);
        }
        if (dim == 2)
        {
            SetElementType((elementU_2d*)e, type, value);
        }
    }

    static unsafe int ClassOf(byte* e, int dim)
    {
        int value;
        return ClassOf(e, dim, &value);
    }

    /// <summary>
    /// The indices of the elements of dimension dim + 1 that contain e (-1 for none).
    /// </summary>
    static unsafe int* Cofaces(byte* e, int dim, int* count)
    {
        *count = dim == 0 ? 6 : dim == 1 ? GetCoboundaryCount((elementU_1d*)e) : dim == 2 ? GetCoboundaryCount((elementU_2d*)e) : 0;
        return dim == 0 ? (int*)(e + 20) : dim == 1 ? GetCoboundary((elementU_1d*)e) : dim == 2 ? GetCoboundary((elementU_2d*)e) : null;
    }

    static unsafe int* Faces(byte* e, int dim, int* count)
    {
        *count = dim == 1 ? GetBoundaryCount((elementU_1d*)e) : dim == 2 ? GetBoundaryCount((elementU_2d*)e) : dim == 3 ? GetBoundaryCount((elementU_3d*)e) : 0;
        return dim == 1 ? GetBoundary((elementU_1d*)e) : dim == 2 ? GetBoundary((elementU_2d*)e) : dim == 3 ? GetBoundary((elementU_3d*)e) : null;
    }

    static unsafe int LiveCofaces(CellComplex* c, byte* e, int dim, int* first)
    {
        int count, live = 0;
        int* co = Cofaces(e, dim, &count);
        *first = -1;
        for (int n = 0; n < count; n++)
        {
            if (co[n] >= 0 && IsLive(Cell(c, dim + 1, co[n])))
            {
                if (live++ == 0)
                {
                    *first = co[n];
                }
            }
        }
        return live;
    }

    /// <summary>
    /// Gives every live point, edge and face its class from its live cofaces, keeping the kept
    /// and eroded ones and the values.
    /// </summary>
    static unsafe void Classify(CellComplex* c)
    {
        for (int dim = 0; dim < 3; dim++)
        {
            for (int i = 0; i < CellCount(c, dim); i++)
            {
                byte* e = Cell(c, dim, i);
                int value, first, type = ClassOf(e, dim, &value);
                if (IsLive(e) && type != Kept && type != Eroded)
                {
                    int live = LiveCofaces(c, e, dim, &first);
                    SetClass(e, dim, live == 0 ? Bare : live == 1 ? Free : Inner, value);
                }
            }
        }
    }

    /// <summary>
    /// A fresh run; every element lives again, unclassified, the list at 548 is empty and
    /// no edits are counted (396, 404).
    /// </summary>
    public static unsafe void ResetSkeletonState(CellComplex* a)
    {
        for (int dim = 0; dim < 4; dim++)
        {
            for (int i = 0; i < CellCount(a, dim); i++)
            {
                byte* e = Cell(a, dim, i);
                *(int*)(e + 4) = 0;
                SetClass(e, dim, Inner, 0);
                if (dim == 1)
                {
                    SetMarkRadius((elementU_1d*)e, 0);
                }
                if (dim == 2)
                {
                    SetMarkRadius((elementU_2d*)e, 0);
                }
            }
        }
        FreePartList(a);
        *(int*)((nint)a + 396) = *(int*)((nint)a + 404) = 0;
        iterNum = 0;
    }

    /// <summary>
    /// The first classification, which elements are inner, free or bare.
    /// </summary>
    public static unsafe void ClassifyElements(CellComplex* a)
    {
        Classify(a);
    }

    /// <summary>
    /// The work queue gets every free element (its index times 4 plus its dimension).
    /// </summary>
    public static unsafe void QueueFreeElements(CellComplex* a)
    {
        queue_int* queue = (queue_int*)((nint)a + 136);
        Destroy(queue);
        Construct(queue);
        for (int dim = 0; dim < 3; dim++)
        {
            for (int i = 0; i < CellCount(a, dim); i++)
            {
                if (IsLive(Cell(a, dim, i)) && ClassOf(Cell(a, dim, i), dim) == Free)
                {
                    int code = i * 4 + dim;
                    PushBack(queue, &code);
                }
            }
        }
    }

    /// <summary>
    /// The thinning. Each iteration first dates the new bare faces and edges and keeps those
    /// bare for the threshold (344 faces, 340 edges), then removes the free pairs of the elements
    /// queued before it, queueing the faces of what it removed. iterNum is the last iteration.
    /// With nothing queued (nothing prepared) the complex and iterNum stay as they are.
    /// </summary>
    public static unsafe void RunThinning(CellComplex* a)
    {
        queue_int* queue = (queue_int*)((nint)a + 136);
        if (IsEmpty(queue))
        {
            return;
        }
        int time = 0;
        while (true)
        {
            time++;
            for (int dim = 1; dim < 3; dim++)
            {
                float threshold = *(float*)((nint)a + (dim == 2 ? 344 : 340));
                for (int i = 0; i < CellCount(a, dim); i++)
                {
                    byte* e = Cell(a, dim, i);
                    int value, first, type = ClassOf(e, dim, &value);
                    if (!IsLive(e) || type == Kept || LiveCofaces(a, e, dim, &first) != 0)
                    {
                        continue;
                    }
                    if (value == 0)
                    {
                        value = time;
                    }
                    int life = time - value;
                    SetClass(e, dim, life >= threshold ? Kept : Bare, value);
                    if (life >= threshold)
                    {
                        if (dim == 1)
                        {
                            SetMarkRadius((elementU_1d*)e, (byte)Math.Min(life, 255));
                        }
                        else
                        {
                            SetMarkRadius((elementU_2d*)e, (byte)Math.Min(life, 255));
                        }
                    }
                }
            }
            // The queued elements that are free now; removing one pair must not free others
            // within the same iteration.
            List<int> candidates = new List<int>();
            for (int layer = *(int*)((nint)queue + 16); layer > 0; layer--)
            {
                int code = *Front(queue);
                PopFront(queue);
                if (IsFreePair(a, code))
                {
                    candidates.Add(code);
                }
            }
            int removed = 0;
            foreach (int code in candidates)
            {
                int dim = code & 3, coface;
                byte* e = Cell(a, dim, code >> 2);
                if (!IsFreePair(a, code))
                {
                    continue;
                }
                LiveCofaces(a, e, dim, &coface);
                byte* up = Cell(a, dim + 1, coface);
                *(int*)(e + 4) = time;
                *(int*)(up + 4) = time;
                removed++;
                int count;
                int* faces = Faces(up, dim + 1, &count);
                for (int n = 0; n < count; n++)
                {
                    int next = faces[n] * 4 + dim;
                    PushBack(queue, &next);
                }
                faces = Faces(e, dim, &count);
                for (int n = 0; n < count; n++)
                {
                    int next = faces[n] * 4 + dim - 1;
                    PushBack(queue, &next);
                }
            }
            if (removed == 0)
            {
                break;
            }
            CheckEvents();
        }
        while (!IsEmpty(queue))
        {
            PopFront(queue);
        }
        iterNum = time;
    }

    /// <summary>
    /// Whether the element of a queue code is free: live, not kept, in exactly one live element
    /// of the next dimension, which is not kept either.
    /// </summary>
    static unsafe bool IsFreePair(CellComplex* a, int code)
    {
        int dim = code & 3, coface;
        byte* e = Cell(a, dim, code >> 2);
        return dim < 3 && IsLive(e) && ClassOf(e, dim) != Kept && LiveCofaces(a, e, dim, &coface) == 1 && (dim + 1 == 3 || ClassOf(Cell(a, dim + 1, coface), dim + 1) != Kept);
    }

    /// <summary>
    /// The classes the view colours by, from the current state.
    /// </summary>
    public static unsafe void UpdateDisplayClasses(CellComplex* a)
    {
        Classify(a);
    }

    /// <summary>
    /// Whether element i of dimension dim is live and of a dimension below dims.
    /// </summary>
    static unsafe bool InComponent(CellComplex* a, int dim, int i, int dims)
    {
        return dim < dims && IsLive(Cell(a, dim, i));
    }

    /// <summary>
    /// The connected parts of the live complex of the dimensions below dims (through shared
    /// faces), each as the codes of its elements.
    /// </summary>
    static unsafe List<List<int>> Components(CellComplex* a, int dims)
    {
        List<List<int>> parts = new List<List<int>>();
        HashSet<int> seen = new HashSet<int>();
        for (int dim = 0; dim < 4; dim++)
        {
            for (int i = 0; i < CellCount(a, dim); i++)
            {
                if (!InComponent(a, dim, i, dims) || !seen.Add(i * 4 + dim))
                {
                    continue;
                }
                List<int> part = new List<int>();
                Stack<int> stack = new Stack<int>();
                stack.Push(i * 4 + dim);
                while (stack.Count > 0)
                {
                    int code = stack.Pop(), d = code & 3, count;
                    part.Add(code);
                    byte* e = Cell(a, d, code >> 2);
                    int* near = Faces(e, d, &count);
                    for (int n = 0; n < count; n++)
                    {
                        if (near[n] >= 0 && InComponent(a, d - 1, near[n], dims) && seen.Add(near[n] * 4 + d - 1))
                        {
                            stack.Push(near[n] * 4 + d - 1);
                        }
                    }
                    near = Cofaces(e, d, &count);
                    for (int n = 0; n < count; n++)
                    {
                        if (near[n] >= 0 && InComponent(a, d + 1, near[n], dims) && seen.Add(near[n] * 4 + d + 1))
                        {
                            stack.Push(near[n] * 4 + d + 1);
                        }
                    }
                }
                parts.Add(part);
            }
        }
        return parts;
    }

    /// <summary>
    /// Fills the list at 548 with one vector&lt;int&gt; of element codes per part.
    /// </summary>
    static unsafe void StoreComponents(CellComplex* a, List<List<int>> parts)
    {
        FreePartList(a);
        if (parts.Count == 0)
        {
            return;
        }
        int list = (int)@new((uint)(16 * parts.Count));
        for (int p = 0; p < parts.Count; p++)
        {
            vector_int* entry = (vector_int*)(list + 16 * p);
            ConstructFromRange(entry, parts[p].Count, 0);
            for (int n = 0; n < parts[p].Count; n++)
            {
                ((int*)*(int*)((nint)entry + 4))[n] = parts[p][n];
            }
        }
        *(int*)((nint)a + 552) = list;
        *(int*)((nint)a + 556) = list + 16 * parts.Count;
        *(int*)((nint)a + 560) = list + 16 * parts.Count;
    }

    /// <summary>
    /// The result. Parts of the skeleton smaller than the patch sizes (faces at 368, edges
    /// of a part without faces at 364) are removed, and the list at 548 holds the parts left.
    /// </summary>
    public static unsafe void CollectSkeletonParts(CellComplex* a)
    {
        foreach (List<int> part in Components(a, 4))
        {
            int[] count = new int[4];
            foreach (int code in part)
            {
                count[code & 3]++;
            }
            if (count[3] == 0 && (count[2] > 0 ? count[2] < *(int*)((nint)a + 368) : count[1] < *(int*)((nint)a + 364)))
            {
                foreach (int code in part)
                {
                    *(int*)(Cell(a, code & 3, code >> 2) + 4) = Math.Max(iterNum, 1);
                }
            }
        }
        StoreComponents(a, Components(a, 4));
    }

    /// <summary>
    /// The byte of voxel (x, y, z) in the volume: planes of 16-byte rows of bytes.
    /// </summary>
    static unsafe byte* Voxel(CellComplex* a, int x, int y, int z)
    {
        int plane = *(int*)((nint)a + 68) + 16 * x;
        int row = *(int*)(plane + 4) + 16 * y;
        return (byte*)(*(int*)(row + 4) + z);
    }

    /// <summary>
    /// A zeroed volume of resolution n, made by copying one row and one plane.
    /// </summary>
    static unsafe void NewVolume(CellComplex* a, int n)
    {
        vector_uchar* row = (vector_uchar*)@new(16u);
        AllocateStorage(row, (uint)n);
        for (int z = 0; z < n; z++)
        {
            ((byte*)*(int*)((nint)row + 4))[z] = 0;
        }
        *(int*)((nint)row + 8) = *(int*)((nint)row + 4) + n;
        vector_vector_uchar* plane = (vector_vector_uchar*)@new(16u);
        AllocateStorage(plane, (uint)n);
        for (int y = 0; y < n; y++)
        {
            ConstructByteVectorAt((vector_uchar*)(*(int*)((nint)plane + 4) + 16 * y), row);
        }
        *(int*)((nint)plane + 8) = *(int*)((nint)plane + 4) + 16 * n;
        int planes = (int)@new((uint)(16 * n));
        for (int x = 0; x < n; x++)
        {
            ConstructRowAt((vector_vector_uchar*)(planes + 16 * x), plane);
        }
        *(int*)((nint)a + 68) = planes;
        *(int*)((nint)a + 72) = planes + 16 * n;
        *(int*)((nint)a + 76) = planes + 16 * n;
        *(int*)((nint)a + 80) = n;
        DestroyRowAt(plane);
        delete(plane);
        DestroyByteVectorAt(row);
        delete(row);
    }

    static unsafe void FreeVolume(CellComplex* a)
    {
        int planes = *(int*)((nint)a + 68);
        for (int x = 0; planes != 0 && x < *(int*)((nint)a + 80); x++)
        {
            DestroyRowAt((vector_vector_uchar*)(planes + 16 * x));
        }
        if (planes != 0)
        {
            delete((void*)planes);
        }
        *(int*)((nint)a + 68) = *(int*)((nint)a + 72) = *(int*)((nint)a + 76) = 0;
    }

    /// <summary>
    /// One axis of the voxelization. Rays along axis direction through the voxel centres
    /// collect their hits with the mesh's triangles in HitRecord lists; a voxel between an odd
    /// and an even hit is inside along that axis (bit direction of its byte). After the last
    /// axis a voxel inside along at least two axes is full, and the complex is made of them.
    /// </summary>
    public static unsafe void VoxelizeAlongAxis(CellComplex* a, int direction)
    {
        int n = *(int*)((nint)a + 80);
        ShapeNameSpace.Shape* mesh = (ShapeNameSpace.Shape*)((nint)a + 84);
        if (n <= 0 || *(int*)((nint)mesh + 8) == 0)
        {
            return;
        }
        int u = (direction + 1) % 3, v = (direction + 2) % 3;
        // Every ray's hit list starts as a copy of an empty one.
        HitRecord* empty = (HitRecord*)@new(12u);
        _List_nod_Hit._Node* emptyHead = Allocate(1u, (_List_nod_Hit._Node*)null);
        *(int*)emptyHead = *(int*)((nint)emptyHead + 4) = (int)emptyHead;
        *(int*)((nint)empty + 4) = (int)emptyHead;
        *(int*)((nint)empty + 8) = 0;
        HitRecord* rays = (HitRecord*)@new((uint)(12 * n * n));
        for (int r = 0; r < n * n; r++)
        {
            Construct((HitRecord*)((nint)rays + 12 * r), empty);
        }
        Destroy((list_Hit*)empty);
        delete(empty);
        // A one-hit range for the list insert: a node whose next link is null, the hit at +8.
        byte* single = (byte*)@new(80u);
        double* h = (double*)(single + 8);
        double* p = stackalloc double[9];
        int* g = stackalloc int[3];
        uint* corner = (uint*)*(int*)((nint)mesh + 24);
        for (uint t = 0; t + 2 < VectorSize((vector_uint*)((nint)mesh + 20)); t += 3)
        {
            for (int k = 0; k < 9; k++)
            {
                p[k] = (((double*)(*(int*)((nint)mesh + 8) + 48 * (int)corner[t + k / 3]))[k % 3] + 0.5) * (n - 2) + 1;
            }
            double d = (p[3 + v] - p[6 + v]) * (p[u] - p[6 + u]) + (p[6 + u] - p[3 + u]) * (p[v] - p[6 + v]);
            if (d == 0)
            {
                continue;
            }
            int fromU = Math.Max(0, (int)Math.Min(p[u], Math.Min(p[3 + u], p[6 + u])) - 1), toU = Math.Min(n - 1, (int)Math.Max(p[u], Math.Max(p[3 + u], p[6 + u])) + 1);
            int fromV = Math.Max(0, (int)Math.Min(p[v], Math.Min(p[3 + v], p[6 + v])) - 1), toV = Math.Min(n - 1, (int)Math.Max(p[v], Math.Max(p[3 + v], p[6 + v])) + 1);
            for (int i = fromU; i <= toU; i++)
            {
                for (int j = fromV; j <= toV; j++)
                {
                    // Barycentric coordinates of the ray in the triangle's projection; the ray
                    // is moved off the centre a little so it never runs along a mesh edge.
                    double x = i + 0.5 + 1.3e-5, y = j + 0.5 + 2.9e-5;
                    double l0 = ((p[3 + v] - p[6 + v]) * (x - p[6 + u]) + (p[6 + u] - p[3 + u]) * (y - p[6 + v])) / d;
                    double l1 = ((p[6 + v] - p[v]) * (x - p[6 + u]) + (p[u] - p[6 + u]) * (y - p[6 + v])) / d;
                    double l2 = 1 - l0 - l1;
                    if (l0 < 0 || l1 < 0 || l2 < 0)
                    {
                        continue;
                    }
                    h[direction] = l0 * p[direction] + l1 * p[3 + direction] + l2 * p[6 + direction];
                    h[u] = x;
                    h[v] = y;
                    h[3] = h[4] = h[5] = 0;
                    h[6] = l0;
                    h[7] = l1;
                    h[8] = l2;
                    *(int*)single = 0;
                    list_Hit* list = (list_Hit*)((nint)rays + 12 * (i * n + j));
                    list_Hit.iterator where;
                    list_Hit.const_iterator first, last;
                    *(int*)&where = *(int*)((nint)list + 4);
                    *(int*)&first = (int)single;
                    *(int*)&last = 0;
                    Insert(list, where, first, last, default(forward_iterator_tag));
                }
            }
        }
        delete(single);
        List<double> depths = new List<double>();
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < n; j++)
            {
                list_Hit* list = (list_Hit*)((nint)rays + 12 * (i * n + j));
                depths.Clear();
                int head = *(int*)((nint)list + 4);
                for (int node = *(int*)head; node != head; node = *(int*)node)
                {
                    depths.Add(((double*)(node + 8))[direction]);
                }
                depths.Sort();
                for (int k = 0, below = 0; k < n; k++)
                {
                    while (below < depths.Count && depths[below] < k + 0.5)
                    {
                        below++;
                    }
                    g[direction] = k;
                    g[u] = i;
                    g[v] = j;
                    if ((below & 1) == 1)
                    {
                        *Voxel(a, g[0], g[1], g[2]) |= (byte)(1 << direction);
                    }
                }
                Destroy(list);
            }
        }
        delete(rays);
        if (direction == 2)
        {
            BuildComplex(a);
        }
    }

    static long Key(int dim, int axis, int x, int y, int z)
    {
        return (long)dim << 60 | (long)axis << 56 | (long)x << 36 | (long)y << 18 | (long)z;
    }

    static int Index(Dictionary<long, int> keys, List<long> order, long key)
    {
        int index;
        if (!keys.TryGetValue(key, out index))
        {
            index = order.Count;
            keys[key] = index;
            order.Add(key);
        }
        return index;
    }

    static int Find(Dictionary<long, int> keys, long key)
    {
        int index;
        return keys.TryGetValue(key, out index) ? index : -1;
    }

    /// <summary>
    /// Makes the complex of the full voxels: each voxel's cell with the faces, edges and points
    /// of its boundary, shared ones once, with their boundary and coboundary indices.
    /// </summary>
    static unsafe void BuildComplex(CellComplex* a)
    {
        FreeElements(a);
        FreePartList(a);
        Destroy((queue_int*)((nint)a + 136));
        int n = *(int*)((nint)a + 80);
        Dictionary<long, int>[] keys = new Dictionary<long, int>[4];
        List<long>[] order = new List<long>[4];
        for (int d = 0; d < 4; d++)
        {
            keys[d] = new Dictionary<long, int>();
            order[d] = new List<long>();
        }
        int* g = stackalloc int[3];
        for (int x = 0; x < n; x++)
        {
            for (int y = 0; y < n; y++)
            {
                for (int z = 0; z < n; z++)
                {
                    int bits = *Voxel(a, x, y, z) & 7;
                    if ((bits & 1) + (bits >> 1 & 1) + (bits >> 2) < 2)
                    {
                        continue;
                    }
                    Index(keys[3], order[3], Key(3, 0, x, y, z));
                    for (int m = 0; m < 8; m++)
                    {
                        Index(keys[0], order[0], Key(0, 0, x + (m >> 2), y + (m >> 1 & 1), z + (m & 1)));
                    }
                    for (int axis = 0; axis < 3; axis++)
                    {
                        for (int s = 0; s < 4; s++)
                        {
                            g[0] = x;
                            g[1] = y;
                            g[2] = z;
                            g[(axis + 1) % 3] += s & 1;
                            g[(axis + 2) % 3] += s >> 1;
                            Index(keys[1], order[1], Key(1, axis, g[0], g[1], g[2]));
                            g[(axis + 1) % 3] -= s & 1;
                            g[(axis + 2) % 3] -= s >> 1;
                            if (s < 2)
                            {
                                g[axis] += s;
                                Index(keys[2], order[2], Key(2, axis, g[0], g[1], g[2]));
                            }
                        }
                    }
                }
            }
        }
        int[] sizes = { 48, 52, 52, 44 };
        for (int d = 0; d < 4; d++)
        {
            vector_elementptr* cells = Cells(a, d);
            Construct(cells);
            AllocateStorage(cells, (uint)order[d].Count);
            int* slot = (int*)*(int*)((nint)cells + 4);
            for (int i = 0; i < order[d].Count; i++)
            {
                byte* e = (byte*)@new((uint)sizes[d]);
                for (int b = 0; b < sizes[d]; b += 4)
                {
                    *(int*)(e + b) = 0;
                }
                long key = order[d][i];
                int axis = (int)(key >> 56 & 15), x = (int)(key >> 36 & 262143), y = (int)(key >> 18 & 262143), z = (int)(key & 262143);
                int u = (axis + 1) % 3, v = (axis + 2) % 3;
                int* co = d == 0 ? (int*)(e + 20) : d == 1 ? GetCoboundary((elementU_1d*)e) : d == 2 ? GetCoboundary((elementU_2d*)e) : null;
                int count;
                int* faces = Faces(e, d, &count);
                for (int k = 0; k < count; k++)
                {
                    g[0] = x;
                    g[1] = y;
                    g[2] = z;
                    if (d == 1)
                    {
                        g[axis] += k;
                        faces[k] = Find(keys[0], Key(0, 0, g[0], g[1], g[2]));
                    }
                    else if (d == 2)
                    {
                        g[k < 2 ? v : u] += k & 1;
                        faces[k] = Find(keys[1], Key(1, k < 2 ? u : v, g[0], g[1], g[2]));
                    }
                    else
                    {
                        g[k >> 1] += k & 1;
                        faces[k] = Find(keys[2], Key(2, k >> 1, g[0], g[1], g[2]));
                    }
                }
                for (int k = 0; d < 3 && k < (d == 0 ? 6 : d == 1 ? 4 : 2); k++)
                {
                    g[0] = x;
                    g[1] = y;
                    g[2] = z;
                    if (d == 0)
                    {
                        g[k >> 1] -= k & 1;
                        co[k] = Find(keys[1], Key(1, k >> 1, g[0], g[1], g[2]));
                    }
                    else if (d == 1)
                    {
                        g[k < 2 ? v : u] -= k & 1;
                        co[k] = Find(keys[2], Key(2, k < 2 ? u : v, g[0], g[1], g[2]));
                    }
                    else
                    {
                        g[axis] -= 1 - k;
                        co[k] = Find(keys[3], Key(3, 0, g[0], g[1], g[2]));
                    }
                }
                if (d == 0)
                {
                    *(int*)(e + 8) = x;
                    *(int*)(e + 12) = y;
                    *(int*)(e + 16) = z;
                }
                slot[i] = (int)e;
            }
            *(int*)((nint)cells + 8) = (int)(slot + order[d].Count);
        }
        ResetSkeletonState(a);
        ClassifyElements(a);
    }

    /// <summary>
    /// Frees every element and the four element vectors.
    /// </summary>
    public static unsafe void FreeElements(CellComplex* a)
    {
        for (int d = 0; d < 4; d++)
        {
            for (int i = 0; i < CellCount(a, d); i++)
            {
                delete(Cell(a, d, i));
            }
            Destroy(Cells(a, d));
        }
    }

    /// <summary>
    /// Frees the list at 548 and its entries; nothing is selected.
    /// </summary>
    public static unsafe void FreePartList(CellComplex* a)
    {
        for (int entry = *(int*)((nint)a + 552); entry != 0 && entry < *(int*)((nint)a + 556); entry += 16)
        {
            if (*(int*)(entry + 4) != 0)
            {
                delete((void*)*(int*)(entry + 4));
            }
        }
        if (*(int*)((nint)a + 552) != 0)
        {
            delete((void*)*(int*)((nint)a + 552));
        }
        *(int*)((nint)a + 552) = *(int*)((nint)a + 556) = *(int*)((nint)a + 560) = *(int*)((nint)a + 564) = 0;
    }

    /// <summary>
    /// Frees the work queue, the volume and the mesh, and clears the times and the edits.
    /// </summary>
    public static unsafe void FreeWorkData(CellComplex* a)
    {
        Destroy((queue_int*)((nint)a + 136));
        FreeVolume(a);
        Destroy((ShapeNameSpace.Shape*)((nint)a + 84));
        *(int*)((nint)a + 80) = 0;
        *(int*)((nint)a + 316) = *(int*)((nint)a + 532) = *(int*)((nint)a + 536) = *(int*)((nint)a + 540) = 0;
        *(int*)((nint)a + 396) = *(int*)((nint)a + 404) = 0;
        iterNum = 0;
    }
}
