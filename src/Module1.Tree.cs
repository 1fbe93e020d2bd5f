using System;
using System.Collections.Generic;
using System.Text;

internal partial class Module1 {
	// The display flags at 113..122 of the tree, in order, and what the 3D view draws for each.
	internal static readonly string[] DisplayFlagNames = { "Faces", "Edges", "Points", "Cells", "Solid cells", "Octree", "Dropped faces", "Dropped points", "Kept points, edges", "Kept cells, faces" };

	unsafe internal static void DrawOcTreeByFlags(OcTree* tree)
	{
		sbyte* flag = (sbyte*)((byte*)tree + 113);
		if (flag[0] != 0) {
			DrawOcTreeFaces(tree);
		}
		if (flag[1] != 0) {
			DrawOcTreeEdges(tree);
		}
		if (flag[2] != 0) {
			DrawOcTreePoints(tree);
		}
		if (flag[3] != 0) {
			DrawOcTreeCells(tree);
		}
		if (flag[4] != 0) {
			DrawOcTreeSolidCells(tree);
		}
		if (flag[5] != 0) {
			DrawOcTreeStructure(tree);
		}
		if (flag[6] != 0) {
			DrawOcTreeDroppedFaces(tree);
		}
		if (flag[7] != 0) {
			DrawOcTreeDroppedPoints(tree);
		}
		if (flag[8] != 0) {
			DrawOcTreeKeptPointsAndEdges(tree);
		}
		if (flag[9] != 0) {
			DrawOcTreeKeptCells(tree);
			DrawOcTreeKeptFaces(tree);
		}
	}

	// An element's state is its low two bits: 2 is dropped (CopyNodeCompact leaves it out), any
	// other value is live; bit 0 set marks it kept.
	internal static bool IsDropped(int e)
	{
		return (e & 3) == 2;
	}
	internal static bool IsKept(int e)
	{
		return (e & 1) != 0;
	}

	// The four element kinds of a deepest leaf's header, by header bit.
	internal static int KindOfBit(int bit)
	{
		return bit == 5 ? 3 : bit < 12 ? 2 : bit < 24 ? 1 : 0;
	}

	/// <summary>
	/// Maps a corner of the tree's space to the view: the root spans -0.5..0.5 on each axis.
	/// </summary>
	unsafe static void CornerPoint(ulong n64Pos, int dx, int dy, int dz, int size, float* pt)
	{
		float* center = stackalloc float[] { 262144, 262144, 262144 };
		pt[0] = (float)((n64Pos >> 40 & 1048575) + (ulong)(dx * size));
		pt[1] = (float)((n64Pos >> 20 & 1048575) + (ulong)(dy * size));
		pt[2] = (float)((n64Pos & 1048575) + (ulong)(dz * size));
		NormalizePointAroundCenter(pt, center, 524288);
	}

	// The two axes across an edge along d, in this order: x gives (y, z), y gives (x, z), z (x, y).
	internal static int EdgeAxisU(int d) { return d == 0 ? 1 : 0; }
	internal static int EdgeAxisV(int d) { return d == 2 ? 1 : 2; }

	unsafe static void EmitCorner(ulong n64Pos, int* off, int size)
	{
		float* pt = stackalloc float[3];
		CornerPoint(n64Pos, off[0], off[1], off[2], size, pt);
		glVertex3fv(pt);
	}
	/// <summary>
	/// The four corners of the quad on side (0 low, 1 high) of axis of the cube at n64Pos, in the
	/// order that goes round its outward normal: (u, v) is (y, z) for +x and (z, y) for -x.
	/// </summary>
	unsafe static void FaceCorners(ulong n64Pos, int size, int axis, int side, float* pts)
	{
		int u = (axis + 2 - side) % 3, v = (axis + 1 + side) % 3;
		int* off = stackalloc int[3];
		off[axis] = side;
		for (int n = 0; n < 4; n++) {
			off[u] = n == 1 || n == 2 ? 1 : 0;
			off[v] = n >= 2 ? 1 : 0;
			CornerPoint(n64Pos, off[0], off[1], off[2], size, pts + 3 * n);
		}
	}
	unsafe static void EmitFace(ulong n64Pos, int size, int axis, int side)
	{
		float* normal = stackalloc float[3];
		float* pts = stackalloc float[12];
		normal[axis] = side == 0 ? -1 : 1;
		glNormal3fv(normal);
		FaceCorners(n64Pos, size, axis, side, pts);
		for (int n = 0; n < 4; n++) {
			glVertex3fv(pts + 3 * n);
		}
	}
	unsafe static void EmitEdge(ulong n64Pos, int size, int d, int m)
	{
		int* off = stackalloc int[3];
		off[EdgeAxisU(d)] = m >> 1;
		off[EdgeAxisV(d)] = m & 1;
		EmitCorner(n64Pos, off, size);
		off[d] = 1;
		EmitCorner(n64Pos, off, size);
	}
	unsafe static void EmitPoint(ulong n64Pos, int size, int c)
	{
		int* off = stackalloc int[] { c >> 2 & 1, c >> 1 & 1, c & 1 };
		EmitCorner(n64Pos, off, size);
	}
	unsafe static void EmitCellCenter(ulong n64Pos, int size)
	{
		float* pt = stackalloc float[3];
		CornerPoint(n64Pos + ((ulong)(size / 2) << 40 | (ulong)(size / 2) << 20 | (ulong)(size / 2)), 0, 0, 0, size, pt);
		glVertex3fv(pt);
	}

