/*
 * Low-level helpers that work on raw 32-bit object layouts, reaching each field by adding a fixed
 * byte offset to an object's address and reading or writing it as an int, byte, float or 32-bit
 * pointer. Container helpers pair Allocate with Deallocate: Allocate sizes a block for @new from
 * the element size (48 bytes per Vertex, 80 per list node, 4 per pointer or uint), and Deallocate
 * returns the block through delete. The Destroy overloads for nodes, pointers and vertices are
 * empty, and every DestroyRange overload ends in an empty body. Iterators hold either an element
 * address or a deque address plus an element offset, and Advance, Retreat and Dereference act on
 * those fields. Stream, string, locale and codecvt helpers set up and tear down buffer state, the
 * Hd element accessors pack distance, iso ranges, 3-bit indices, speed and radius into fixed
 * slots, and most Ld accessors return defaults.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;

internal partial class Module
{
    /// <summary>
    /// All four fields are zeroed, so IsEmpty reports the result as empty.
    /// </summary>
    [SpecialName]
    public static unsafe deque_int* Construct(deque_int* a)
    {
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        return a;
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool IsEmpty(deque_int* a)
    {
        // Only the count at +16 decides emptiness. The front offset at +12 and the map fields at
        // +4 and +8 are not read, so a count of 0 means empty whatever those hold.
        return *(int*)((nint)a + 16) == 0;
    }

    /// <summary>
    /// The count at +16 drops by one only when it is nonzero. When it reaches zero the value at +12
    /// is also reset, so an emptied container starts again from offset 0. Otherwise the front
    /// offset at +12 moves on by one, wrapping at the end of the map.
    /// </summary>
    public static unsafe void PopFront(deque_int* a)
    {
        uint b;
        uint c = (uint)(*(int*)((nint)a + 16));
        // Worked example: with 2 at +8 the modulus is 2 * 4 = 8, so a front offset of 7 with count
        // 3 becomes offset 0 with count 2. When the count is already 0, nothing is written at all.
        if (c != 0)
        {
            *(int*)((nint)a + 12) = (int)(((uint)*(int*)((nint)a + 12) + 1u) % ((uint)*(int*)((nint)a + 8) * 4u));
            b = c - 1;
            *(int*)((nint)a + 16) = (int)b;
            if (b == 0)
            {
                *(int*)((nint)a + 12) = 0;
            }
        }
    }

    public static unsafe ShapeNameSpace.Vertex* Dereference(vector_Vertex.iterator* a)
    {
        // Vector iterators keep the element address as a 32-bit integer in their first four bytes.
        // This returns that address unchanged, with no check against the vector's bounds.
        return (ShapeNameSpace.Vertex*)*(int*)a;
    }

    public static unsafe uint* Dereference(vector_uint.iterator* a)
    {
        return (uint*)*(int*)a;
    }

    /// <summary>
    /// List nodes hold the next link at +0, the previous link at +4 and the Hit value from +8,
    /// which is the layout the node Construct writes. This returns the address of the previous-link
    /// field, so a caller can both read and overwrite it.
    /// </summary>
    public static unsafe _List_nod_Hit._Node** PrevOf(_List_nod_Hit._Node* _Pnode)
    {
        return (_List_nod_Hit._Node**)((nint)_Pnode + 4);
    }

    public static unsafe HitRecord.Hit* ValueOf(_List_nod_Hit._Node* _Pnode)
    {
        return (HitRecord.Hit*)((nint)_Pnode + 8);
    }

    [SpecialName]
    public static unsafe _List_val_Hit* Construct(_List_val_Hit* a, allocator_Hit* _Al)
    {
        return a;
    }

    public static unsafe void Deallocate(allocator_list_node* a, _List_nod_Hit._Node* _Ptr, uint _0)
    {
        delete((void*)_Ptr);
    }

    public static unsafe _List_nod_Hit._Node* Allocate(allocator_list_node* a, uint _Count)
    {
        // Each node takes 80 bytes, so 3 nodes request 240 bytes. The memory is raw, and the node
        // Construct fills the node fields later.
        return (_List_nod_Hit._Node*)@new(_Count * 80u);
    }

    /// <summary>
    /// Does nothing to the node or its memory; releasing storage is left to Deallocate.
    /// </summary>
    public static unsafe void Destroy(allocator_list_node* a, _List_nod_Hit._Node* _Ptr)
    {
    }

    public static unsafe void ConstructPointer(allocator_list_nodeptr* a, _List_nod_Hit._Node** _Ptr, _List_nod_Hit._Node** _Val)
    {
        // Copies the 4-byte link value from _Val into _Ptr. A null destination turns the call into
        // a no-op, and _Val is then never read.
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    public static unsafe void Destroy(allocator_list_nodeptr* a, _List_nod_Hit._Node** _Ptr)
    {
    }

    /// <summary>
    /// The const iterator is just the node address stored in its first four bytes, which NodeOf
    /// reads back.
    /// </summary>
    [SpecialName]
    public static unsafe list_Hit.const_iterator* Construct(list_Hit.const_iterator* a, _List_nod_Hit._Node* _Pnode)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    public static unsafe _List_nod_Hit._Node* NodeOf(list_Hit.const_iterator* a)
    {
        return (_List_nod_Hit._Node*)*(int*)a;
    }

    public static unsafe uint MaxSize(vector_Vertex* a)
    {
        // 89478485 * 48 = 4294967280, the largest Vertex count whose byte size still fits in 32
        // bits. MaxSize on the Vertex allocator returns the same value.
        return 89478485;
    }

    public static unsafe void DestroyRange(vector_Vertex* a, ShapeNameSpace.Vertex* _First, ShapeNameSpace.Vertex* _Last)
    {
        // The vector pointer is passed as its allocator, and the tagged overload this reaches has
        // an empty body, so no Vertex is destroyed here.
        DestroyRange(_First, _Last, (allocator_Vertex*)a, default(_Nonscalar_ptr_iterator_tag));
    }

    [SpecialName]
    public static unsafe allocator_Vertex* Construct(allocator_Vertex* a, allocator_Vertex* _0)
    {
        return a;
    }

    public static unsafe void Deallocate(allocator_Vertex* a, ShapeNameSpace.Vertex* _Ptr, uint _0)
    {
        delete((void*)_Ptr);
    }

    public static unsafe ShapeNameSpace.Vertex* Allocate(allocator_Vertex* a, uint _Count)
    {
        // Uses 48 bytes per Vertex, the same stride Advance uses, so 10 vertices request 480
        // bytes.
        return (ShapeNameSpace.Vertex*)@new(_Count * 48u);
    }

    public static unsafe uint MaxSize(vector_uint* a)
    {
        // 1073741823 * 4 = 4294967292, the largest uint count whose byte size fits in 32 bits.
        return 1073741823;
    }

    public static unsafe void DestroyRange(vector_uint* a, uint* _First, uint* _Last)
    {
    }

    [SpecialName]
    public static unsafe allocator_uint* Construct(allocator_uint* a, allocator_uint* _0)
    {
        return a;
    }

    public static unsafe void Deallocate(allocator_uint* a, uint* _Ptr, uint _0)
    {
        delete((void*)_Ptr);
    }

    public static unsafe uint* Allocate(allocator_uint* a, uint _Count)
    {
        // The shift by 2 multiplies by the 4-byte element size, so 5 elements request 20 bytes.
        return (uint*)@new(_Count << 2);
    }

    public static unsafe deque_int.iterator* End(deque_int* a, deque_int.iterator* b)
    {
        // The end offset is the front offset plus the count, with no wrap. Front 6 and count 3
        // give 9 even when the map has only 8 slots. Deque iterators carry the deque address at +0
        // and this logical offset at +4.
        uint c = (uint)(*(int*)((nint)a + 16) + *(int*)((nint)a + 12));
        *(int*)b = (int)a;
        *(int*)((nint)b + 4) = (int)c;
        return b;
    }

    [SpecialName]
    public static unsafe _Deque_map_int* Construct(_Deque_map_int* a, allocator_int* _Al)
    {
        return a;
    }

    public static unsafe void Deallocate(allocator_intptr* a, int** _Ptr, uint _0)
    {
        // Frees the deque's map block of int pointers, ignoring the count as the other Deallocate
        // overloads do.
        delete((void*)_Ptr);
    }

    public static unsafe void Destroy(allocator_intptr* a, int** _Ptr)
    {
    }

    [SpecialName]
    public static unsafe vector_Vertex.iterator* Construct(vector_Vertex.iterator* a, ShapeNameSpace.Vertex* _Ptr)
    {
        *(int*)a = (int)_Ptr;
        return a;
    }

    /// <summary>
    /// Moves by whole 48-byte Vertex elements, so _Off 2 adds 96 to the stored address and a
    /// negative _Off moves back. No bound is checked.
    /// </summary>
    public static unsafe vector_Vertex.iterator* Advance(vector_Vertex.iterator* a, int _Off)
    {
        *(int*)a = *(int*)a + _Off * 48;
        return a;
    }

    public static unsafe ShapeNameSpace.Vertex* Dereference(vector_Vertex.const_iterator* a)
    {
        return (ShapeNameSpace.Vertex*)*(int*)a;
    }

    [SpecialName]
    public static unsafe vector_uint.iterator* Construct(vector_uint.iterator* a, uint* _Ptr)
    {
        *(int*)a = (int)_Ptr;
        return a;
    }

    /// <summary>
    /// Steps 4 bytes per element, so _Off 3 adds 12 to the stored address.
    /// </summary>
    public static unsafe vector_uint.iterator* Advance(vector_uint.iterator* a, int _Off)
    {
        *(int*)a = *(int*)a + (sizeof(uint) * _Off);
        return a;
    }

    public static unsafe uint* Dereference(vector_uint.const_iterator* a)
    {
        return (uint*)*(int*)a;
    }

    public static unsafe uint MaxSize(list_Hit* a)
    {
        // Returns the same limit as MaxSize on the Hit allocator.
        return 59652323;
    }

    [SpecialName]
    public static unsafe _List_nod_Hit* Construct(_List_nod_Hit* a, allocator_Hit* _Al)
    {
        return a;
    }

    public static unsafe uint MaxSize(allocator_Vertex* a)
    {
        return 89478485;
    }

    public static unsafe uint MaxSize(allocator_uint* a)
    {
        return 1073741823;
    }

    public static unsafe uint MaxSize(deque_int* a)
    {
        return 1073741823;
    }

    [SpecialName]
    public static unsafe _Deque_val_int* Construct(_Deque_val_int* a, allocator_int* _Al)
    {
        return a;
    }

    public static unsafe int** Allocate(allocator_intptr* a, uint _Count)
    {
        return (int**)@new(_Count << 2);
    }

    [SpecialName]
    public static unsafe vector_Vertex.const_iterator* Construct(vector_Vertex.const_iterator* a, ShapeNameSpace.Vertex* _Ptr)
    {
        *(int*)a = (int)_Ptr;
        return a;
    }

    [SpecialName]
    public static unsafe vector_uint.const_iterator* Construct(vector_uint.const_iterator* a, uint* _Ptr)
    {
        *(int*)a = (int)_Ptr;
        return a;
    }

    /// <summary>
    /// The links are written before the value: next at +0, previous at +4. Then the Hit is built in
    /// place at +8 by the Hit Construct overload, from the value _Myvalarg points to.
    /// </summary>
    [SpecialName]
    public static unsafe _List_nod_Hit._Node* Construct(_List_nod_Hit._Node* a, _List_nod_Hit._Node* _Nextarg, _List_nod_Hit._Node* _Prevarg, HitRecord.Hit* _Myvalarg)
    {
        *(int*)a = (int)_Nextarg;
        *(int*)((nint)a + 4) = (int)_Prevarg;
        Construct((HitRecord.Hit*)((nint)a + 8), _Myvalarg);
        return a;
    }

    /// <summary>
    /// Offsets here count elements, not bytes. Vector iterators differ, since they hold raw
    /// addresses.
    /// </summary>
    [SpecialName]
    public static unsafe deque_int.iterator* Construct(deque_int.iterator* a, uint _Off, deque_int* _Pdeque)
    {
        *(int*)a = (int)_Pdeque;
        *(int*)((nint)a + 4) = (int)_Off;
        return a;
    }

    /// <summary>
    /// Subtracts _Off from the element offset at +4 with no lower bound, and leaves the deque
    /// address at +0 alone.
    /// </summary>
    public static unsafe deque_int.iterator* Retreat(deque_int.iterator* a, int _Off)
    {
        *(int*)((nint)a + 4) -= _Off;
        return a;
    }

    public static unsafe uint MaxSize(allocator_Hit* a)
    {
        return 59652323;
    }

    /// <summary>
    /// Adds _Off to the same offset field that Retreat lowers.
    /// </summary>
    public static unsafe deque_int.iterator* Advance(deque_int.iterator* a, int _Off)
    {
        *(int*)((nint)a + 4) += _Off;
        return a;
    }

    [SpecialName]
    public static unsafe deque_int.const_iterator* Construct(deque_int.const_iterator* a, uint _Off, deque_int* _Pdeque)
    {
        *(int*)a = (int)_Pdeque;
        *(int*)((nint)a + 4) = (int)_Off;
        return a;
    }

    public static unsafe void Insert(list_Hit* a, list_Hit.iterator _Where, list_Hit.const_iterator _First, list_Hit.const_iterator _Last)
    {
        // The forward_iterator_tag argument picks the range overload of Insert that takes an
        // iterator category.
        Insert(a, _Where, _First, _Last, default(forward_iterator_tag));
    }

    [SpecialName]
    public static unsafe allocator_list_nodeptr* Construct(allocator_list_nodeptr* a, allocator_Hit* _0)
    {
        return a;
    }

    /// <summary>
    /// Sizes nodes the same way as the allocator Allocate, at 80 bytes per node. The second
    /// argument only selects this overload and is not read.
    /// </summary>
    public static unsafe _List_nod_Hit._Node* Allocate(uint _Count, _List_nod_Hit._Node* _0)
    {
        return (_List_nod_Hit._Node*)@new(_Count * 80u);
    }

    public static unsafe void Destroy(_List_nod_Hit._Node* _Ptr)
    {
    }

    public static unsafe void ConstructPointer(_List_nod_Hit._Node** _Ptr, _List_nod_Hit._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    public static unsafe void Destroy(_List_nod_Hit._Node** _Ptr)
    {
    }

    public static unsafe void DestroyRange(ShapeNameSpace.Vertex* _First, ShapeNameSpace.Vertex* _Last, allocator_Vertex* _Al)
    {
        DestroyRange(_First, _Last, _Al, default(_Nonscalar_ptr_iterator_tag));
    }

    public static unsafe ShapeNameSpace.Vertex* Allocate(uint _Count, ShapeNameSpace.Vertex* _0)
    {
        return (ShapeNameSpace.Vertex*)@new(_Count * 48u);
    }

    public static unsafe void DestroyRange(uint* _First, uint* _Last, allocator_uint* _Al)
    {
    }

    public static unsafe uint* Allocate(uint _Count, uint* _0)
    {
        return (uint*)@new(_Count << 2);
    }

    /// <summary>
    /// Forwarding with _Scalar_ptr_iterator_tag routes the copy to the memmove overload below.
    /// </summary>
    public static unsafe int** UninitializedCopy(int** _First, int** _Last, int** _Dest, allocator_intptr* _Al)
    {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(_Scalar_ptr_iterator_tag));
    }

    /// <summary>
    /// Likewise routes to the tagged loop that stores the pointer value into each slot.
    /// </summary>
    public static unsafe void UninitializedFill(int** _First, uint _Count, int** _Val, allocator_intptr* _Al)
    {
        UninitializedFill(_First, _Count, _Val, _Al, default(_Scalar_ptr_iterator_tag));
    }

    public static unsafe void DestroyRange(int** _First, int** _Last, allocator_intptr* _Al)
    {
    }

    public static unsafe void Destroy(int** _Ptr)
    {
    }

    [SpecialName]
    public static unsafe allocator_list_node* Construct(allocator_list_node* a, allocator_Hit* _0)
    {
        return a;
    }

    [SpecialName]
    public static unsafe allocator_intptr* Construct(allocator_intptr* a, allocator_int* _0)
    {
        return a;
    }

    public static unsafe int** Allocate(uint _Count, int** _0)
    {
        return (int**)@new(_Count << 2);
    }

    /// <summary>
    /// Bit 0 of b decides whether the node's memory is freed. No per-node cleanup runs first, and
    /// the address is returned whether or not it was freed.
    /// </summary>
    public static unsafe void* DeleteNode(_List_nod_Hit._Node* a, uint b)
    {
        if ((b & 1u) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    public static unsafe void DestroyNode(_List_nod_Hit._Node* a)
    {
    }

    public static unsafe bidirectional_iterator_tag* ListIteratorCategory(bidirectional_iterator_tag* a, list_Hit.const_iterator* _0)
    {
        return a;
    }

    public static unsafe _Nonscalar_ptr_iterator_tag VertexPointerCategory(ShapeNameSpace.Vertex** _0, ShapeNameSpace.Vertex** _1)
    {
        // The tag local is returned without being set. The tagged overloads it selects do not read
        // it.
        _Nonscalar_ptr_iterator_tag _Iter_cat;
        return _Iter_cat;
    }

    public static unsafe void DestroyRange(ShapeNameSpace.Vertex* _First, ShapeNameSpace.Vertex* _Last, allocator_Vertex* _Al,
        _Nonscalar_ptr_iterator_tag _3)
    {
    }

    public static unsafe void DestroyRange(uint* _First, uint* _Last, allocator_uint* _Al, _Scalar_ptr_iterator_tag _3)
    {
    }

    public static unsafe _Scalar_ptr_iterator_tag MapPointerCategory(int** _0, int** _1)
    {
        _Scalar_ptr_iterator_tag _Iter_cat;
        return _Iter_cat;
    }

    public static unsafe int** UninitializedCopy(int** _First, int** _Last, int** _Dest, allocator_intptr* _3, _Scalar_ptr_iterator_tag _4)
    {
        // The byte distance is rounded down to whole 4-byte pointers, so a range from 0x1000 to
        // 0x100C gives 12 bytes. memmove copies overlapping source and destination ranges
        // correctly.
        uint count = (uint)((nint)_Last - (nint)_First) >> 2 << 2;
        // memmove returns _Dest, so the result points one slot past the last copied pointer, which
        // is _Dest plus 12 bytes in that example.
        return (int**)((nint)memmove((void*)_Dest, (void*)_First, count) + (int)count);
    }

    public static unsafe void UninitializedFill(int** _First, uint _Count, int** _Val, allocator_intptr* _3, _Scalar_ptr_iterator_tag _4)
    {
        // A zero count writes nothing. Otherwise each slot gets the 32-bit value read from _Val,
        // and c steps by 4 bytes, so a count of 3 fills bytes 0 to 11 from _First.
        if (0 < _Count)
        {
            uint b = _Count;
            int** c = _First;
            do
            {
                *(int*)c = *(int*)_Val;
                c = (int**)((nint)c + 4);
                b--;
            } while (b > 0);
        }
    }

    public static unsafe void DestroyRange(int** _First, int** _Last, allocator_intptr* _Al, _Scalar_ptr_iterator_tag _3)
    {
    }

    public static unsafe void Destroy(allocator_Vertex* a, ShapeNameSpace.Vertex* _Ptr)
    {
    }

    public static unsafe void Fill(int** _First, uint _Count, int** _Val)
    {
        // Runs the same loop as UninitializedFill but advances _First itself. A _Count of 0 leaves
        // memory untouched.
        if (0 < _Count)
        {
            uint b = _Count;
            do
            {
                *(int*)_First = *(int*)_Val;
                _First = (int**)((nint)_First + 4);
                b--;
            } while (b > 0);
        }
    }

    public static unsafe void DestroyVertex(ShapeNameSpace.Vertex* _Ptr)
    {
    }

    public static unsafe void* DeleteVertex(ShapeNameSpace.Vertex* a, uint b)
    {
        // Uses the same pattern as DeleteNode: bit 0 of b controls freeing, and the address is
        // returned either way.
        if ((b & 1u) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// A true s1Clr runs MarkBareFaces then RemoveMarkedFaces. False runs RemoveBareEdges then
    /// RemoveBarePoints.
    /// </summary>
    public static unsafe void ApplyS1Mode(CellComplex* a, [MarshalAsAttribute(UnmanagedType.U1)] bool s1Clr)
    {
        if (s1Clr)
        {
            MarkBareFaces(a);
            RemoveMarkedFaces(a);
        }
        else
        {
            RemoveBareEdges(a);
            RemoveBarePoints(a);
        }
    }

    /// <summary>
    /// When times is 0 or negative the loop is skipped, but UpdateAfterEdits still runs once.
    /// </summary>
    public static unsafe void CutCurveEnds(CellComplex* a, int times)
    {
        // A times of 3 runs three single passes and then one UpdateAfterEdits, rather than one
        // update per pass.
        if (0 < times)
        {
            uint b = (uint)times;
            do
            {
                CutCurveEnds(a);
                b--;
            } while (b > 0);
        }
        UpdateAfterEdits(a);
    }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool AlwaysNoconv(codecvt_base* a)
    {
        // Together with MaxLength and Encoding both returning 1, this describes a conversion in
        // which each byte maps to one character unchanged.
        return true;
    }

    public static unsafe int MaxLength(codecvt_base* a)
    {
        return 1;
    }

    public static unsafe int Encoding(codecvt_base* a)
    {
        return 1;
    }

    /// <summary>
    /// A facet is created only when the slot exists and is still empty. If Construct throws,
    /// constructed stays false and the 24-byte block is freed in finally. The return value is 2
    /// whether or not a facet was created.
    /// </summary>
    public static unsafe uint GetCategory(locale.facet** _Ppf)
    {
        // The slot holds the facet as a 32-bit address. If @new returns null, 0 is stored again,
        // so the slot stays empty and a later call tries again.
        if (_Ppf != null && *(int*)_Ppf == 0)
        {
            ctype* block = (ctype*)@new(24u);
            bool constructed = false;
            ctype* facet;
            try
            {
                if (block != null)
                {
                    facet = Construct(block, 0, false, 0u);
                }
                else
                {
                    facet = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)block);
                }
            }
            *(int*)_Ppf = (int)facet;
        }
        return 2u;
    }

    /// <summary>
    /// A positive value at +20 releases the block at +16 with free, and a negative one releases it
    /// with DeleteArray. Zero releases nothing.
    /// </summary>
    public static unsafe void Tidy(ctype* a)
    {
        int deleteFlag = *(int*)((nint)a + 20);
        if (0 < deleteFlag)
        {
            free((void*)*(int*)((nint)a + 16));
        }
        else if (deleteFlag < 0)
        {
            DeleteArray((void*)*(int*)((nint)a + 16));
        }
    }

    public static unsafe sbyte ToLower(ctype* a, sbyte _Ch)
    {
        // Casting to byte first keeps characters above 127 in the 128 to 255 range, rather than
        // negative, before the lookup in the table at +8.
        return (sbyte)_Tolower((byte)_Ch, (_Ctypevec*)((nint)a + 8));
    }

    public static unsafe sbyte* ToLower(ctype* a, sbyte* _First, sbyte* _Last)
    {
        // Converts in place. The loop stops at _Last, so the result always equals _Last, and an
        // empty range is returned untouched.
        if (_First != _Last)
        {
            ctype* table = (ctype*)((nint)a + 8);
            do
            {
                *_First = (sbyte)_Tolower((byte)(*_First), (_Ctypevec*)table);
                _First = (sbyte*)((nint)_First + 1);
            } while (_First != _Last);
        }
        return _First;
    }

    public static unsafe sbyte ToUpper(ctype* a, sbyte _Ch)
    {
        return (sbyte)_Toupper((byte)_Ch, (_Ctypevec*)((nint)a + 8));
    }

    public static unsafe sbyte* ToUpper(ctype* a, sbyte* _First, sbyte* _Last)
    {
        // Mirrors ToLower with _Toupper: it works in place and returns a pointer equal to _Last.
        if (_First != _Last)
        {
            ctype* table = (ctype*)((nint)a + 8);
            do
            {
                *_First = (sbyte)_Toupper((byte)(*_First), (_Ctypevec*)table);
                _First = (sbyte*)((nint)_First + 1);
            } while (_First != _Last);
        }
        return _First;
    }

    /// <summary>
    /// Widen and Narrow are identities for char, and Narrow ignores its default-character argument.
    /// </summary>
    public static unsafe sbyte Widen(ctype* a, sbyte _Byte)
    {
        return _Byte;
    }

    public static unsafe sbyte Narrow(ctype* a, sbyte _Ch, sbyte _0)
    {
        return _Ch;
    }

    public static unsafe int* GetBoundary(elementU_speedHd* a)
    {
        // The boundary pointer sits at +28 in this layout, while the Ld variant reads it from +20.
        // Both count getters return 0 whatever the pointer refers to.
        return (int*)*(int*)((nint)a + 28);
    }

    public static unsafe int GetBoundaryCount(elementU_speedHd* a)
    {
        return 0;
    }

    public static unsafe int GetCoboundaryCount(elementU_speedHd* a)
    {
        return 0;
    }

    public static unsafe int* GetCoboundary(elementU_speedHd* a)
    {
        return null;
    }

    public static unsafe byte GetDistance(elementU_speedHd* a)
    {
        // The distance byte at +20 is the same byte that GetIsoValues returns a pointer to.
        return *(byte*)((nint)a + 20);
    }

    public static unsafe void SetDistance(elementU_speedHd* a, byte dist)
    {
        *(byte*)((nint)a + 20) = dist;
    }

    public static unsafe byte* GetIsoValues(elementU_speedHd* a)
    {
        return (byte*)a + 20;
    }

    /// <summary>
    /// For i = 0 the max byte is +21 and the min byte +23; for i = 1 they move to +22 and +24.
    /// Relative to the pointer from GetIsoValues these are entries 1 + i and 3 + i. Nothing checks
    /// i.
    /// </summary>
    public static unsafe void SetIsoRange(elementU_speedHd* a, byte minIso, byte maxIso, int i)
    {
        *(byte*)((nint)a + i + 23) = minIso;
        *(byte*)((nint)a + i + 21) = maxIso;
    }

    public static unsafe void GetIsoRange(elementU_speedHd* a, byte* minIso, byte* maxIso, int i)
    {
        *minIso = *(byte*)((nint)a + i + 23);
        *maxIso = *(byte*)((nint)a + i + 21);
    }

    public static unsafe void SetIndex(elementU_speedHd* a, int i, int ind)
    {
        // Each i owns a 3-bit field in the word at +32, starting at bit 3 * i. Example: for i = 2
        // and ind = 5, ~(7 << 6) clears bits 6 to 8 and 5 << 6 = 320 is ORed in. ind is not
        // masked, so a value above 7 also sets bits of the next field.
        int offset = i * 3;
        *(int*)((nint)a + 32) = unchecked((int)~(7 << offset)) & *(int*)((nint)a + 32) | (ind << offset);
    }

    public static unsafe void GetIndex(elementU_speedHd* a, int i, int* ind)
    {
        ref int value = ref *(int*)((nint)a + 32);
        // The shift is arithmetic, but & 7 keeps only the three bits of field i, so the sign does
        // not leak. A word of 320 with i = 2 gives 5.
        int shifted = value >> i * 3;
        *ind = shifted & 7;
    }

    public static unsafe int GetLabel(elementU_speedHd* a)
    {
        // Returns the whole word at +32, the same one that holds the packed 3-bit indices.
        return *(int*)((nint)a + 32);
    }

    public static unsafe void SetRadius(elementU_speedHd* a, byte radius)
    {
        *(byte*)((nint)a + 44) = radius;
    }

    public static unsafe void GetRadius(elementU_speedHd* a, byte* radius)
    {
        *radius = *(byte*)((nint)a + 44);
    }

    /// <summary>
    /// This radius byte is at +36, separate from the one at +44 that SetRadius and GetRadius use.
    /// </summary>
    public static unsafe void SetSpeed(elementU_speedHd* a, float speed, byte radius)
    {
        *(float*)((nint)a + 40) = speed;
        *(byte*)((nint)a + 36) = radius;
    }

    public static unsafe void GetSpeed(elementU_speedHd* a, float* speed, byte* radius)
    {
        *speed = *(float*)((nint)a + 40);
        *radius = *(byte*)((nint)a + 36);
    }

    public static unsafe void SetMarkRadius(elementU_speedHd* a, byte radius)
    {
    }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool TryGetMarkRadius(elementU_speedHd* a, byte* radius)
    {
        // radius is not written, so it keeps whatever it held before the call.
        return false;
    }

    public static unsafe void SetElementType(elementU_speedHd* a, int type, int typeVal)
    {
    }

    /// <summary>
    /// Leaves type and typeVal unwritten, so callers see whatever those held before the call.
    /// </summary>
    public static unsafe void GetElementType(elementU_speedHd* a, int* type, int* typeVal)
    {
    }

    public static unsafe int* GetBoundary(elementU_speedLd* a)
    {
        // This layout keeps the boundary pointer at +20. Every other accessor of this type returns
        // 0 or null or does nothing, and the getters leave their output arguments untouched.
        return (int*)*(int*)((nint)a + 20);
    }

    public static unsafe int GetBoundaryCount(elementU_speedLd* a)
    {
        return 0;
    }

    public static unsafe int GetCoboundaryCount(elementU_speedLd* a)
    {
        return 0;
    }

    public static unsafe int* GetCoboundary(elementU_speedLd* a)
    {
        return null;
    }

    public static unsafe byte GetDistance(elementU_speedLd* a)
    {
        return 0;
    }

    public static unsafe void SetDistance(elementU_speedLd* a, byte dist)
    {
    }

    public static unsafe byte* GetIsoValues(elementU_speedLd* a)
    {
        return null;
    }

    public static unsafe void SetIsoRange(elementU_speedLd* a, byte minIso, byte maxIso, int i)
    {
    }

    public static unsafe void GetIsoRange(elementU_speedLd* a, byte* minIso, byte* maxIso, int i)
    {
    }

    public static unsafe void SetIndex(elementU_speedLd* a, int i, int ind)
    {
    }

    public static unsafe void GetIndex(elementU_speedLd* a, int i, int* ind)
    {
    }

    public static unsafe int GetLabel(elementU_speedLd* a)
    {
        return 0;
    }

    public static unsafe void SetRadius(elementU_speedLd* a, byte radius)
    {
    }

    public static unsafe void GetRadius(elementU_speedLd* a, byte* radius)
    {
    }

    public static unsafe void SetSpeed(elementU_speedLd* a, float speed, byte radius)
    {
    }

    public static unsafe void GetSpeed(elementU_speedLd* a, float* speed, byte* radius)
    {
    }

    public static unsafe void SetMarkRadius(elementU_speedLd* a, byte radius)
    {
    }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool TryGetMarkRadius(elementU_speedLd* a, byte* radius)
    {
        return false;
    }

    public static unsafe void SetElementType(elementU_speedLd* a, int type, int typeVal)
    {
    }

    public static unsafe void GetElementType(elementU_speedLd* a, int* type, int* typeVal)
    {
    }

    /// <summary>
    /// The face size goes to +368 and the edge size to +364, the reverse of the parameter order.
    /// </summary>
    public static unsafe void SetPatchSizes(CellComplex* a, int facePatchSize, int edgePatchSize)
    {
        *(int*)((nint)a + 368) = facePatchSize;
        *(int*)((nint)a + 364) = edgePatchSize;
    }

    public static unsafe void DestroyFileStream(basic_ofstream* a)
    {
        // The file buffer begins 96 bytes into the stream object. It is closed first, and then the
        // same address is passed to DestroyIos.
        basic_ofstream* a_cast = (basic_ofstream*)((nint)a + 96);
        CloseFileBuffer(a_cast);
        DestroyIos((basic_ios*)a_cast);
    }

    public static unsafe int Overflow(basic_streambuf* a, int _0)
    {
        // -1 is the end-of-file value, so this default reports that no character could be written.
        return -1;
    }

    public static unsafe int PBackFail(basic_streambuf* a, int _0)
    {
        return -1;
    }

    public static unsafe int ShowManyC(basic_streambuf* a)
    {
        return 0;
    }

    public static unsafe int Underflow(basic_streambuf* a)
    {
        // Also returns end-of-file, meaning the base buffer supplies no input.
        return -1;
    }

    /// <summary>
    /// Writes an invalid position: _BADOFF in the offset field, _Fpz at +8 and _Stz at +16. SeekPos
    /// fills it the same way.
    /// </summary>
    public static unsafe fpos* SeekOff(basic_streambuf* a, fpos* b, int _1, int _2, int _3)
    {
        *(int*)b = _BADOFF;
        *(long*)((nint)b + 8) = _Fpz;
        *(int*)((nint)b + 16) = _Stz;
        return b;
    }

    public static unsafe fpos* SeekPos(basic_streambuf* a, fpos* b, fpos _2, int _3)
    {
        *(int*)b = _BADOFF;
        *(long*)((nint)b + 8) = _Fpz;
        *(int*)((nint)b + 16) = _Stz;
        return b;
    }

    public static unsafe basic_streambuf* SetBuf(basic_streambuf* a, sbyte* _0, int _1)
    {
        // Installs no buffer and simply returns the stream buffer itself.
        return a;
    }

    public static unsafe int Sync(basic_streambuf* a)
    {
        // 0 reports a successful sync with nothing to flush.
        return 0;
    }

    public static unsafe void Imbue(basic_streambuf* a, locale* _0)
    {
    }

    [SpecialName]
    public static unsafe vector_elementptr* Construct(vector_elementptr* a)
    {
        *(int*)((nint)a + 4) = 0; // _First
        *(int*)((nint)a + 8) = 0; // _Last
        *(int*)((nint)a + 12) = 0; // _End
        return a;
    }

    public static unsafe void Tidy(vector_elementptr* a)
    {
        {
            // Frees the buffer only when _First is set, then clears all three pointers, so a
            // second call frees nothing.
            uint first = (uint)(*(int*)((nint)a + 4));
            if (first != 0)
            {
                delete((void*)first);
            }
            *(int*)((nint)a + 4) = 0; // _First
            *(int*)((nint)a + 8) = 0; // _Last
            *(int*)((nint)a + 12) = 0; // _End
        }
    }

    public static unsafe uint VectorSize(vector_elementptr* a)
    {
        uint first = (uint)(*(int*)((nint)a + 4)); // _First
        // Size is (_Last - _First) / 4, so 12 bytes between them give 3 pointers. A null _First
        // gives 0 without reading _Last.
        int size = first != 0 ? (*(int*)((nint)a + 8) - (int)first) >> 2 : 0; // _Last
        return (uint)size;
    }

    public static unsafe void Destroy(vector_elementptr* a)
    {
        // Follows the same steps as Tidy and Release.
        uint first = (uint)(*(int*)((nint)a + 4));
        if (first != 0)
        {
            delete((void*)first);
        }
        *(int*)((nint)a + 4) = 0; // _First
        *(int*)((nint)a + 8) = 0; // _Last
        *(int*)((nint)a + 12) = 0; // _End
    }

    public static unsafe uint Size(set_int* a)
    {
        // Reads the element count kept at +8.
        return (uint)(*(int*)((nint)a + 8));
    }

    public static unsafe int* Dereference(set_int.iterator* a)
    {
        // Set iterators store the tree node address, and the int value sits 12 bytes into the
        // node, the same offset ValueOf uses.
        return (int*)(*(int*)a + 12);
    }

    public static unsafe basic_streambuf* SetBuf(basic_filebuf* a, sbyte* _Buffer, int _Count)
    {
        basic_filebuf* result;
        // With no file open, null is returned without calling setvbuf.
        uint file = (uint)(*(int*)((nint)a + 88)); // _Myfile
        // A null buffer with count 0 passes mode 4, and any other request passes mode 0. A nonzero
        // setvbuf result also yields null.
        if (file != 0 && setvbuf((_iobuf*)file, _Buffer, _Buffer == null && _Count == 0 ? 4 : 0, (uint)_Count) == 0)
        {
            result = a;
        }
        else
        {
            result = null;
        }
        return (basic_streambuf*)result;
    }

    public static unsafe void Imbue(basic_filebuf* a, locale* _Loc)
    {
        // The codecvt facet taken from _Loc replaces the conversion state through InitCvt.
        InitCvt(a, UseCodecvtFacet(_Loc));
    }

    public static unsafe void* DeleteString(basic_string* a, uint b)
    {
        // A capacity of 16 or more at +24 means the text lives in a heap block whose address is at
        // +4. Below that, the bytes from +4 are the inline buffer and nothing is freed. Example:
        // capacity 31 frees the block, capacity 15 does not.
        if (16u <= (uint)(*(int*)((nint)a + 24)))
        {
            delete((void*)(*(int*)((nint)a + 4)));
        }
        *(int*)((nint)a + 24) = 15;
        *(int*)((nint)a + 20) = 0;
        *(sbyte*)((nint)a + 4) = 0;
        // Bit 0 of b also frees the string object itself, after its contents are reset.
        if ((b & 1u) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// The empty inline state must be set before Assign runs, because Assign works from the current
    /// size and capacity.
    /// </summary>
    [SpecialName]
    public static unsafe basic_string* Construct(basic_string* a, uint _Count, sbyte _Ch)
    {
        *(int*)((nint)a + 24) = 15;
        *(int*)((nint)a + 20) = 0;
        *(sbyte*)((nint)a + 4) = 0;
        Assign(a, _Count, _Ch);
        return a;
    }

    public static unsafe basic_string.iterator* Begin(basic_string* a, basic_string.iterator* b)
    {
        int begin;
        // Applies the same capacity test as DeleteString. A capacity of 16 or more returns the
        // heap address stored at +4; otherwise the result is the address of the inline buffer at
        // +4 itself.
        if (16u <= (uint)(*(int*)((nint)a + 24)))
        {
            begin = *(int*)((nint)a + 4);
        }
        else
        {
            begin = (int)((nint)a + 4);
        }
        *(int*)b = begin;
        return b;
    }

    public static unsafe uint Capacity(vector_elementptr* a)
    {
        uint first = (uint)(*(int*)((nint)a + 4)); // _First
        // Capacity is (_End - _First) / 4. After AllocateStorage with capacity 3, _End - _First is
        // 12, giving 3.
        int capacity = first != 0 ? (*(int*)((nint)a + 12) - (int)first) >> 2 : 0; // _End
        return (uint)capacity;
    }

    /// <summary>
    /// The begin and end iterators copy _First and _Last, so an empty vector with no buffer yields
    /// two null iterators.
    /// </summary>
    public static unsafe vector_elementptr.iterator* VectorBegin(vector_elementptr* a, vector_elementptr.iterator* b)
    {
        *(int*)b = *(int*)((nint)a + 4);
        return b;
    }

    public static unsafe vector_elementptr.iterator* VectorEnd(vector_elementptr* a, vector_elementptr.iterator* b)
    {
        *(int*)b = *(int*)((nint)a + 8);
        return b;
    }

    /// <summary>
    /// The pointers are zeroed first, so a zero capacity returns false and leaves an empty vector
    /// with no buffer. Capacities above 1073741823 call ThrowLengthError before allocating. For
    /// example, capacity 3 allocates 12 bytes, with _Last equal to _First (size 0) and _End at
    /// _First+12.
    /// </summary>
    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool AllocateStorage(vector_elementptr* a, uint _Capacity)
    {
        *(int*)((nint)a + 4) = 0; // _First
        *(int*)((nint)a + 8) = 0; // _Last
        *(int*)((nint)a + 12) = 0; // _End
        if (_Capacity == 0)
        {
            return false;
        }
        else
        {
            if (1073741823u < _Capacity)
            {
                ThrowLengthError(a);
            }
            uint bytes = _Capacity * 4u;
            int first = (int)@new(bytes); // _Al.allocate
            *(int*)((nint)a + 4) = first; // _First
            *(int*)((nint)a + 8) = first; // _Last
            *(int*)((nint)a + 12) = (int)bytes + first; // _End
            return true;
        }
    }

    public static unsafe void Release(vector_elementptr* a)
    {
        // Follows the same steps as Tidy and Destroy on this vector.
        uint first = (uint)(*(int*)((nint)a + 4));
        if (first != 0)
        {
            delete((void*)first);
        }
        *(int*)((nint)a + 4) = 0; // _First
        *(int*)((nint)a + 8) = 0; // _Last
        *(int*)((nint)a + 12) = 0; // _End
    }

    public static unsafe element** UninitializedFill(vector_elementptr* a, element** _Ptr, uint _Count, element** _Val)
    {
        UninitializedFill(_Ptr, _Count, _Val, (allocator_elementptr*)a, default(_Scalar_ptr_iterator_tag));
        // Returns the slot after the last one filled, so _Count 3 gives _Ptr plus 12 bytes. A
        // count of 0 returns _Ptr.
        return (element**)((int)(_Count * 4u) + (nint)_Ptr);
    }

    [SpecialName]
    public static unsafe _Vector_val_elementptr* Construct(_Vector_val_elementptr* a, allocator_elementptr* _Al)
    {
        return a;
    }

    [SpecialName]
    public static unsafe allocator_elementptr* Construct(allocator_elementptr* a)
    {
        return a;
    }

    public static unsafe int* ValueOf(_Tree_nod_int._Node* _Pnode)
    {
        // The set node keeps its int 12 bytes in, matching the offset that set_int Dereference
        // uses.
        return (int*)((nint)_Pnode + 12);
    }

    public static unsafe int* KeyOf(int* _Val)
    {
        // A set's key is its value, so the key is the value's own address.
        return _Val;
    }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool Less(less_int* a, int* _Left, int* _Right)
    {
        // Strict less-than, so equal keys compare false in both directions.
        return *_Left < *_Right;
    }

    public static unsafe set_int.iterator* PreIncrement(set_int.iterator* a)
    {
        // The mutable iterator shares the const iterator's layout, so the const Increment does the
        // walk.
        Increment((set_int.const_iterator*)a);
        return a;
    }

    public static unsafe int* Dereference(set_int.const_iterator* a)
    {
        return (int*)(*(int*)a + 12);
    }

    /// <summary>
    /// Nothing is reset unless the file is open, EndWrite succeeds and fclose returns 0. On any
    /// failure null is returned and every field is left as it was.
    /// </summary>
    public static unsafe basic_filebuf* Close(basic_filebuf* a)
    {
        // The test on +88 comes first, so EndWrite is not called when no file is open.
        if (*(int*)((nint)a + 88) != 0 && EndWrite(a))
        {
            {
                if (fclose((_iobuf*)*(int*)((nint)a + 88)) == 0)
                {
                    *(sbyte*)((nint)a + 84) = 0;
                    *(sbyte*)((nint)a + 76) = 0;
                    // The flags at +84 and +76 are cleared and the buffer pointers reset before
                    // _Myfile is cleared.
                    InitStreamBuffer((basic_streambuf*)a);
                    *(int*)((nint)a + 88) = 0; // _Myfile
                    *(int*)((nint)a + 80) = _Stinit;
                    *(int*)((nint)a + 64) = _Stinit;
                    *(int*)((nint)a + 60) = 0;
                    return a;
                }
            }
        }
        return null;
    }

    public static unsafe element** Dereference(vector_elementptr.iterator* a)
    {
        return (element**)*(int*)a;
    }

    /// <summary>
    /// 3 is codecvt_base::noconv, meaning no conversion was needed. Both mid pointers are set to
    /// the starts, so nothing counts as consumed or produced.
    /// </summary>
    public static unsafe int DoIn(codecvt* a, int* _0, sbyte* _First1, sbyte* _2, sbyte** _Mid1, sbyte* _First2, sbyte* _5, sbyte** _Mid2)
    {
        *(int*)_Mid1 = (int)_First1;
        *(int*)_Mid2 = (int)_First2;
        return 3;
    }

    /// <summary>
    /// Gives the same noconv reply as DoIn.
    /// </summary>
    public static unsafe int DoOut(codecvt* a, int* _0, sbyte* _First1, sbyte* _2, sbyte** _Mid1, sbyte* _First2, sbyte* _5, sbyte** _Mid2)
    {
        *(int*)_Mid1 = (int)_First1;
        *(int*)_Mid2 = (int)_First2;
        return 3;
    }

    /// <summary>
    /// Also returns noconv, and writes nothing to _3.
    /// </summary>
    public static unsafe int DoUnshift(codecvt* a, int* _0, sbyte* _1, sbyte* _2, sbyte** _3)
    {
        return 3;
    }

    public static unsafe sbyte* Dereference(basic_string.iterator* a)
    {
        return (sbyte*)*(int*)a;
    }

    public static unsafe void InitIos(basic_ios* a, basic_streambuf* _Strbuf, [MarshalAs(UnmanagedType.U1)] bool _Isstd)
    {
        // The base part is initialized before the buffer and fill fields are set, so the state
        // change at +8 applies to freshly initialized state. The fill character at +48 is space
        // (32) passed through Widen.
        InitIosBase((ios_base*)a);
        *(int*)((nint)a + 40) = (int)_Strbuf; // _Mystrbuf
        *(int*)((nint)a + 44) = 0;
        *(sbyte*)((nint)a + 48) = Widen(a, 32);
        // Without a stream buffer, 4 is ORed into the state word at +8 and applied through
        // ClearStreamState.
        if (*(int*)((nint)a + 40) == 0) // _Mystrbuf
        {
            int state = *(int*)((nint)a + 8) | 4;
            ClearStreamState((ios_base*)a, state, false);
        }
        // Only standard streams go through AddStandardStream. Other streams get a null tie pointer.
        if (_Isstd)
        {
            AddStandardStream((ios_base*)a);
        }
        else
        {
            *(int*)((nint)a + 4) = 0; // _Tiestr
        }
    }

    public static unsafe uint MaxSize(vector_elementptr* a)
    {
        // Uses the same limit as the uint vector: 1073741823 four-byte slots.
        return 1073741823u;
    }

    public static unsafe void DestroyRange(vector_elementptr* a, element** _First, element** _Last)
    {
    }

    [SpecialName]
    public static unsafe allocator_elementptr* Construct(allocator_elementptr* a, allocator_elementptr* _0)
    {
        return a;
    }
}
