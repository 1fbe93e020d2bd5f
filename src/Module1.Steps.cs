using System;
using System.Collections.Generic;

// The steps share one model: thinning of the cubical complex the tree stores. A live element
// that lies in exactly one live element of the next dimension is free, and the two are removed
// together (state 2, the removal time in bits 7..31). An element with no live coface is bare;
// the iteration it became bare is kept in bits 7..31 while it lives. A bare face (edge) that
// stays bare for at least the absolute threshold at 96 (104) and for at least the relative one
// at 100 (108) times the iteration count is part of the skeleton: it is marked kept (bit 0) and
// is never removed. The counters at 76, 80, 84 and 88 count removed points, edges, faces and
// cells; the iteration count is at 12.
internal partial class Module1 {
	internal static bool dbStop;

	// An element: where it is stored, its dimension and key (x, y, z, axis), and the header bit
	// and position of the deepest leaf that stores it.
	internal unsafe struct Elem {
		internal int* p;
		internal int dim, x, y, z, axis, bit;
		internal ulong pos;
	}

	/// <summary>
	/// The node holding voxel (x, y, z) at the deepest level, found with Leaf; its level is below
	/// the depth when the voxel lies in a shallow leaf, and -1 outside the tree.
	/// </summary>
	unsafe internal static byte* LeafAt(OcTree* a, int x, int y, int z, int* level)
	{
		int depth = *(((int*) ((byte*)a+ 8)));
		byte* node = (byte*)*(((uint*) ((byte*)a+ 4)));
		*level = -1;
		if (node == null || x < 0 || y < 0 || z < 0 || x >= 1 << depth || y >= 1 << depth || z >= 1 << depth) {
			return null;
		}
		int nLevel = 0;
		while (nLevel < depth) {
			int shift = depth - nLevel - 1;
			byte* next;
			int nextLevel;
			Leaf(node, nLevel, x >> shift & 1, y >> shift & 1, z >> shift & 1, &next, &nextLevel);
			if (nextLevel == nLevel) {
				break;
			}
			node = next;
			nLevel = nextLevel;
		}
		*level = nLevel;
		return node;
	}

	/// <summary>
	/// The stored element of a key, looked up in the cells around it with the get*Element
	/// helpers: a cell at voxel (x, y, z); a face of the given axis on the low side of that voxel;
	/// an edge along axis from grid point (x, y, z); a point at that grid point.
	/// </summary>
	unsafe internal static int* ElementAt(OcTree* a, int dim, int x, int y, int z, int axis)
	{
		int depth = *(((int*) ((byte*)a+ 8)));
		byte** cells = stackalloc byte*[8];
		int* levels = stackalloc int[8];
		int* g = stackalloc int[] { x, y, z };
		int* v = stackalloc int[3];
		int* e;
		int count = dim == 3 ? 1 : dim == 2 ? 2 : dim == 1 ? 4 : 8;
		for (int index = 0; index < count; index++) {
			v[0] = g[0];
			v[1] = g[1];
			v[2] = g[2];
			if (dim == 2) {
				v[axis] -= 1 - index;
			} else if (dim == 1) {
				v[EdgeAxisU(axis)] -= 1 - (index >> 1);
				v[EdgeAxisV(axis)] -= 1 - (index & 1);
			} else if (dim == 0) {
				v[0] -= 1 - (index >> 2);
				v[1] -= 1 - (index >> 1 & 1);
				v[2] -= 1 - (index & 1);
			}
			cells[index] = LeafAt(a, v[0], v[1], v[2], levels + index);
		}
		if (dim == 3) {
			getCellElement(cells[0], levels[0], depth, &e);
		} else if (dim == 2) {
			getFaceElement(cells, levels, axis, depth, &e);
		} else if (dim == 1) {
			getEdgeElement((EdgeNodeSlot*)cells, (EdgeLevelSlot*)levels, axis, depth, &e);
		} else {
			getPointElement((NodeSlot*)cells, (LevelSlot*)levels, depth, &e);
		}
		return e;
	}