	// Which elements a walker draws: 0 the live ones, 1 the dropped ones, 2 the kept live ones.
	static bool IsDrawn(int value, int which)
	{
		if (which == 1) {
			return IsDropped(value);
		}
		return !IsDropped(value) && (which == 0 || IsKept(value));
	}

	/// <summary>
	/// Emits, for every deepest leaf under pNode, the elements of one kind (3 cells, 2 faces,
	/// 1 edges, 0 points) that IsDrawn selects, coloured by state.
	/// </summary>
	unsafe static void DrawElements(OcTree* a, byte* pNode, int nLevel, ulong n64Pos, int kind, int which, bool cubes)
	{
		int size = 1 << 19 - *(((int*) ((byte*)a+ 8)));
		List<Elem> list = new List<Elem>();
		ListElements(a, pNode, nLevel, n64Pos, list);
		foreach (Elem e in list) {
			int value = *e.p;
			if (e.dim != kind || !IsDrawn(value, which)) {
				continue;
			}
			if (IsDropped(value)) {
				glColor3f(0.6f, 0.25f, 0.25f);
			} else if (IsKept(value)) {
				glColor3f(1, 0.6f, 0.1f);
			} else {
				glColor3f(0.55f, 0.75f, 1);
			}
			if (kind == 3 && cubes) {
				for (int f = 0; f < 6; f++) {
					EmitFace(e.pos, size, f >> 1, f & 1);
				}
			} else if (kind == 3) {
				EmitCellCenter(e.pos, size);
			} else if (kind == 2) {
				EmitFace(e.pos, size, (e.bit - 6) >> 1, (e.bit - 6) & 1);
			} else if (kind == 1) {
				EmitEdge(e.pos, size, (e.bit - 12) >> 2, (e.bit - 12) & 3);
			} else {
				EmitPoint(e.pos, size, e.bit - 24);
			}
		}
	}

