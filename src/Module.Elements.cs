/*
 * Static helpers that treat raw pointers as fixed-offset records. They read and write mesh cell
 * elements of dimension 0 to 3, drive a skeletonization pass on a CellComplex, and copy small
 * geometry values such as points, vectors, hits and vertices. They also handle the storage of
 * vector-, set-, list- and queue-shaped containers. Every stored pointer is read and written as a
 * 32-bit int, so all the layouts here assume 4-byte addresses. Vectors keep begin, last and end at
 * +4, +8 and +12. Tree nodes keep left, parent and right at 0, 4 and 8, with a color byte at 16
 * and a nil byte at 17. The skeletonization entry points share state through fixed offsets in the
 * CellComplex: thresholds at 340 and 344, iteration counters at 316, 532, 536 and 540, and graph
 * words at 396 to 408.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module
{
  /// <summary>
  /// Packs both values into one int at offset 44, with type in the low 5 bits and typeVal above
  /// them. For example, type 3 and typeVal 2 give 2*32+3 = 67. A type outside 0..31 would carry
  /// into the typeVal bits.
  /// </summary>
  public unsafe static void SetElementType(elementU_0d* self, int type, int typeVal)
  {
    *(int*)((nint)self + 44) = typeVal * 32 + type;
  }

  /// <summary>
  /// Unpacks the int written by SetElementType: 67 &amp; 0x1F gives 3 and 67 &gt;&gt; 5 gives 2.
  /// The shift is arithmetic, so a negative typeVal also round-trips. For example, -1*32+3 = -29
  /// unpacks to type 3 and typeVal -1.
  /// </summary>
  public unsafe static void GetElementType(elementU_0d* self, int* type, int* typeVal)
  {
    *type = *(int*)((nint)self + 44) & 0x1F;
    *typeVal = *(int*)((nint)self + 44) >> 5;
  }

  /// <summary>
  /// A 1d element has 2 boundary ints starting at offset 20, so they occupy bytes 20 to 27.
  /// </summary>
  public unsafe static int GetBoundaryCount(elementU_1d* self)
  {
    return 2;
  }

  /// <summary>
  /// The 4 coboundary ints follow the boundary at offset 28 and end at byte 43, just before the
  /// mark-radius byte at 44.
  /// </summary>
  public unsafe static int GetCoboundaryCount(elementU_1d* self)
  {
    return 4;
  }

  public unsafe static int* GetBoundary(elementU_1d* self)
  {
    return (int*)((nint)self + 20);
  }

  public unsafe static int* GetCoboundary(elementU_1d* self)
  {
    return (int*)((nint)self + 28);
  }

  public unsafe static byte GetDistance(elementU_1d* self)
  {
    return 0;
  }

  public unsafe static void SetDistance(elementU_1d* self, byte dist)
  {
  }

  /// <summary>
  /// Returns null for this element kind, so callers must check the pointer before indexing it.
  /// </summary>
  public unsafe static byte* GetIsoValues(elementU_1d* self)
  {
    return null;
  }

  public unsafe static void SetIsoRange(elementU_1d* self, byte minIso, byte maxIso, int i)
  {
  }

  public unsafe static void GetIsoRange(elementU_1d* self, byte* minIso, byte* maxIso, int i)
  {
  }

  public unsafe static void SetIndex(elementU_1d* self, int i, int ind)
  {
  }

  public unsafe static void GetIndex(elementU_1d* self, int i, int* ind)
  {
  }

  public unsafe static int GetLabel(elementU_1d* self)
  {
    return 0;
  }

  public unsafe static void SetRadius(elementU_1d* self, byte radius)
  {
  }

  public unsafe static void GetRadius(elementU_1d* self, byte* radius)
  {
  }

  public unsafe static void SetSpeed(elementU_1d* self, float speed, byte radius)
  {
  }

  public unsafe static void GetSpeed(elementU_1d* self, float* speed, byte* radius)
  {
  }

  /// <summary>
  /// Offset 44 is the first byte after the coboundary array (28 + 4*4), and the packed type sits at
  /// 48.
  /// </summary>
  public unsafe static void SetMarkRadius(elementU_1d* self, byte radius)
  {
    *(byte*)((nint)self + 44) = radius;
  }

  /// <summary>
  /// For 1d elements the byte is always present, so this returns true after writing *radius.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool TryGetMarkRadius(elementU_1d* self, byte* radius)
  {
    *radius = *(byte*)((nint)self + 44);
    return true;
  }

  public unsafe static void SetElementType(elementU_1d* self, int type, int typeVal)
  {
    *(int*)((nint)self + 48) = typeVal * 32 + type;
  }

  public unsafe static void GetElementType(elementU_1d* self, int* type, int* typeVal)
  {
    *type = *(int*)((nint)self + 48) & 0x1F;
    *typeVal = *(int*)((nint)self + 48) >> 5;
  }

  /// <summary>
  /// In a 2d element the 4 boundary ints occupy bytes 20 to 35, which is why the coboundary begins
  /// at 36.
  /// </summary>
  public unsafe static int GetBoundaryCount(elementU_2d* self)
  {
    return 4;
  }

  /// <summary>
  /// The 2 coboundary ints at 36 to 43 end exactly where the mark-radius byte at 44 starts, the
  /// same as in the 1d layout.
  /// </summary>
  public unsafe static int GetCoboundaryCount(elementU_2d* self)
  {
    return 2;
  }

  public unsafe static int* GetBoundary(elementU_2d* self)
  {
    return (int*)((nint)self + 20);
  }

  public unsafe static int* GetCoboundary(elementU_2d* self)
  {
    return (int*)((nint)self + 36);
  }

  public unsafe static byte GetDistance(elementU_2d* self)
  {
    return 0;
  }

  public unsafe static void SetDistance(elementU_2d* self, byte dist)
  {
  }

  public unsafe static byte* GetIsoValues(elementU_2d* self)
  {
    return null;
  }

  public unsafe static void SetIsoRange(elementU_2d* self, byte minIso, byte maxIso, int i)
  {
  }

  public unsafe static void GetIsoRange(elementU_2d* self, byte* minIso, byte* maxIso, int i)
  {
  }

  public unsafe static void SetIndex(elementU_2d* self, int i, int ind)
  {
  }

  public unsafe static void GetIndex(elementU_2d* self, int i, int* ind)
  {
  }

  public unsafe static int GetLabel(elementU_2d* self)
  {
    return 0;
  }

  public unsafe static void SetRadius(elementU_2d* self, byte radius)
  {
  }

  public unsafe static void GetRadius(elementU_2d* self, byte* radius)
  {
  }

  public unsafe static void SetSpeed(elementU_2d* self, float speed, byte radius)
  {
  }

  public unsafe static void GetSpeed(elementU_2d* self, float* speed, byte* radius)
  {
  }

  /// <summary>
  /// Same byte offset and packed-type offset (48) as the 1d element, because both layouts end their
  /// arrays at byte 43.
  /// </summary>
  public unsafe static void SetMarkRadius(elementU_2d* self, byte radius)
  {
    *(byte*)((nint)self + 44) = radius;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool TryGetMarkRadius(elementU_2d* self, byte* radius)
  {
    *radius = *(byte*)((nint)self + 44);
    return true;
  }

  public unsafe static void SetElementType(elementU_2d* self, int type, int typeVal)
  {
    *(int*)((nint)self + 48) = typeVal * 32 + type;
  }

  public unsafe static void GetElementType(elementU_2d* self, int* type, int* typeVal)
  {
    *type = *(int*)((nint)self + 48) & 0x1F;
    *typeVal = *(int*)((nint)self + 48) >> 5;
  }

  /// <summary>
  /// A 3d element has 6 boundary ints from offset 20 and no coboundary.
  /// </summary>
  public unsafe static int GetBoundaryCount(elementU_3d* self)
  {
    return 6;
  }

  public unsafe static int GetCoboundaryCount(elementU_3d* self)
  {
    return 0;
  }

  public unsafe static int* GetBoundary(elementU_3d* self)
  {
    return (int*)((nint)self + 20);
  }

  /// <summary>
  /// Returns null together with a coboundary count of 0, so a loop bounded by the count never
  /// dereferences it.
  /// </summary>
  public unsafe static int* GetCoboundary(elementU_3d* self)
  {
    return null;
  }

  public unsafe static byte GetDistance(elementU_3d* self)
  {
    return 0;
  }

  public unsafe static void SetDistance(elementU_3d* self, byte dist)
  {
  }

  public unsafe static byte* GetIsoValues(elementU_3d* self)
  {
    return null;
  }

  public unsafe static void SetIsoRange(elementU_3d* self, byte minIso, byte maxIso, int i)
  {
  }

  public unsafe static void GetIsoRange(elementU_3d* self, byte* minIso, byte* maxIso, int i)
  {
  }

  public unsafe static void SetIndex(elementU_3d* self, int i, int ind)
  {
  }

  public unsafe static void GetIndex(elementU_3d* self, int i, int* ind)
  {
  }

  public unsafe static int GetLabel(elementU_3d* self)
  {
    return 0;
  }

  public unsafe static void SetRadius(elementU_3d* self, byte radius)
  {
  }

  public unsafe static void GetRadius(elementU_3d* self, byte* radius)
  {
  }

  public unsafe static void SetSpeed(elementU_3d* self, float speed, byte radius)
  {
  }

  public unsafe static void GetSpeed(elementU_3d* self, float* speed, byte* radius)
  {
  }

  public unsafe static void SetMarkRadius(elementU_3d* self, byte radius)
  {
  }

  /// <summary>
  /// Returns false without writing *radius, so the caller's value is left as it was and must not be
  /// used.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool TryGetMarkRadius(elementU_3d* self, byte* radius)
  {
    return false;
  }

  /// <summary>
  /// Nothing is stored for 3d elements, and GetElementType leaves both outputs unwritten.
  /// </summary>
  public unsafe static void SetElementType(elementU_3d* self, int type, int typeVal)
  {
  }

  public unsafe static void GetElementType(elementU_3d* self, int* type, int* typeVal)
  {
  }

  /// <summary>
  /// Copies the vector's begin pointer at +4 into the iterator's single int slot.
  /// </summary>
  public unsafe static std.vector_float.const_iterator* VectorBegin(std.vector_float* self, std.vector_float.const_iterator* result)
  {
    *(int*)result = *(int*)((nint)self + 4);
    return result;
  }

  /// <summary>
  /// The iterator holds a raw address, so dereferencing it is a direct cast of the stored int.
  /// </summary>
  public unsafe static float* Dereference(std.vector_float.const_iterator* self)
  {
    return (float*)*(int*)self;
  }

  /// <summary>
  /// Moves the stored address by 4 bytes per element with no bounds check. For example, _Off 3 adds
  /// 12 and _Off -1 subtracts 4.
  /// </summary>
  public unsafe static std.vector_float.const_iterator* Advance(std.vector_float.const_iterator* self, int _Off)
  {
    *(int*)self = *(int*)self + (_Off << 2);
    return self;
  }

  /// <summary>
  /// Same 4-byte stride as the float iterator, since int and float are both 4 bytes.
  /// </summary>
  public unsafe static std.vector_int.const_iterator* Advance(std.vector_int.const_iterator* self, int _Off)
  {
    *(int*)self = *(int*)self + (_Off << 2);
    return self;
  }

  /// <summary>
  /// Both thresholds are stored before any step runs. The four ints at 316, 532, 536 and 540 get
  /// iterNum after RunThinning and before UpdateDisplayClasses. PrepareSkeletonization followed by
  /// FinishSkeletonization runs the same calls, except that UpdateDisplayClasses runs an extra time
  /// before RunThinning.
  /// </summary>
  public unsafe static void RunSkeletonization(CellComplex* self, float faceThresh, float edgeThresh)
  {
    *(float*)((nint)self + 344) = faceThresh;
    *(float*)((nint)self + 340) = edgeThresh;
    // faceThresh goes to 344 and edgeThresh to 340, which is the reverse of the parameter order.
    // Code reading these offsets must keep that mapping.
    ResetSkeletonState(self);
    ClassifyElements(self);
    QueueFreeElements(self);
    RunThinning(self);
    *(int*)((nint)self + 316) = iterNum;
    *(int*)((nint)self + 540) = iterNum;
    *(int*)((nint)self + 536) = iterNum;
    *(int*)((nint)self + 532) = iterNum;
    UpdateDisplayClasses(self);
    // CollectSkeletonParts runs last, after the counters have been updated.
    CollectSkeletonParts(self);
  }

  public unsafe static void PrepareSkeletonization(CellComplex* self, float faceThresh, float edgeThresh)
  {
    *(float*)((nint)self + 344) = faceThresh;
    *(float*)((nint)self + 340) = edgeThresh;
    // Runs the same setup steps as RunSkeletonization but leaves out RunThinning. The counters at
    // 316, 532, 536 and 540 are not touched here. FinishSkeletonization must follow to complete
    // the pass.
    ResetSkeletonState(self);
    ClassifyElements(self);
    QueueFreeElements(self);
    UpdateDisplayClasses(self);
  }

  /// <summary>
  /// Continues after PrepareSkeletonization. The four ints are written only after both RunThinning
  /// and UpdateDisplayClasses have finished.
  /// </summary>
  public unsafe static void FinishSkeletonization(CellComplex* self)
  {
    // Assumes PrepareSkeletonization has already stored the thresholds and queued the elements.
    // This method does neither.
    RunThinning(self);
    UpdateDisplayClasses(self);
    *(int*)((nint)self + 316) = iterNum;
    *(int*)((nint)self + 540) = iterNum;
    *(int*)((nint)self + 536) = iterNum;
    *(int*)((nint)self + 532) = iterNum;
    CollectSkeletonParts(self);
  }

  /// <summary>
  /// The first store is overwritten in both branches below, so offset 564 always ends up holding
  /// the wrapped index.
  /// </summary>
  public unsafe static void SetSelectedIndex(CellComplex* self, int thresh)
  {
    *(int*)((nint)self + 564) = thresh;
    // The list at offset 548 keeps its begin at +4 and its end at +8, with 16-byte entries, so the
    // count is (end - begin) >> 4.
    CellComplex* list = (CellComplex*)((nint)self + 548);
    uint begin = (uint)(*(int*)((nint)list + 4));
    // A null begin or a zero count forces the index to 0.
    if (begin == 0u || *(int*)((nint)list + 8) - (int)begin >> 4 == 0)
    {
      *(int*)((nint)self + 564) = 0;
    }
    else
    {
      // Maps thresh into 1..count using unsigned arithmetic. For count 5, thresh 7 gives 6 % 5 + 1
      // = 2 and thresh 5 gives 5. For thresh 0, thresh - 1 wraps to 4294967295, so with count 4
      // the result is 3 + 1 = 4.
      int count = *(int*)((nint)list + 8) - (int)begin >> 4;
      *(int*)((nint)self + 564) = (int)((uint)(thresh - 1) % (uint)count) + 1;
    }
  }

  /// <summary>
  /// A tree node's left pointer is its first word, the parent is at +4 and the right is at +8.
  /// </summary>
  public unsafe static std._Tree_nod_int._Node** LeftOf(std._Tree_nod_int._Node* _Pnode)
  {
    return (std._Tree_nod_int._Node**)_Pnode;
  }

  public unsafe static std._Tree_nod_int._Node** ParentOf(std._Tree_nod_int._Node* _Pnode)
  {
    return (std._Tree_nod_int._Node**)((nint)_Pnode + 4);
  }

  public unsafe static std._Tree_nod_int._Node** RightOf(std._Tree_nod_int._Node* _Pnode)
  {
    return (std._Tree_nod_int._Node**)((nint)_Pnode + 8);
  }

  /// <summary>
  /// Stores the set's head node pointer, read from +4, into the iterator.
  /// </summary>
  public unsafe static std.set_int.iterator* MakeHeadIterator(std.set_int* self, std.set_int.iterator* result)
  {
    *(int*)result = *(int*)((nint)self + 4);
    return result;
  }

  [SpecialName]
  public unsafe static std._Tree_ptr_int* Construct(std._Tree_ptr_int* self, std.less_int* _Parg, std.allocator_int* _Al)
  {
    return self;
  }

  /// <summary>
  /// Frees a single node, and the count argument is not used.
  /// </summary>
  public unsafe static void Deallocate(std.allocator_tree_node* self, std._Tree_nod_int._Node* _Ptr, uint __unnamed001)
  {
    delete((void*)_Ptr);
  }

  public unsafe static void Destroy(std.allocator_tree_nodeptr* self, std._Tree_nod_int._Node** _Ptr)
  {
  }

  /// <summary>
  /// Marks the nil or head node. EraseSubtree stops descending at any node whose byte here is
  /// nonzero.
  /// </summary>
  public unsafe static sbyte* IsNilOf(std._Tree_nod_int._Node* _Pnode)
  {
    return (sbyte*)((nint)_Pnode + 17);
  }

  /// <summary>
  /// Returns the address of the head node's left slot, so the leftmost element is read through the
  /// head.
  /// </summary>
  public unsafe static std._Tree_nod_int._Node** TreeLeftmost(std.set_int* self)
  {
    return (std._Tree_nod_int._Node**)*(int*)((nint)self + 4);
  }

  /// <summary>
  /// Returns head + 8, the head's right slot.
  /// </summary>
  public unsafe static std._Tree_nod_int._Node** TreeRightmost(std.set_int* self)
  {
    return (std._Tree_nod_int._Node**)(*(int*)((nint)self + 4) + 8);
  }

  /// <summary>
  /// Returns head + 4, the head's parent slot.
  /// </summary>
  public unsafe static std._Tree_nod_int._Node** TreeRoot(std.set_int* self)
  {
    return (std._Tree_nod_int._Node**)(*(int*)((nint)self + 4) + 4);
  }

  [SpecialName]
  public unsafe static std._Tree_val_int* Construct(std._Tree_val_int* self, std.less_int* _Parg, std.allocator_int* _Al)
  {
    return self;
  }

  /// <summary>
  /// Wraps a node pointer as an iterator whose only state is that address.
  /// </summary>
  [SpecialName]
  public unsafe static std.set_int.iterator* Construct(std.set_int.iterator* self, std._Tree_nod_int._Node* _Pnode)
  {
    *(int*)self = (int)_Pnode;
    return self;
  }

  /// <summary>
  /// Two iterators are equal exactly when they hold the same node address.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool IteratorEquals(std.set_int.const_iterator* self, std.set_int.const_iterator* _Right)
  {
    return *(int*)self == *(int*)_Right;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool IteratorNotEquals(std.set_int.const_iterator* self, std.set_int.const_iterator* _Right)
  {
    return *(int*)self != *(int*)_Right;
  }

  public unsafe static sbyte* ColorOf(std._Tree_nod_int._Node* _Pnode)
  {
    return (sbyte*)((nint)_Pnode + 16);
  }

  /// <summary>
  /// Frees every node under _Rootnode. It recurses into right children and loops down left
  /// children, so the recursion depth follows right links only.
  /// </summary>
  public unsafe static void EraseSubtree(std.set_int* self, std._Tree_nod_int._Node* _Rootnode)
  {
    std._Tree_nod_int._Node* _Ptr = _Rootnode;
    // A nil root frees nothing.
    if (*(sbyte*)((nint)_Rootnode + 17) == 0)
    {
      do
      {
        // The right subtree is cleared first.
        EraseSubtree(self, (std._Tree_nod_int._Node*)*(int*)((nint)_Ptr + 8));
        // The left pointer is read before the delete below, so the next node is known before the
        // current one is freed. For example, with root R and left child L, this erases R's right
        // side, moves to L, frees R, and then repeats for L until the left link is nil.
        _Ptr = (std._Tree_nod_int._Node*)*(int*)_Ptr;
        delete((void*)_Rootnode);
        _Rootnode = _Ptr;
      }
      while (*(sbyte*)((nint)_Ptr + 17) == 0);
    }
  }

  [SpecialName]
  public unsafe static std._Tree_nod_int* Construct(std._Tree_nod_int* self, std.less_int* _Parg, std.allocator_int* _Al)
  {
    return self;
  }

  /// <summary>
  /// Allocates 20 bytes per node, which covers the fields up to the nil byte at 17.
  /// </summary>
  public unsafe static std._Tree_nod_int._Node* Allocate(std.allocator_tree_node* self, uint _Count)
  {
    return (std._Tree_nod_int._Node*)@new(_Count * 20u);
  }

  public unsafe static void Destroy(std.allocator_tree_node* self, std._Tree_nod_int._Node* _Ptr)
  {
  }

  /// <summary>
  /// Copies the pointer value only when the destination address is non-null.
  /// </summary>
  public unsafe static void ConstructPointer(std.allocator_tree_nodeptr* self, std._Tree_nod_int._Node** _Ptr, std._Tree_nod_int._Node** _Val)
  {
    if (_Ptr != null)
    {
      *(int*)_Ptr = *(int*)_Val;
    }
  }

  /// <summary>
  /// Advancing shares StepToSuccessor with the const iterator, and a plain iterator is
  /// reinterpreted as a const iterator for the call.
  /// </summary>
  public unsafe static std.set_int.iterator* Increment(std.set_int.iterator* self)
  {
    StepToSuccessor((std.set_int.const_iterator*)self);
    return self;
  }

  [SpecialName]
  public unsafe static std.set_int.const_iterator* Construct(std.set_int.const_iterator* self, std._Tree_nod_int._Node* _Pnode)
  {
    *(int*)self = (int)_Pnode;
    return self;
  }

  /// <summary>
  /// Returns the node address held in the iterator.
  /// </summary>
  public unsafe static std._Tree_nod_int._Node* NodeOf(std.set_int.const_iterator* self)
  {
    return (std._Tree_nod_int._Node*)*(int*)self;
  }

  [SpecialName]
  public unsafe static std._Tset_traits_int* Construct(std._Tset_traits_int* self, std.less_int _Parg)
  {
    return self;
  }

  public unsafe static std.set_int.const_iterator* Increment(std.set_int.const_iterator* self)
  {
    StepToSuccessor(self);
    return self;
  }

  public unsafe static void Destroy(std._Tree_nod_int._Node** _Ptr)
  {
  }

  /// <summary>
  /// Exchanges two single bytes, of the kind ColorOf and IsNilOf address.
  /// </summary>
  public unsafe static void Swap(sbyte* _Left, sbyte* _Right)
  {
    sbyte saved = *_Left;
    *_Left = *_Right;
    *_Right = saved;
  }

  [SpecialName]
  public unsafe static std.allocator_tree_nodeptr* Construct(std.allocator_tree_nodeptr* self, std.allocator_int* __unnamed000)
  {
    return self;
  }

  [SpecialName]
  public unsafe static std.allocator_tree_node* Construct(std.allocator_tree_node* self, std.allocator_int* __unnamed000)
  {
    return self;
  }

  /// <summary>
  /// Same 20-byte node size as the allocator-member Allocate above.
  /// </summary>
  public unsafe static std._Tree_nod_int._Node* Allocate(uint _Count, std._Tree_nod_int._Node* __unnamed001)
  {
    return (std._Tree_nod_int._Node*)@new(_Count * 20u);
  }

  public unsafe static void Destroy(std._Tree_nod_int._Node* _Ptr)
  {
  }

  /// <summary>
  /// Same null-checked copy as the allocator-member ConstructPointer.
  /// </summary>
  public unsafe static void ConstructPointer(std._Tree_nod_int._Node** _Ptr, std._Tree_nod_int._Node** _Val)
  {
    if (_Ptr != null)
    {
      *(int*)_Ptr = *(int*)_Val;
    }
  }

  public unsafe static void InitializeGraph(CellComplex* self)
  {
    BuildSkeletonGraph(self);
    // Zeroes the four ints at offsets 396, 400, 404 and 408, after BuildSkeletonGraph has run.
    uint left = 4u;
    CellComplex* field = (CellComplex*)((nint)self + 396);
    // The do-while runs exactly four times, because left starts at 4 and reaches 0 only after the
    // fourth store. Afterwards the word at 404 that ResetGraph reads is 0 until something else
    // writes it.
    do
    {
      *(int*)field = 0;
      field = (CellComplex*)((nint)field + 4);
      left--;
    }
    while (left != 0);
  }

  /// <summary>
  /// RestoreEditedElements always runs. The copy happens only when HasEdits returns true.
  /// </summary>
  public unsafe static void ResetGraph(CellComplex* self)
  {
    // Writes the int at 404 into the same four counter slots that the skeletonization paths fill
    // with iterNum.
    RestoreEditedElements(self);
    if (HasEdits(self))
    {
      ClearEdits(self);
      int time = *(int*)((nint)self + 404);
      *(int*)((nint)self + 316) = time;
      *(int*)((nint)self + 540) = time;
      *(int*)((nint)self + 536) = time;
      *(int*)((nint)self + 532) = time;
    }
  }

  public unsafe static std._Scalar_ptr_iterator_tag GetPointerCategory(uint* __unnamed000, uint* __unnamed001)
  {
    return default(std._Scalar_ptr_iterator_tag);
  }

  /// <summary>
  /// Copies the two ints of the source value field by field.
  /// </summary>
  [SpecialName]
  public unsafe static ScreenVector* Construct(ScreenVector* self, ScreenVector* v)
  {
    *(int*)self = *(int*)v;
    *(int*)((nint)self + 4) = *(int*)((nint)v + 4);
    return self;
  }

  /// <summary>
  /// Indexes the two 4-byte ints with no bounds check, so only n = 0 and n = 1 stay inside the
  /// value.
  /// </summary>
  public unsafe static int* ElementAt(ScreenVector* self, int n)
  {
    return (int*)(n * 4 + (nint)self);
  }

  [SpecialName]
  public unsafe static ScreenPoint* Construct(ScreenPoint* self, ScreenPoint* p)
  {
    *(int*)self = *(int*)p;
    *(int*)((nint)self + 4) = *(int*)((nint)p + 4);
    return self;
  }

  /// <summary>
  /// Same two-int indexing as ScreenVector, valid for n = 0 or 1.
  /// </summary>
  public unsafe static int* ElementAt(ScreenPoint* self, int n)
  {
    return (int*)(n * 4 + (nint)self);
  }

  /// <summary>
  /// Zero-initializes the three doubles at offsets 0, 8 and 16.
  /// </summary>
  [SpecialName]
  public unsafe static Vector3* Construct(Vector3* self)
  {
    *(double*)self = 0.0;
    *(double*)((nint)self + 8) = 0.0;
    *(double*)((nint)self + 16) = 0.0;
    return self;
  }

  [SpecialName]
  public unsafe static Vector3* Construct(Vector3* self, Vector3* v)
  {
    *(double*)self = *(double*)v;
    *(double*)((nint)self + 8) = *(double*)((nint)v + 8);
    *(double*)((nint)self + 16) = *(double*)((nint)v + 16);
    return self;
  }

  public unsafe static Vector3* Assign(Vector3* target, Vector3* source)
  {
    *(double*)target = *(double*)source;
    *(double*)((nint)target + 8) = *(double*)((nint)source + 8);
    *(double*)((nint)target + 16) = *(double*)((nint)source + 16);
    return target;
  }

  /// <summary>
  /// Indexes one of three 8-byte doubles, so n must be 0 to 2. ConstElementAt computes the same
  /// address.
  /// </summary>
  public unsafe static double* ElementAt(Vector3* self, int n)
  {
    return (double*)(n * 8 + (nint)self);
  }

  public unsafe static double* ConstElementAt(Vector3* self, int n)
  {
    return (double*)(n * 8 + (nint)self);
  }

  [SpecialName]
  public unsafe static Point3* Construct(Point3* self)
  {
    *(double*)self = 0.0;
    *(double*)((nint)self + 8) = 0.0;
    *(double*)((nint)self + 16) = 0.0;
    return self;
  }

  [SpecialName]
  public unsafe static Point3* Construct(Point3* self, Point3* p)
  {
    *(double*)self = *(double*)p;
    *(double*)((nint)self + 8) = *(double*)((nint)p + 8);
    *(double*)((nint)self + 16) = *(double*)((nint)p + 16);
    return self;
  }

  public unsafe static Point3* Assign(Point3* target, Point3* source)
  {
    *(double*)target = *(double*)source;
    *(double*)((nint)target + 8) = *(double*)((nint)source + 8);
    *(double*)((nint)target + 16) = *(double*)((nint)source + 16);
    return target;
  }

  /// <summary>
  /// Same three-double indexing as Vector3, valid for n = 0 to 2.
  /// </summary>
  public unsafe static double* ElementAt(Point3* self, int n)
  {
    return (double*)(n * 8 + (nint)self);
  }

  public unsafe static double* ConstElementAt(Point3* self, int n)
  {
    return (double*)(n * 8 + (nint)self);
  }

  [SpecialName]
  public unsafe static Vector4* Construct(Vector4* self, Vector4* v)
  {
    *(double*)self = *(double*)v;
    *(double*)((nint)self + 8) = *(double*)((nint)v + 8);
    *(double*)((nint)self + 16) = *(double*)((nint)v + 16);
    *(double*)((nint)self + 24) = *(double*)((nint)v + 24);
    return self;
  }

  /// <summary>
  /// Indexes four 8-byte doubles, so n must be 0 to 3.
  /// </summary>
  public unsafe static double* ElementAt(Vector4* self, int n)
  {
    return (double*)(n * 8 + (nint)self);
  }

  [SpecialName]
  public unsafe static HitRecord* Construct(HitRecord* self, HitRecord* hr)
  {
    // A HitRecord starts with its hit list, so copying one means copying that list through the
    // list_Hit overload.
    Construct((std.list_Hit*)self, (std.list_Hit*)hr);
    return self;
  }

  /// <summary>
  /// A Hit is nine doubles, 72 bytes in all, copied as three groups of three at offsets 0, 24 and
  /// 48.
  /// </summary>
  [SpecialName]
  public unsafe static HitRecord.Hit* Construct(HitRecord.Hit* self, HitRecord.Hit* h)
  {
    *(double*)self = *(double*)h;
    *(double*)((nint)self + 8) = *(double*)((nint)h + 8);
    *(double*)((nint)self + 16) = *(double*)((nint)h + 16);
    *(double*)((nint)self + 24) = *(double*)((nint)h + 24);
    *(double*)((nint)self + 24 + 8) = *(double*)((nint)h + 24 + 8);
    *(double*)((nint)self + 24 + 16) = *(double*)((nint)h + 24 + 16);
    *(double*)((nint)self + 48) = *(double*)((nint)h + 48);
    *(double*)((nint)self + 48 + 8) = *(double*)((nint)h + 48 + 8);
    *(double*)((nint)self + 48 + 16) = *(double*)((nint)h + 48 + 16);
    return self;
  }

  public unsafe static void Destroy(HitRecord.Hit* self)
  {
  }

  /// <summary>
  /// A Vertex is two three-double groups, 48 bytes in all, which matches the 48-byte stride in
  /// AllocateStorage. Both groups are zeroed before the copy overwrites them.
  /// </summary>
  [SpecialName]
  public unsafe static ShapeNameSpace.Vertex* Construct(ShapeNameSpace.Vertex* self, ShapeNameSpace.Vertex* ver)
  {
    *(double*)self = 0.0;
    *(double*)((nint)self + 8) = 0.0;
    *(double*)((nint)self + 16) = 0.0;
    ShapeNameSpace.Vertex* second = (ShapeNameSpace.Vertex*)((nint)self + 24);
    *(double*)second = 0.0;
    *(double*)((nint)second + 8) = 0.0;
    *(double*)((nint)second + 16) = 0.0;
    *(double*)self = *(double*)ver;
    *(double*)((nint)self + 8) = *(double*)((nint)ver + 8);
    *(double*)((nint)self + 16) = *(double*)((nint)ver + 16);
    *(double*)second = *(double*)((nint)ver + 24);
    *(double*)((nint)second + 8) = *(double*)((nint)ver + 24 + 8);
    *(double*)((nint)second + 16) = *(double*)((nint)ver + 24 + 16);
    return self;
  }

  public unsafe static void Destroy(ShapeNameSpace.Vertex* self)
  {
  }

  /// <summary>
  /// Frees three containers at offsets 4, 20 and 36. Each keeps begin, last and end at +4, +8 and
  /// +12 relative to its own start. Only the first container gets the per-element DestroyRange
  /// pass.
  /// </summary>
  public unsafe static void Destroy(ShapeNameSpace.Shape* self)
  {
    ShapeNameSpace.Shape* vertices = (ShapeNameSpace.Shape*)((nint)self + 4);
    uint first = (uint)(*(int*)((nint)vertices + 4));
    if (first != 0u)
    {
      std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
      DestroyRange((ShapeNameSpace.Vertex*)first, (ShapeNameSpace.Vertex*)*(int*)((nint)vertices + 8), (std.allocator_Vertex*)vertices, tag);
      delete((void*)*(int*)((nint)vertices + 4));
    }
    *(int*)((nint)vertices + 4) = 0;
    *(int*)((nint)vertices + 8) = 0;
    *(int*)((nint)vertices + 12) = 0;
    // The second and third containers are released with a plain delete and get no per-element
    // destroy step.
    uint corners = (uint)(*(int*)((nint)self + 20 + 4));
    if (corners != 0u)
    {
      delete((void*)corners);
    }
    *(int*)((nint)self + 20 + 4) = 0;
    *(int*)((nint)self + 20 + 8) = 0;
    *(int*)((nint)self + 20 + 12) = 0;
    uint third = (uint)(*(int*)((nint)self + 36 + 4));
    if (third != 0u)
    {
      delete((void*)third);
    }
    *(int*)((nint)self + 36 + 4) = 0;
    *(int*)((nint)self + 36 + 8) = 0;
    *(int*)((nint)self + 36 + 12) = 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool CreateMesh(ShapeNameSpace.Shape* self, int slicenn, int stacknn)
  {
    return false;
  }

  public unsafe static void Export(ShapeNameSpace.Shape* self)
  {
  }

  public unsafe static void Export(ShapeNameSpace.Shape* self, sbyte* str)
  {
  }

  public unsafe static void Export(ShapeNameSpace.Sphere* self, sbyte* str)
  {
  }

  /// <summary>
  /// A queue shares the deque's layout, so it is torn down by the deque's Tidy.
  /// </summary>
  public unsafe static void Destroy(std.queue_int* self)
  {
    Tidy((std.deque_int*)self);
  }

  /// <summary>
  /// Releases three groups of CellComplex storage in a fixed order: elements, the part list, then
  /// the work data.
  /// </summary>
  public unsafe static void ClearAll(CellComplex* self)
  {
    FreeElements(self);
    FreePartList(self);
    FreeWorkData(self);
  }

  /// <summary>
  /// ClearList runs first, while the block at offset 4 is still allocated. That offset is cleared
  /// after the free so it is never freed twice.
  /// </summary>
  public unsafe static void Destroy(std.list_Hit* self)
  {
    ClearList(self);
    delete((void*)*(int*)((nint)self + 4));
    *(int*)((nint)self + 4) = 0;
  }

  /// <summary>
  /// Compares the node addresses held by the two list iterators.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool IteratorNotEquals(std.list_Hit.const_iterator* self, std.list_Hit.const_iterator* _Right)
  {
    return *(int*)self != *(int*)_Right;
  }

  /// <summary>
  /// Starts with begin, last and end all null, which AllocateStorage and VectorSize treat as an
  /// empty vector.
  /// </summary>
  [SpecialName]
  public unsafe static std.vector_Vertex* Construct(std.vector_Vertex* self)
  {
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
    return self;
  }

  /// <summary>
  /// DestroyRange runs over [begin, last) before the block is freed. All three pointers are then
  /// zeroed, so a second call finds begin null and frees nothing.
  /// </summary>
  public unsafe static void Destroy(std.vector_Vertex* self)
  {
    uint first = (uint)(*(int*)((nint)self + 4));
    if (first != 0u)
    {
      std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
      DestroyRange((ShapeNameSpace.Vertex*)first, (ShapeNameSpace.Vertex*)*(int*)((nint)self + 8), (std.allocator_Vertex*)self, tag);
      delete((void*)*(int*)((nint)self + 4));
    }
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
  }

  /// <summary>
  /// Performs the same teardown as Destroy(std.vector_Vertex*), leaving all three pointers null.
  /// </summary>
  public unsafe static void Tidy(std.vector_Vertex* self)
  {
    uint first = (uint)(*(int*)((nint)self + 4));
    if (first != 0u)
    {
      std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
      DestroyRange((ShapeNameSpace.Vertex*)first, (ShapeNameSpace.Vertex*)*(int*)((nint)self + 8), (std.allocator_Vertex*)self, tag);
      delete((void*)*(int*)((nint)self + 4));
    }
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
  }

  [SpecialName]
  public unsafe static std.vector_uint* Construct(std.vector_uint* self)
  {
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
    return self;
  }

  /// <summary>
  /// uint elements need no per-element destroy, so the block is simply freed and the three pointers
  /// are cleared.
  /// </summary>
  public unsafe static void Destroy(std.vector_uint* self)
  {
    uint first = (uint)(*(int*)((nint)self + 4));
    if (first != 0u)
    {
      delete((void*)first);
    }
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
  }

  /// <summary>
  /// Size is (last - begin) &gt;&gt; 2. For example, begin 1000 and last 1012 give 3, and a null
  /// begin gives 0.
  /// </summary>
  public unsafe static uint VectorSize(std.vector_uint* self)
  {
    uint first = (uint)(*(int*)((nint)self + 4));
    int result;
    if (first != 0u)
    {
      result = *(int*)((nint)self + 8) - (int)first >> 2;
    }
    else
    {
      result = 0;
    }
    return (uint)result;
  }

  /// <summary>
  /// Same teardown as Destroy(std.vector_uint*).
  /// </summary>
  public unsafe static void Tidy(std.vector_uint* self)
  {
    uint first = (uint)(*(int*)((nint)self + 4));
    if (first != 0u)
    {
      delete((void*)first);
    }
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
  }

  /// <summary>
  /// Zeroes the four words at +4 to +16. The map size at 8, the front offset at 12 and the count at
  /// 16 are the words PopFront and IsEmpty read.
  /// </summary>
  [SpecialName]
  public unsafe static std.queue_int* Construct(std.queue_int* self)
  {
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
    *(int*)((nint)self + 16) = 0;
    return self;
  }

  /// <summary>
  /// Emptiness depends only on the count at 16.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool IsEmpty(std.queue_int* self)
  {
    return *(int*)((nint)self + 16) == 0;
  }

  public unsafe static int* Front(std.queue_int* self)
  {
    // A queue is laid out as a deque, so front access delegates to the deque helper.
    return Front((std.deque_int*)self);
  }

  public unsafe static void PushBack(std.queue_int* self, int* _Val)
  {
    PushBack((std.deque_int*)self, _Val);
  }

  /// <summary>
  /// Popping an empty queue does nothing. When the count at 16 drops to 0, the int at 12 is reset
  /// to 0 as well.
  /// Otherwise the front offset at 12 moves on by one, wrapping at the end of the map.
  /// </summary>
  public unsafe static void PopFront(std.queue_int* self)
  {
    uint count = (uint)(*(int*)((nint)self + 16));
    // The wrap modulus is the map size at 8 times 4, because each map slot spans four ints. For
    // example, with a map size of 2 the modulus is 8, so a front offset of 7 moves to 0.
    if (count != 0u)
    {
      *(int*)((nint)self + 12) = (int)(((uint)*(int*)((nint)self + 12) + 1u) % ((uint)*(int*)((nint)self + 8) * 4u));
      uint left = count - 1u;
      *(int*)((nint)self + 16) = (int)left;
      if (left == 0u)
      {
        *(int*)((nint)self + 12) = 0;
      }
    }
  }

  public unsafe static void Destroy(std.deque_int* self)
  {
    Tidy(self);
  }

  /// <summary>
  /// The next link is a list node's first word.
  /// </summary>
  public unsafe static std._List_nod_Hit._Node** NextOf(std._List_nod_Hit._Node* _Pnode)
  {
    return (std._List_nod_Hit._Node**)_Pnode;
  }

  /// <summary>
  /// Copies the list's head node pointer at +4 into the iterator.
  /// </summary>
  public unsafe static std.list_Hit.const_iterator* MakeHeadIterator(std.list_Hit* self, std.list_Hit.const_iterator* result)
  {
    *(int*)result = *(int*)((nint)self + 4);
    return result;
  }

  public unsafe static void Tidy(std.list_Hit* self)
  {
    // Clears the nodes before freeing the head block at +4, then nulls that slot so the block is
    // not freed twice.
    ClearList(self);
    delete((void*)*(int*)((nint)self + 4));
    *(int*)((nint)self + 4) = 0;
  }

  [SpecialName]
  public unsafe static std._List_ptr_Hit* Construct(std._List_ptr_Hit* self, std.allocator_Hit* _Al)
  {
    return self;
  }

  [SpecialName]
  public unsafe static std.allocator_Hit* Construct(std.allocator_Hit* self, std.allocator_Hit* __unnamed000)
  {
    return self;
  }

  [SpecialName]
  public unsafe static std.list_Hit.iterator* Construct(std.list_Hit.iterator* self, std._List_nod_Hit._Node* _Pnode)
  {
    *(int*)self = (int)_Pnode;
    return self;
  }

  /// <summary>
  /// The Hit payload starts 8 bytes into each list node.
  /// </summary>
  public unsafe static HitRecord.Hit* Dereference(std.list_Hit.const_iterator* self)
  {
    return (HitRecord.Hit*)(*(int*)self + 8);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool IteratorEquals(std.list_Hit.const_iterator* self, std.list_Hit.const_iterator* _Right)
  {
    return *(int*)self == *(int*)_Right;
  }

  public unsafe static std.vector_Vertex.iterator* VectorBegin(std.vector_Vertex* self, std.vector_Vertex.iterator* result)
  {
    *(int*)result = *(int*)((nint)self + 4);
    return result;
  }

  /// <summary>
  /// All three pointers are nulled first, so a zero capacity returns false and leaves an empty
  /// vector.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool AllocateStorage(std.vector_Vertex* self, uint _Capacity)
  {
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
    if (_Capacity == 0)
    {
      return false;
    }
    // 89478485 is the largest count whose 48-byte total fits in 32 bits, since 89478485 * 48 =
    // 4294967280. Anything larger goes to ThrowLengthError.
    if (89478485 < _Capacity)
    {
      ThrowLengthError(self);
    }
    // With a capacity of 2 this allocates 96 bytes. begin and last both point at the start and end
    // points 96 bytes further on, so the size is 0 and the capacity is 2.
    uint result = _Capacity * 48;
    int first = (int)@new(result);
    *(int*)((nint)self + 4) = first;
    *(int*)((nint)self + 8) = first;
    *(int*)((nint)self + 12) = (int)result + first;
    return true;
  }

  public unsafe static void Release(std.vector_Vertex* self)
  {
    // Same release sequence as Destroy(std.vector_Vertex*): destroy [begin, last), free the block,
    // then null all three pointers.
    uint first = (uint)(*(int*)((nint)self + 4));
    if (first != 0u)
    {
      std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
      DestroyRange((ShapeNameSpace.Vertex*)first, (ShapeNameSpace.Vertex*)*(int*)((nint)self + 8), (std.allocator_Vertex*)self, tag);
      delete((void*)*(int*)((nint)self + 4));
    }
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
  }

  [SpecialName]
  public unsafe static std._Vector_val_Vertex* Construct(std._Vector_val_Vertex* self, std.allocator_Vertex* _Al)
  {
    return self;
  }

  [SpecialName]
  public unsafe static std.allocator_Vertex* Construct(std.allocator_Vertex* self)
  {
    return self;
  }

  public unsafe static std.vector_uint.iterator* VectorBegin(std.vector_uint* self, std.vector_uint.iterator* result)
  {
    *(int*)result = *(int*)((nint)self + 4);
    return result;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe static bool AllocateStorage(std.vector_uint* self, uint _Capacity)
  {
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
    if (_Capacity == 0)
    {
      return false;
    }
    // 1073741823 is 2^30 - 1, the largest count whose 4-byte total fits in 32 bits (4294967292).
    if (1073741823 < _Capacity)
    {
      ThrowLengthError(self);
    }
    // For a capacity of 3 this allocates 12 bytes. begin and last sit at the start and end is 12
    // bytes later.
    uint result = _Capacity * 4;
    int first = (int)@new(result);
    *(int*)((nint)self + 4) = first;
    *(int*)((nint)self + 8) = first;
    *(int*)((nint)self + 12) = (int)result + first;
    return true;
  }

  public unsafe static void Release(std.vector_uint* self)
  {
    // Frees the block without a per-element pass, then leaves all three pointers null.
    uint first = (uint)(*(int*)((nint)self + 4));
    if (first != 0u)
    {
      delete((void*)first);
    }
    *(int*)((nint)self + 4) = 0;
    *(int*)((nint)self + 8) = 0;
    *(int*)((nint)self + 12) = 0;
  }

  [SpecialName]
  public unsafe static std._Vector_val_uint* Construct(std._Vector_val_uint* self, std.allocator_uint* _Al)
  {
    return self;
  }

  [SpecialName]
  public unsafe static std.allocator_uint* Construct(std.allocator_uint* self)
  {
    return self;
  }
}