	/// <summary>
	/// Adds every element stored in the deepest leaves under pNode to list, with its key.
	/// </summary>
	unsafe internal static void ListElements(OcTree* a, byte* pNode, int nLevel, ulong n64Pos, List<Elem> list)
	{
		int depth = *(((int*) ((byte*)a+ 8)));
		if (pNode == null) {
			return;
		}
		if (nLevel != depth) {
			if ((*pNode & 1) == 0) {
				for (int c = 0; c < 8; c++) {
					ListElements(a, (byte*)*(uint*)(pNode + 2 + 4 * c), nLevel + 1, getCornerPos(n64Pos, c >> 2, c >> 1 & 1, c & 1, nLevel + 1), list);
				}
			}
			return;
		}
		int* leaf = (int*)pNode;
		int* p = leaf + 1;
		int shift = 19 - depth;
		int* v = stackalloc int[3];
		for (int bit = 5; bit < 32; bit++) {
			if ((*leaf >> bit & 1) == 0) {
				continue;
			}
			v[0] = (int)(n64Pos >> 40 & 1048575) >> shift;
			v[1] = (int)(n64Pos >> 20 & 1048575) >> shift;
			v[2] = (int)(n64Pos & 1048575) >> shift;
			Elem e = new Elem { p = p++, dim = KindOfBit(bit), bit = bit, pos = n64Pos };
			if (e.dim == 2) {
				e.axis = (bit - 6) >> 1;
				v[e.axis] += (bit - 6) & 1;
			} else if (e.dim == 1) {
				e.axis = (bit - 12) >> 2;
				v[EdgeAxisU(e.axis)] += (bit - 12) >> 1 & 1;
				v[EdgeAxisV(e.axis)] += (bit - 12) & 1;
			} else if (e.dim == 0) {
				v[0] += (bit - 24) >> 2 & 1;
				v[1] += (bit - 24) >> 1 & 1;
				v[2] += (bit - 24) & 1;
			}
			e.x = v[0];
			e.y = v[1];
			e.z = v[2];
			list.Add(e);
		}
	}
	/// <summary>
	/// Every element the tree stores, with its key.
	/// </summary>
	unsafe internal static List<Elem> ListElements(OcTree* a)
	{
		List<Elem> list = new List<Elem>();
		ListElements(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0, 0, list);
		return list;
	}

	/// <summary>
	/// The live elements of the next dimension that contain e: 2 cells around a face, 4 faces
	/// around an edge, 6 edges at a point.
	/// </summary>
	unsafe internal static int LiveCofaces(OcTree* a, Elem e, int** first)
	{
		int count = 0;
		*first = null;
		int* g = stackalloc int[3];
		for (int n = 0; n < (e.dim == 2 ? 2 : e.dim == 1 ? 4 : e.dim == 0 ? 6 : 0); n++) {
			g[0] = e.x;
			g[1] = e.y;
			g[2] = e.z;
			int* c;
			if (e.dim == 2) {
				g[e.axis] -= n;
				c = ElementAt(a, 3, g[0], g[1], g[2], 0);
			} else if (e.dim == 1) {
				int faceAxis = n < 2 ? EdgeAxisU(e.axis) : EdgeAxisV(e.axis);
				g[n < 2 ? EdgeAxisV(e.axis) : EdgeAxisU(e.axis)] -= n & 1;
				c = ElementAt(a, 2, g[0], g[1], g[2], faceAxis);
			} else {
				g[n >> 1] -= n & 1;
				c = ElementAt(a, 1, g[0], g[1], g[2], n >> 1);
			}
			if (c != null && !IsDropped(*c)) {
				if (count++ == 0) {
					*first = c;
				}
			}
		}
		return count;
	}

	unsafe static void Drop(OcTree* a, int* e, int dim, int time)
	{
		*e = time << 7 | *e & 124 | 2;
		*(((int*) ((byte*)a+ 76 + 4 * dim))) += 1;
	}

	/// <summary>
	/// Removes the free pairs that are free now, each after checking it still is; kept elements
	/// stay. Returns the number of pairs removed.
	/// </summary>
	unsafe static int CollapseFreePairs(OcTree* a, List<Elem> list, int time)
	{
		List<Elem> candidates = new List<Elem>();
		int* c;
		foreach (Elem e in list) {
			if (e.dim < 3 && !IsDropped(*e.p) && !IsKept(*e.p) && LiveCofaces(a, e, &c) == 1 && !IsKept(*c)) {
				candidates.Add(e);
			}
		}
		int removed = 0;
		foreach (Elem e in candidates) {
			if (!IsDropped(*e.p) && LiveCofaces(a, e, &c) == 1) {
				Drop(a, e.p, e.dim, time);
				Drop(a, c, e.dim + 1, time);
				removed++;
			}
		}
		return removed;
	}