	// The draw walkers, each between the glBegin and glEnd of its wrapper.
	unsafe internal static void EmitLiveFaces(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 2, 0, false); }
	unsafe internal static void EmitLiveEdges(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 1, 0, false); }
	unsafe internal static void EmitLivePoints(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 0, 0, false); }
	unsafe internal static void EmitLiveCells(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 3, 0, false); }
	unsafe internal static void EmitSolidCells(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 3, 0, true); }
	unsafe internal static void EmitDroppedFaces(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 2, 1, false); }
	unsafe internal static void EmitDroppedPoints(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 0, 1, false); }
	unsafe internal static void EmitKeptPoints(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 0, 2, false); }
	unsafe internal static void EmitKeptEdges(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 1, 2, false); }
	unsafe internal static void EmitKeptCells(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 3, 2, false); }
	unsafe internal static void EmitKeptFaces(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { DrawElements(a, pNode, nLevel, n64Pos, 2, 2, false); }
	/// <summary>
	/// The octree itself: the twelve edges of every leaf, empty deepest leaves left out.
	/// </summary>
	unsafe internal static void EmitOcTreeEdges(OcTree* a, byte* pNode, int nLevel, ulong n64Pos)
	{
		if (pNode == null) {
			return;
		}
		if ((*pNode & 1) == 0) {
			for (int c = 0; c < 8; c++) {
				EmitOcTreeEdges(a, (byte*)*(uint*)(pNode + 2 + 4 * c), nLevel + 1, getCornerPos(n64Pos, c >> 2, c >> 1 & 1, c & 1, nLevel + 1));
			}
			return;
		}
		if (nLevel == *(((int*) ((byte*)a+ 8))) && (*(int*)pNode & 32) == 0) {
			return;
		}
		glColor3f(0.5f, 0.5f, 0.5f);
		for (int m = 0; m < 12; m++) {
			EmitEdge(n64Pos, 1 << 19 - nLevel, m >> 2, m & 3);
		}
	}

	// Octree files (Open reads them, Save writes them):
	//   a line "OCTREE", then binary little-endian data: int depth (0..19), then the nodes
	//   depth first from the root. A node above the deepest level is its header byte, followed
	//   for an internal node (bit 0 clear) by its second byte and its 8 children in child order;
	//   a shallow leaf (bit 0 set) is that byte alone. A deepest-level node is its int header and
	//   one int per element (countElements of the header).
	// A file that does not follow this leaves the tree empty.
	unsafe static byte* ReadNode(OcTree* a, _iobuf* f, int nLevel, int depth)
	{
		MemoryManager* mm = (MemoryManager*)*((uint*) a);
		if (nLevel == depth) {
			int header;
			if (fread(&header, 4, 1, f) != 1 || (header & 1) == 0) {
				return null;
			}
			int n = countElements(&header);
			byte* leaf = AllocateElementBlock(mm, n);
			*(int*)leaf = header;
			return fread(leaf + 4, 4, (uint)n, f) == (uint)n ? leaf : null;
		}
		byte* b = stackalloc byte[2];
		if (fread(b, 1, 1, f) != 1) {
			return null;
		}
		if ((b[0] & 1) != 0) {
			byte* shallow = AllocateLeafBlock(mm);
			*shallow = b[0];
			return shallow;
		}
		byte* node = AllocateNodeBlock(mm);
		if (fread(b + 1, 1, 1, f) != 1) {
			return null;
		}
		node[0] = b[0];
		node[1] = b[1];
		for (int c = 0; c < 8; c++) {
			byte* child = ReadNode(a, f, nLevel + 1, depth);
			if (child == null) {
				return null;
			}
			*(uint*)(node + 2 + 4 * c) = (uint)child;
		}
		return node;
	}
	unsafe static readonly sbyte* ReadBinary = Crt.str("rb");
	unsafe static readonly sbyte* WriteBinary = Crt.str("wb");
	unsafe static bool ReadKeyword(_iobuf* f, string keyword)
	{
		sbyte* line = stackalloc sbyte[64];
		sbyte* key = Crt.str(keyword);
		bool ok = fgets(line, 64, f) != null && strncmp(line, key, (uint)keyword.Length) == 0;
		Crt.free(key);
		return ok;
	}
	/// <summary>
	/// A newly read tree starts with no iteration and no removal counted (offsets 12 and 76..88).
	/// </summary>
	unsafe static void ClearStepState(OcTree* a)
	{
		*(((int*) ((byte*)a+ 12))) = 0;
		for (int n = 76; n <= 88; n += 4) {
			*(((int*) ((byte*)a+ n))) = 0;
		}
	}
	unsafe internal static void ReadOcTreeFile(OcTree* a, sbyte* fname)
	{
		ClearStepState(a);
		_iobuf* f = fopen(fname, ReadBinary);
		if (f == null) {
			return;
		}
		int depth;
		if (ReadKeyword(f, "OCTREE") && fread(&depth, 4, 1, f) == 1 && depth >= 0 && depth <= 19) {
			*(((int*) ((byte*)a+ 8))) = depth;
			*(((uint*) ((byte*)a+ 4))) = (uint)ReadNode(a, f, 0, depth);
		}
		fclose(f);
	}
	unsafe static void WriteNode(OcTree* a, _iobuf* f, byte* pNode, int nLevel, int depth)
	{
		if (nLevel == depth) {
			fwrite(pNode, 4, (uint)(1 + countElements((int*)pNode)), f);
		} else if ((*pNode & 1) != 0) {
			fwrite(pNode, 1, 1, f);
		} else {
			fwrite(pNode, 1, 2, f);
			for (int c = 0; c < 8; c++) {
				WriteNode(a, f, (byte*)*(uint*)(pNode + 2 + 4 * c), nLevel + 1, depth);
			}
		}
	}
	unsafe static void WriteText(_iobuf* f, string text)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(text);
		fixed (byte* p = bytes) {
			fwrite(p, 1, (uint)bytes.Length, f);
		}
	}
	unsafe internal static void WriteOcTreeFile(OcTree* a, sbyte* fname)
	{
		byte* root = (byte*)*(((uint*) ((byte*)a+ 4)));
		if (root == null) {
			return;
		}
		_iobuf* f = fopen(fname, WriteBinary);
		if (f == null) {
			return;
		}
		WriteText(f, "OCTREE\n");
		fwrite((byte*)a + 8, 4, 1, f);
		WriteNode(a, f, root, 0, *(((int*) ((byte*)a+ 8))));
		fclose(f);
	}

	// Volume files (Open volume reads them):
	//   a line "VOLUME", then binary little-endian data: int nx, ny, nz (1..524288 each), then
	//   nx * ny * nz bytes, z fastest, then y, then x; a byte other than 0 is a full voxel.
	// The tree's depth is the smallest with 2^depth >= the largest size. Each full voxel becomes
	// a deepest leaf holding its cell and the faces, edges and points of its boundary, each shared
	// one stored only in the cell that getFaceElement, getEdgeElement and getPointElement look in
	// first; empty voxels are deepest leaves with no elements, empty regions shallow leaves.
	unsafe internal static void ReadVolumeFile(OcTree* a, sbyte* fname)
	{
		ClearStepState(a);
		_iobuf* f = fopen(fname, ReadBinary);
		if (f == null) {
			return;
		}
		int* size = stackalloc int[3];
		if (ReadKeyword(f, "VOLUME") && fread(size, 4, 3, f) == 3 && size[0] > 0 && size[1] > 0 && size[2] > 0 && size[0] <= 524288 && size[1] <= 524288 && size[2] <= 524288) {
			long count = (long)size[0] * size[1] * size[2];
			byte[] voxels = new byte[count];
			fixed (byte* v = voxels) {
				if (fread(v, 1, (uint)count, f) == (uint)count) {
					BuildFromVoxels(a, v, size);
				}
			}
		}
		fclose(f);
	}
	unsafe internal static void BuildFromVoxels(OcTree* a, byte* v, int* size)
	{
		int depth = 0;
		while (1 << depth < Math.Max(size[0], Math.Max(size[1], size[2]))) {
			depth++;
		}
		*(((int*) ((byte*)a+ 8))) = depth;
		*(((uint*) ((byte*)a+ 4))) = (uint)BuildNode(a, v, size, 0, depth, 0, 0, 0);
	}
	/// <summary>
	/// Whether voxel (x, y, z) of the volume v of the given size is full; outside it is empty.
	/// </summary>
	unsafe static bool IsFull(byte* v, int* size, int x, int y, int z)
	{
		return x >= 0 && y >= 0 && z >= 0 && x < size[0] && y < size[1] && z < size[2] && v[((long)x * size[1] + y) * size[2] + z] != 0;
	}
	unsafe static bool RegionHasVoxel(byte* v, int* size, int x0, int y0, int z0, int span)
	{
		for (int x = x0; x < x0 + span; x++) {
			for (int y = y0; y < y0 + span; y++) {
				for (int z = z0; z < z0 + span; z++) {
					if (IsFull(v, size, x, y, z)) {
						return true;
					}
				}
			}
		}
		return false;
	}
	unsafe static byte* BuildNode(OcTree* a, byte* v, int* size, int nLevel, int depth, int x, int y, int z)
	{
		MemoryManager* mm = (MemoryManager*)*((uint*) a);
		if (nLevel == depth) {
			int header = VoxelHeader(v, size, x, y, z);
			byte* leaf = AllocateElementBlock(mm, countElements(&header));
			*(int*)leaf = header;
			for (int n = countElements(&header); n > 0; n--) {
				*(int*)(leaf + 4 * n) = 0;
			}
			return leaf;
		}
		int span = 1 << depth - nLevel;
		if (!RegionHasVoxel(v, size, x, y, z, span)) {
			byte* shallow = AllocateLeafBlock(mm);
			*shallow = 1;
			return shallow;
		}
		byte* node = AllocateNodeBlock(mm);
		node[0] = 0;
		node[1] = 0;
		for (int c = 0; c < 8; c++) {
			int half = span / 2;
			*(uint*)(node + 2 + 4 * c) = (uint)BuildNode(a, v, size, nLevel + 1, depth, x + (c >> 2) * half, y + (c >> 1 & 1) * half, z + (c & 1) * half);
		}
		return node;
	}
	/// <summary>
	/// The header of the deepest leaf for voxel (x, y, z): its cell, and each face, edge and point
	/// of its boundary that no full neighbour met earlier in the getter's order owns.
	/// </summary>
	unsafe internal static int VoxelHeader(byte* v, int* size, int x, int y, int z)
	{
		if (!IsFull(v, size, x, y, z)) {
			return 1;
		}
		int header = 1 | 32;
		int* c = stackalloc int[] { x, y, z };
		int* p = stackalloc int[3];
		for (int f = 0; f < 6; f++) {
			// The lower of the two cells at a face owns it.
			p[0] = c[0];
			p[1] = c[1];
			p[2] = c[2];
			p[f >> 1]--;
			if ((f & 1) == 1 || !IsFull(v, size, p[0], p[1], p[2])) {
				header |= 1 << 6 + f;
			}
		}
		for (int d = 0; d < 3; d++) {
			for (int m = 0; m < 4; m++) {
				// Around the edge, the cell (i, j) holds it at (1 - i, 1 - j); this cell is
				// (1 - u, 1 - v), and it owns the edge when no cell before it is full.
				int u = m >> 1, vv = m & 1;
				bool owner = true;
				for (int index = 0; index < (1 - u) * 2 + (1 - vv); index++) {
					p[0] = c[0];
					p[1] = c[1];
					p[2] = c[2];
					p[EdgeAxisU(d)] += u - (1 - (index >> 1));
					p[EdgeAxisV(d)] += vv - (1 - (index & 1));
					owner &= !IsFull(v, size, p[0], p[1], p[2]);
				}
				if (owner) {
					header |= 1 << 12 + 4 * d + m;
				}
			}
		}
		for (int corner = 0; corner < 8; corner++) {
			bool owner = true;
			for (int index = 0; index < 7 - corner; index++) {
				p[0] = c[0] + (corner >> 2 & 1) - (1 - (index >> 2 & 1));
				p[1] = c[1] + (corner >> 1 & 1) - (1 - (index >> 1 & 1));
				p[2] = c[2] + (corner & 1) - (1 - (index & 1));
				owner &= !IsFull(v, size, p[0], p[1], p[2]);
			}
			if (owner) {
				header |= 1 << 24 + corner;
			}
		}
		return header;
	}

	// Export: the live faces as an ASCII PLY mesh, one quad (four vertices) per face.
	unsafe internal static void WritePlyFile(OcTree* a, sbyte* fname)
	{
		int size = 1 << 19 - *(((int*) ((byte*)a+ 8)));
		StringBuilder vertices = new StringBuilder();
		int faces = 0;
		float* pts = stackalloc float[12];
		foreach (Elem e in ListElements(a)) {
			if (e.dim != 2 || IsDropped(*e.p)) {
				continue;
			}
			FaceCorners(e.pos, size, (e.bit - 6) >> 1, (e.bit - 6) & 1, pts);
			for (int n = 0; n < 4; n++) {
				vertices.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}\n", pts[3 * n], pts[3 * n + 1], pts[3 * n + 2]);
			}
			faces++;
		}
		_iobuf* f = fopen(fname, WriteBinary);
		if (f == null) {
			return;
		}
		StringBuilder text = new StringBuilder();
		text.Append("ply\nformat ascii 1.0\ncomment live faces of an octree cell complex\n");
		text.Append("element vertex " + faces * 4 + "\nproperty float x\nproperty float y\nproperty float z\n");
		text.Append("element face " + faces + "\nproperty list uchar int vertex_indices\nend_header\n");
		text.Append(vertices);
		for (int n = 0; n < faces; n++) {
			text.Append("4 " + 4 * n + " " + (4 * n + 1) + " " + (4 * n + 2) + " " + (4 * n + 3) + "\n");
		}
		WriteText(f, text.ToString());
		fclose(f);
	}

	/// <summary>
	/// Copies the subtree at pOldNode into the tree's (new) manager and writes the copy into
	/// pSlot; deepest leaves are copied compactly, so dropped elements are left behind.
	/// </summary>
	unsafe internal static void CopySubtree(OcTree* a, byte** pSlot, int nLevel, byte* pOldNode)
	{
		MemoryManager* mm = (MemoryManager*)*((uint*) a);
		byte* copy = null;
		if (pOldNode == null) {
		} else if (nLevel == *(((int*) ((byte*)a+ 8)))) {
			copy = AllocateElementBlock(mm, countElements2(pOldNode));
			CopyNodeCompactAlt(a, pOldNode, copy);
		} else if ((*pOldNode & 1) != 0) {
			copy = AllocateLeafBlock(mm);
			*copy = *pOldNode;
		} else {
			copy = AllocateNodeBlock(mm);
			copy[0] = pOldNode[0];
			copy[1] = pOldNode[1];
			for (int c = 0; c < 8; c++) {
				CopySubtree(a, (byte**)(copy + 2 + 4 * c), nLevel + 1, (byte*)*(uint*)(pOldNode + 2 + 4 * c));
			}
		}
		*(uint*)pSlot = (uint)copy;
	}
}
