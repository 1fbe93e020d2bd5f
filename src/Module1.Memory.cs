internal partial class Module1 {
	// Every block the manager hands out from is this large; the largest request is a leaf of 27
	// elements, 4 + 4 * 27 = 112 bytes.
	const int MemoryBlockSize = 65536;

	/// <summary>
	/// An empty manager: no blocks, no cursors, no free records, and the sizes the tree uses.
	/// </summary>
	unsafe internal static MemoryManager* ConstructMemoryManager(MemoryManager* a)
	{
		for (int n = 0; n < 976; n += 4) {
			*(((int*) ((byte*)a+ n))) = 0;
		}
		ConfigureMemoryManager(a, 34, 1, 4, 4);
		return a;
	}
	/// <summary>
	/// A new array of capacity 4-byte slots holding the count slots of old, which is released.
	/// </summary>
	unsafe static uint* GrowSlots(uint* old, int count, int capacity)
	{
		uint* grown = (uint*)AllocateBlock((uint)(capacity * 4));
		for (int n = 0; n < count; n++) {
			grown[n] = old[n];
		}
		if (old != null) {
			ReleaseBlock(old);
		}
		return grown;
	}
	/// <summary>
	/// Starts a new block for one allocation list: the block goes on the list (grown by doubling),
	/// and the cursor and remainder move to it. All four slots are 4 bytes wide.
	/// </summary>
	unsafe internal static void StartBlock(MemoryManager* a, byte*** ptrBlocks, int* blocksNum, int* remBlockSize, byte** curPtr)
	{
		uint* list = (uint*)*(uint*)ptrBlocks;
		int count = *blocksNum;
		if ((count & (count - 1)) == 0) {
			list = GrowSlots(list, count, count == 0 ? 1 : count * 2);
			*(uint*)ptrBlocks = (uint)list;
		}
		byte* block = (byte*)AllocateBlock(MemoryBlockSize);
		list[count] = (uint)block;
		*blocksNum = count + 1;
		*remBlockSize = MemoryBlockSize;
		*(uint*)curPtr = (uint)block;
	}
	/// <summary>
	/// Records that ptr, a piece of a block, is no longer used: a stack of 4-byte entries whose
	/// begin, top and end are in p1, p2 and p3 and whose length is in p4.
	/// </summary>
	unsafe internal static void RecordFreedPiece(MemoryManager* a, byte**** p1, byte**** p2, byte**** p3, int* p4, byte* ptr)
	{
		uint* begin = (uint*)*(uint*)p1;
		uint* top = (uint*)*(uint*)p2;
		if (top == (uint*)*(uint*)p3) {
			int count = (int)(top - begin);
			begin = GrowSlots(begin, count, count == 0 ? 16 : count * 2);
			top = begin + count;
			*(uint*)p1 = (uint)begin;
			*(uint*)p3 = (uint)(begin + (count == 0 ? 16 : count * 2));
		}
		*top = (uint)ptr;
		*(uint*)p2 = (uint)(top + 1);
		*p4 = *p4 + 1;
	}
	unsafe static void ReleaseBlockList(uint* list, int count)
	{
		for (int n = 0; n < count; n++) {
			ReleaseBlock((void*)list[n]);
		}
		if (list != null) {
			ReleaseBlock(list);
		}
	}
	/// <summary>
	/// Frees every block and every free record, and returns the manager to its empty state with
	/// its sizes kept.
	/// </summary>
	unsafe internal static void ReleaseAllBlocks(MemoryManager* a)
	{
		ReleaseBlockList((uint*)*(uint*)a, *(((int*) ((byte*)a+ 4))));
		ReleaseBlockList((uint*)*(((uint*) ((byte*)a+ 16))), *(((int*) ((byte*)a+ 20))));
		for (int n = 0; n < 28; n++) {
			ReleaseBlockList((uint*)*(((uint*) ((byte*)a+ 32 + 4 * n))), *(((int*) ((byte*)a+ 144 + 4 * n))));
		}
		// The free records' stacks begin at 496 (nodes), 512 (leaves) and 528 + 4n (elements).
		ReleaseBlockList((uint*)*(((uint*) ((byte*)a+ 496))), 0);
		ReleaseBlockList((uint*)*(((uint*) ((byte*)a+ 512))), 0);
		for (int n = 0; n < 28; n++) {
			ReleaseBlockList((uint*)*(((uint*) ((byte*)a+ 528 + 4 * n))), 0);
		}
		for (int n = 0; n < 976; n += 4) {
			if (n < 480 || n >= 496) {
				*(((int*) ((byte*)a+ n))) = 0;
			}
		}
	}
}