	/// <summary>
	/// Step eight: one thinning iteration. Bare faces and edges get their time, those that stayed
	/// bare long enough are kept, then the free pairs are removed; dbStop is set when none was.
	/// </summary>
	unsafe internal static void RunThinningIteration(OcTree* a)
	{
		long start = GetCurrentTime64(null);
		int time = *(((int*) ((byte*)a+ 12))) + 1;
		*(((int*) ((byte*)a+ 12))) = time;
		List<Elem> list = ListElements(a);
		int* c;
		foreach (Elem e in list) {
			if (e.dim == 0 || e.dim == 3 || IsDropped(*e.p) || LiveCofaces(a, e, &c) != 0) {
				continue;
			}
			if (*e.p >> 7 == 0) {
				*e.p |= time << 7;
			}
			float absolute = *(((float*) ((byte*)a+ (e.dim == 2 ? 96 : 104))));
			float relative = *(((float*) ((byte*)a+ (e.dim == 2 ? 100 : 108))));
			int life = time - (*e.p >> 7);
			if (life >= absolute && life >= relative * time) {
				*e.p |= 1;
			}
		}
		int removed = CollapseFreePairs(a, list, time);
		if (removed == 0) {
			dbStop = true;
		}
		Console.WriteLine("iteration " + time + ": " + removed + " pairs removed in " + TimeDifferenceSeconds(GetCurrentTime64(null), start) + " s");
	}

	/// <summary>
	/// Step nine's walker: every live element loses its kept mark and its time, so the process
	/// can run again from its first iteration.
	/// </summary>
	unsafe internal static void ResetElements(OcTree* a, byte* pNode, int nLevel)
	{
		if (nLevel == 0) {
			*(((int*) ((byte*)a+ 12))) = 0;
		}
		foreach (Elem e in ListElements(a)) {
			if (!IsDropped(*e.p)) {
				*e.p &= 124;
			}
		}
	}

	/// <summary>
	/// Step one: restore. Every removed element comes back and everything is kept
	/// (RestoreOcTreeElements), and the kept faces and edges lose their times (ClearLeafFlags). A
	/// tree with no root is left as it is.
	/// </summary>
	unsafe internal static void RestoreOcTree(OcTree* a)
	{
		if (*(((uint*) ((byte*)a+ 4))) == 0) {
			return;
		}
		RestoreOcTreeElements(a);
		ClearLeafFlags(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0);
	}

	/// <summary>
	/// Step two: collapse. Free pairs are removed until none is left, whatever their times, so
	/// only the kept elements and what they hold together remain.
	/// </summary>
	unsafe internal static void CollapseToKeptElements(OcTree* a)
	{
		long start = GetCurrentTimeAlt(null);
		List<Elem> list = ListElements(a);
		int time = *(((int*) ((byte*)a+ 12)));
		int total = 0;
		for (int removed = 1; removed > 0; total += removed) {
			removed = CollapseFreePairs(a, list, ++time);
		}
		*(((int*) ((byte*)a+ 12))) = time;
		Console.WriteLine("collapse: " + total + " pairs removed in " + ElapsedSeconds(GetCurrentTimeAlt(null), start) + " s");
	}

	unsafe static void KeepBare(OcTree* a, int dim)
	{
		int* c;
		foreach (Elem e in ListElements(a)) {
			if (e.dim == dim && !IsDropped(*e.p) && LiveCofaces(a, e, &c) == 0) {
				*e.p |= 1;
			}
		}
	}
	/// <summary>
	/// Step three: the bare faces (surface parts) are kept.
	/// </summary>
	unsafe internal static void KeepBareFaces(OcTree* a)
	{
		KeepBare(a, 2);
	}
	/// <summary>
	/// Step four: the bare edges (curve parts) are kept.
	/// </summary>
	unsafe internal static void KeepBareEdges(OcTree* a)
	{
		KeepBare(a, 1);
	}

