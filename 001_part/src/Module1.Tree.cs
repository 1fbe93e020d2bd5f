using System;

internal partial class Module1 {
	internal static readonly string[] DisplayFlagNames = { "Faces", "Edges", "Points", "Cells", "Solid cells", "Octree", "Dropped faces", "Dropped points", "Free elements", "Marked cells" };
	unsafe internal static void aqz(OcTree* a, sbyte* fname) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void are(OcTree* a, sbyte* fname) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void aud(OcTree* a, sbyte* fname) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void aue(OcTree* a, sbyte* fname) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void aqk(OcTree* a, byte* pNode, int nLevel) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void aql(OcTree* a, byte** pSlot, int nLevel, byte* pOldNode) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void aso(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void asq(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void asc(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void asd(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void ase(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void asg(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void ash(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void asi(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void asj(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void ask(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void asl(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
	unsafe internal static void asm(OcTree* a, byte* pNode, int nLevel, ulong n64Pos) { throw new NotImplementedException("issue 4"); }
}
