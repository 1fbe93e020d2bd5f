using System;

internal partial class Module1 {
	internal static bool dbStop;

	unsafe internal static void arx(OcTree* a) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void atc(OcTree* a) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void atd(OcTree* a) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void ate(OcTree* a) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void aun(OcTree* a) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void awj(OcTree* a) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void auk(OcTree* a) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void atv(OcTree* a, byte* pNode, int nLevel) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void ari(OcTree* a, byte* pNode, int nLevel) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void aux(OcTree* a, byte* pNode, int nLevel) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void avd(OcTree* a, byte* pNode, int nLevel) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void avh(OcTree* a, byte* pNode, int nLevel) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void aut(OcTree* a, byte** pSlot, int nLevel) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void auf(OcTree* a, byte** pSlot, int nLevel) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void arj(OcTree* a, byte** pSlot, int nLevel) { throw new NotImplementedException("issue 5"); }
	unsafe internal static void ave(OcTree* a, byte** pSlot, int nLevel) { throw new NotImplementedException("issue 5"); }
}