	/// <summary>
	/// Drops the bare elements of dimension dim that are not kept, then the lower ones that this
	/// leaves bare and that are not kept, and marks their leaves (bit 4).
	/// </summary>
	unsafe static void DropBare(OcTree* a, int dim)
	{
		int* c;
		int time = *(((int*) ((byte*)a+ 12)));
		List<Elem> list = ListElements(a);
		HashSet<IntPtr> bare = new HashSet<IntPtr>();
		foreach (Elem e in list) {
			if (e.dim < dim && LiveCofaces(a, e, &c) == 0) {
				bare.Add((IntPtr)e.p);
			}
		}
		for (int d = dim; d >= 0; d--) {
			foreach (Elem e in list) {
				if (e.dim == d && !IsDropped(*e.p) && !IsKept(*e.p) && !bare.Contains((IntPtr)e.p) && LiveCofaces(a, e, &c) == 0) {
					Drop(a, e.p, d, time);
				}
			}
		}
		MarkLeavesWithDropped(a, (byte*)*(((uint*) ((byte*)a+ 4))), 0);
	}
	/// <summary>
	/// Step six, through DropBareEdgesAndCompact: DropBareEdges drops the curve parts (bare edges
	/// and the points left bare), CompactLeaves compacts the leaves, ClearKeptTimes restarts the
	/// times of the kept faces and edges. A tree with no root is left as it is.
	/// </summary>
	unsafe internal static void DropCurveParts(OcTree* a)
	{
		if (*(((uint*) ((byte*)a+ 4))) == 0) {
			return;
		}
		DropBareEdgesAndCompact(a);
	}
	unsafe internal static void DropBareEdges(OcTree* a, byte* pNode, int nLevel)
	{
		DropBare(a, 1);
	}
	unsafe internal static void CompactLeaves(OcTree* a, byte** pSlot, int nLevel)
	{
		CompactMarkedLeaves(a, pSlot, nLevel);
	}
	unsafe internal static void ClearKeptTimes(OcTree* a, byte* pNode, int nLevel)
	{
		ClearLeafFlags(a, pNode, nLevel);
	}
	/// <summary>
	/// Step seven, through DropBareFacesAndCompact: DropBareFaces drops the surface parts (bare
	/// faces and the edges and points left bare), CompactMarkedLeaves compacts the leaves.
	/// </summary>
	unsafe internal static void DropSurfaceParts(OcTree* a)
	{
		DropBareFacesAndCompact(a);
	}
	unsafe internal static void DropBareFaces(OcTree* a, byte* pNode, int nLevel)
	{
		DropBare(a, 2);
	}

	/// <summary>
	/// Step five's marking pass: every deepest leaf holding a dropped element gets mark bit 4.
	/// </summary>
	unsafe internal static void MarkLeavesWithDropped(OcTree* a, byte* pNode, int nLevel)
	{
		if (pNode == null) {
			return;
		}
		if (nLevel == *(((int*) ((byte*)a+ 8)))) {
			if (countElements2(pNode) != countElements((int*)pNode)) {
				*(int*)pNode |= 16;
			}
		} else if ((*pNode & 1) == 0) {
			for (int c = 0; c < 8; c++) {
				MarkLeavesWithDropped(a, (byte*)*(uint*)(pNode + 2 + 4 * c), nLevel + 1);
			}
		}
	}
	/// <summary>
	/// Compaction: each marked deepest leaf is copied without its dropped elements into a block
	/// of the right size, the old block is released and the slot points at the copy. At the root
	/// the whole tree then moves into fresh memory (ResetOcTree), which frees the old blocks.
	/// </summary>
	unsafe internal static void CompactMarkedLeaves(OcTree* a, byte** pSlot, int nLevel)
	{
		byte* node = (byte*)*(uint*)pSlot;
		MemoryManager* mm = (MemoryManager*)*((uint*) a);
		if (node == null) {
			return;
		}
		if (nLevel == *(((int*) ((byte*)a+ 8)))) {
			if ((*(int*)node & 16) != 0) {
				byte* copy = AllocateElementBlock(mm, countElements2(node));
				CopyNodeCompact(a, node, copy);
				ReleaseElementBlock(mm, node, countElements((int*)node));
				*(uint*)pSlot = (uint)copy;
			}
		} else if ((*node & 1) == 0) {
			for (int c = 0; c < 8; c++) {
				CompactMarkedLeaves(a, (byte**)(node + 2 + 4 * c), nLevel + 1);
			}
		}
		if (nLevel == 0) {
			ResetOcTree(a);
		}
	}
	/// <summary>
	/// Clears the work mark (bit 4) of every node before the rebuild moves them.
	/// </summary>
	unsafe internal static void ClearNodeMarks(OcTree* a, byte* pNode, int nLevel)
	{
		if (pNode == null) {
			return;
		}
		if (nLevel == *(((int*) ((byte*)a+ 8)))) {
			*(int*)pNode &= -17;
		} else {
			*pNode = (byte)(*pNode & 239);
			if ((*pNode & 1) == 0) {
				for (int c = 0; c < 8; c++) {
					ClearNodeMarks(a, (byte*)*(uint*)(pNode + 2 + 4 * c), nLevel + 1);
				}
			}
		}
	}

	/// <summary>
	/// Releases a whole subtree's nodes to the manager.
	/// </summary>
	unsafe static void ReleaseSubtree(OcTree* a, byte* pNode, int nLevel)
	{
		MemoryManager* mm = (MemoryManager*)*((uint*) a);
		if (nLevel == *(((int*) ((byte*)a+ 8)))) {
			ReleaseElementBlock(mm, pNode, countElements((int*)pNode));
		} else if ((*pNode & 1) != 0) {
			ReleaseLeafBlock(mm, pNode);
		} else {
			for (int c = 0; c < 8; c++) {
				ReleaseSubtree(a, (byte*)*(uint*)(pNode + 2 + 4 * c), nLevel + 1);
			}
			ReleaseNodeBlock(mm, pNode);
		}
	}
	/// <summary>
	/// Step five's first pass: a subtree above the deepest level whose leaves hold no live
	/// element becomes one shallow leaf.
	/// </summary>
	unsafe internal static void CollapseEmptySubtrees(OcTree* a, byte** pSlot, int nLevel)
	{
		byte* node = (byte*)*(uint*)pSlot;
		int depth = *(((int*) ((byte*)a+ 8)));
		if (node == null || nLevel >= depth || (*node & 1) != 0) {
			return;
		}
		bool empty = true;
		for (int c = 0; c < 8; c++) {
			byte** child = (byte**)(node + 2 + 4 * c);
			CollapseEmptySubtrees(a, child, nLevel + 1);
			byte* n = (byte*)*(uint*)child;
			empty &= nLevel + 1 < depth ? (*n & 1) != 0 : countElements2(n) == 0;
		}
		if (empty) {
			ReleaseSubtree(a, node, nLevel);
			byte* shallow = AllocateLeafBlock((MemoryManager*)*((uint*) a));
			*shallow = 1;
			*(uint*)pSlot = (uint)shallow;
		}
	}

	/// <summary>
	/// Depth span: the tree spans one level more. A new root holds the old one as its first child
	/// and shallow leaves beside it, and every level moves one down.
	/// </summary>
	unsafe internal static void AddRootLevel(OcTree* a, byte** pSlot, int nLevel)
	{
		int depth = *(((int*) ((byte*)a+ 8)));
		byte* root = (byte*)*(uint*)pSlot;
		MemoryManager* mm = (MemoryManager*)*((uint*) a);
		if (root == null || depth >= 19) {
			return;
		}
		byte* node = AllocateNodeBlock(mm);
		node[0] = 0;
		node[1] = 0;
		*(uint*)(node + 2) = (uint)root;
		for (int c = 1; c < 8; c++) {
			// Beside a root that was a deepest leaf, the new children are deepest leaves too.
			byte* empty = depth == 0 ? AllocateElementBlock(mm, 0) : AllocateLeafBlock(mm);
			if (depth == 0) {
				*(int*)empty = 1;
			} else {
				*empty = 1;
			}
			*(uint*)(node + 2 + 4 * c) = (uint)empty;
		}
		*(((int*) ((byte*)a+ 8))) = depth + 1;
		*(uint*)pSlot = (uint)node;
	}
}
