using System;
using System.Runtime.InteropServices;
using std;

internal partial class Module
{
    /// <summary>
    /// Placement delete: the memory belongs to the container, so nothing is freed.
    /// </summary>
    public static unsafe void delete(void* p, void* place)
    {
    }

    // streampos(_BADOFF) and the zero conversion states of fpos and basic_filebuf.
    public static int _BADOFF = -1;
    public static long _Fpz;
    public static int _Stz;
    public static int _Stinit;

    /// <summary>
    /// set&lt;int&gt; iterator ++: the in-order successor. Nodes are left +0, parent +4, right +8,
    /// value +12 and the nil flag +17; from the last node the iterator reaches the head (end).
    /// </summary>
    public static unsafe void StepToSuccessor(set_int.const_iterator* a)
    {
        int node = *(int*)a;
        if (*(sbyte*)(node + 17) != 0)
        {
            return;
        }
        int right = *(int*)(node + 8);
        if (*(sbyte*)(right + 17) == 0)
        {
            node = right;
            while (*(sbyte*)(*(int*)node + 17) == 0)
            {
                node = *(int*)node;
            }
        }
        else
        {
            int parent = *(int*)(node + 4);
            while (*(sbyte*)(parent + 17) == 0 && node == *(int*)(parent + 8))
            {
                node = parent;
                parent = *(int*)(node + 4);
            }
            node = parent;
        }
        *(int*)a = node;
    }

    /// <summary>
    /// deque&lt;int&gt;::front(): the map at +4 holds 4-int blocks, +8 its size, +12 the offset
    /// of the front and +16 the count; offsets past the map's end wrap round.
    /// </summary>
    public static unsafe int* Front(deque_int* a)
    {
        uint off = (uint)*(int*)((nint)a + 12);
        uint block = off / 4u;
        if ((uint)*(int*)((nint)a + 8) <= block)
        {
            block -= (uint)*(int*)((nint)a + 8);
        }
        return (int*)*(int*)(*(int*)((nint)a + 4) + 4 * (int)block) + off % 4u;
    }

    /// <summary>
    /// Grows the map of a deque by at least count slots (to at least 8); each block keeps its
    /// place relative to the front, so the offsets stay valid.
    /// </summary>
    public static unsafe void GrowDequeMap(deque_int* a, uint count)
    {
        uint mapsize = (uint)*(int*)((nint)a + 8);
        uint newsize = mapsize > 0u ? mapsize : 1u;
        while (newsize - mapsize < count || newsize < 8u)
        {
            newsize *= 2u;
        }
        int** map = (int**)*(int*)((nint)a + 4);
        int** newmap = Allocate((allocator_intptr*)a, newsize);
        int* slots = (int*)newmap;
        for (uint n = 0; n < newsize; n++)
        {
            slots[n] = 0;
        }
        uint front = (uint)*(int*)((nint)a + 12) / 4u;
        for (uint n = 0; n < mapsize; n++)
        {
            uint logical = (n + mapsize - front % mapsize) % mapsize;
            slots[(front + logical) % newsize] = ((int*)map)[n];
        }
        if (map != null)
        {
            Deallocate((allocator_intptr*)a, map, mapsize);
        }
        *(int*)((nint)a + 4) = (int)newmap;
        *(int*)((nint)a + 8) = (int)newsize;
    }

    /// <summary>
    /// deque&lt;int&gt;::push_back: a new block is made when the back reaches one, the map grows
    /// when no free slot is left.
    /// </summary>
    public static unsafe void PushBack(deque_int* a, int* _Val)
    {
        uint off = (uint)*(int*)((nint)a + 12);
        uint size = (uint)*(int*)((nint)a + 16);
        if ((off + size) % 4u == 0u && (uint)*(int*)((nint)a + 8) <= (size + 4u) / 4u)
        {
            GrowDequeMap(a, 1u);
        }
        uint newoff = off + size;
        uint block = newoff / 4u;
        if ((uint)*(int*)((nint)a + 8) <= block)
        {
            block -= (uint)*(int*)((nint)a + 8);
        }
        int* slot = (int*)(*(int*)((nint)a + 4) + 4 * (int)block);
        if (*slot == 0)
        {
            *slot = (int)@new(16u);
        }
        ((int*)*slot)[newoff % 4u] = *_Val;
        *(int*)((nint)a + 16) = (int)(size + 1u);
    }

    /// <summary>
    /// Frees every block and the map of a deque and leaves it empty.
    /// </summary>
    public static unsafe void Tidy(deque_int* a)
    {
        int* map = (int*)*(int*)((nint)a + 4);
        for (int n = *(int*)((nint)a + 8); 0 < n--; )
        {
            if (map[n] != 0)
            {
                delete((void*)map[n]);
            }
        }
        if (map != null)
        {
            Deallocate((allocator_intptr*)a, (int**)map, (uint)*(int*)((nint)a + 8));
        }
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
    }

    /// <summary>
    /// list&lt;Hit&gt;::clear: the head at +4 links to itself again, the count at +8 is 0 and the
    /// 80-byte nodes are freed.
    /// </summary>
    public static unsafe void ClearList(list_Hit* a)
    {
        int head = *(int*)((nint)a + 4);
        int node = *(int*)head;
        *(int*)head = head;
        *(int*)(head + 4) = head;
        *(int*)((nint)a + 8) = 0;
        while (node != head)
        {
            int next = *(int*)node;
            delete((void*)node);
            node = next;
        }
    }

    /// <summary>
    /// list&lt;Hit&gt; copy constructor: a new head, then every hit of _Right in order.
    /// </summary>
    public static unsafe list_Hit* Construct(list_Hit* a, list_Hit* _Right)
    {
        _List_nod_Hit._Node* head = Allocate(1u, (_List_nod_Hit._Node*)null);
        *(int*)head = (int)head;
        *(int*)((nint)head + 4) = (int)head;
        *(int*)((nint)a + 4) = (int)head;
        *(int*)((nint)a + 8) = 0;
        list_Hit.iterator where;
        list_Hit.const_iterator first, last;
        *(int*)&where = (int)head;
        *(int*)&first = *(int*)*(int*)((nint)_Right + 4);
        *(int*)&last = *(int*)((nint)_Right + 4);
        Insert(a, where, first, last);
        return a;
    }

    /// <summary>
    /// list&lt;Hit&gt;::_Insert(where, first, last): each hit in [first, last) is linked in a new
    /// node before where; on an exception the nodes inserted so far are unlinked again.
    /// </summary>
    public static unsafe void Insert(list_Hit* a, list_Hit.iterator _Where, list_Hit.const_iterator _First, list_Hit.const_iterator _Last, forward_iterator_tag b)
    {
        int where = *(int*)&_Where;
        int inserted = 0;
        try
        {
            for (int p = *(int*)&_First; p != *(int*)&_Last; p = *(int*)p)
            {
                _List_nod_Hit._Node* node = Allocate(1u, (_List_nod_Hit._Node*)null);
                Construct(node, (_List_nod_Hit._Node*)where, (_List_nod_Hit._Node*)*(int*)(where + 4), (HitRecord.Hit*)(p + 8));
                if ((uint)*(int*)((nint)a + 8) >= 59652323u)
                {
                    delete(node);
                    throw new InvalidOperationException("list<T> too long");
                }
                *(int*)((nint)a + 8) += 1;
                *(int*)(where + 4) = (int)node;
                *(int*)*(int*)((nint)node + 4) = (int)node;
                inserted++;
            }
        }
        catch
        {
            for (; inserted > 0; inserted--)
            {
                int node = *(int*)(where + 4);
                *(int*)(where + 4) = *(int*)(node + 4);
                *(int*)*(int*)(node + 4) = where;
                *(int*)((nint)a + 8) -= 1;
                delete((void*)node);
            }
            throw;
        }
    }

    // vector::_Xlen of vector<Vertex>, vector<uint> and vector<element*>.
    public static unsafe void ThrowLengthError(vector_Vertex* a) { throw new InvalidOperationException("vector<T> too long"); }
    public static unsafe void ThrowLengthError(vector_uint* a) { throw new InvalidOperationException("vector<T> too long"); }
    public static unsafe void ThrowLengthError(vector_elementptr* a) { throw new InvalidOperationException("vector<T> too long"); }

    /// <summary>
    /// size() of vector&lt;vector&lt;uchar&gt;&gt; (16-byte elements) and of vector&lt;uchar&gt;.
    /// </summary>
    public static unsafe uint VectorSize(vector_vector_uchar* a)
    {
        int first = *(int*)((nint)a + 4);
        return first == 0 ? 0u : (uint)(*(int*)((nint)a + 8) - first) >> 4;
    }

    public static unsafe uint VectorSize(vector_uchar* a)
    {
        int first = *(int*)((nint)a + 4);
        return first == 0 ? 0u : (uint)(*(int*)((nint)a + 8) - first);
    }

    /// <summary>
    /// _Buy: room for _Capacity elements of size bytes, or no storage (false) for 0.
    /// </summary>
    static unsafe bool BuyStorage(void* a, uint _Capacity, uint size, uint max)
    {
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        if (max < _Capacity)
        {
            throw new InvalidOperationException("vector<T> too long");
        }
        int p = (int)@new(_Capacity * size);
        *(int*)((nint)a + 4) = p;
        *(int*)((nint)a + 8) = p;
        *(int*)((nint)a + 12) = p + (int)(_Capacity * size);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool AllocateStorage(vector_vector_uchar* a, uint _Capacity)
    {
        return BuyStorage(a, _Capacity, 16u, 268435455u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool AllocateStorage(vector_uchar* a, uint _Capacity)
    {
        return BuyStorage(a, _Capacity, 1u, 4294967295u);
    }

    /// <summary>
    /// Copy-constructs the 16-byte vectors [_First, _Last), vector&lt;vector&lt;uchar&gt;&gt;
    /// objects (rows) or vector&lt;uchar&gt; ones, into raw memory at _Dest; if one throws, those
    /// already made are destroyed. Returns the end of the copies.
    /// </summary>
    static unsafe int CopyVectors(int _First, int _Last, int _Dest, bool rows)
    {
        int start = _Dest;
        try
        {
            for (; _First != _Last; _First += 16, _Dest += 16)
            {
                if (rows)
                {
                    Construct((vector_vector_uchar*)_Dest, (vector_vector_uchar*)_First);
                }
                else
                {
                    Construct((vector_uchar*)_Dest, (vector_uchar*)_First);
                }
            }
        }
        catch
        {
            if (rows)
            {
                DestroyRows((vector_vector_uchar*)start, (vector_vector_uchar*)_Dest, null, default(_Nonscalar_ptr_iterator_tag));
            }
            else
            {
                DestroyByteVectors((vector_uchar*)start, (vector_uchar*)_Dest, null, default(_Nonscalar_ptr_iterator_tag));
            }
            throw;
        }
        return _Dest;
    }

    public static unsafe vector_uchar* UninitializedCopyByteVectors(vector_uchar* _First, vector_uchar* _Last, vector_uchar* _Dest, allocator_vector_uchar* _Al, _Nonscalar_ptr_iterator_tag b)
    {
        return (vector_uchar*)CopyVectors((int)_First, (int)_Last, (int)_Dest, false);
    }

    public static unsafe vector_vector_uchar* UninitializedCopyRows(vector_vector_uchar* _First, vector_vector_uchar* _Last, vector_vector_uchar* _Dest, allocator_vector_vector_uchar* _Al, _Nonscalar_ptr_iterator_tag b)
    {
        return (vector_vector_uchar*)CopyVectors((int)_First, (int)_Last, (int)_Dest, true);
    }

    public static unsafe vector_uchar* UninitializedCopyFromRows(vector_vector_uchar.const_iterator _First, vector_vector_uchar.const_iterator _Last, vector_uchar* _Dest, allocator_vector_uchar* _Al, _Nonscalar_ptr_iterator_tag b)
    {
        return UninitializedCopyByteVectors((vector_uchar*)*(int*)&_First, (vector_uchar*)*(int*)&_Last, _Dest, _Al, b);
    }

    public static unsafe byte* UninitializedCopyFromBytes(vector_uchar.const_iterator _First, vector_uchar.const_iterator _Last, byte* _Dest, allocator_uchar* _Al, _Nonscalar_ptr_iterator_tag b)
    {
        uint count = (uint)(*(int*)&_Last - *(int*)&_First);
        memmove(_Dest, (void*)*(int*)&_First, count);
        return _Dest + count;
    }

    /// <summary>
    /// Copy constructors of vector&lt;vector&lt;uchar&gt;&gt; and vector&lt;uchar&gt;.
    /// </summary>
    public static unsafe vector_vector_uchar* Construct(vector_vector_uchar* a, vector_vector_uchar* _Right)
    {
        if (AllocateStorage(a, VectorSize(_Right)))
        {
            try
            {
                *(int*)((nint)a + 8) = (int)UninitializedCopyFromRows(*(vector_vector_uchar.const_iterator*)((nint)_Right + 4), *(vector_vector_uchar.const_iterator*)((nint)_Right + 8), (vector_uchar*)*(int*)((nint)a + 4), (allocator_vector_uchar*)a, default(_Nonscalar_ptr_iterator_tag));
            }
            catch
            {
                delete((void*)*(int*)((nint)a + 4));
                throw;
            }
        }
        return a;
    }

    public static unsafe vector_uchar* Construct(vector_uchar* a, vector_uchar* _Right)
    {
        if (AllocateStorage(a, VectorSize(_Right)))
        {
            *(int*)((nint)a + 8) = (int)UninitializedCopyFromBytes(*(vector_uchar.const_iterator*)((nint)_Right + 4), *(vector_uchar.const_iterator*)((nint)_Right + 8), (byte*)*(int*)((nint)a + 4), (allocator_uchar*)a, default(_Nonscalar_ptr_iterator_tag));
        }
        return a;
    }

    public static unsafe void UninitializedFill(element** _First, uint _Count, element** _Val, allocator_elementptr* _Al, _Scalar_ptr_iterator_tag b)
    {
        for (uint n = 0; n < _Count; n++)
        {
            ((int*)_First)[n] = *(int*)_Val;
        }
    }

    /// <summary>
    /// vector&lt;int&gt;::resize: the tail is cut, or filled with _Val after a larger block.
    /// </summary>
    public static unsafe void Resize(vector_int* a, uint _Newsize, int _Val)
    {
        int first = *(int*)((nint)a + 4);
        uint size = first == 0 ? 0u : (uint)(*(int*)((nint)a + 8) - first) / 4u;
        uint capacity = first == 0 ? 0u : (uint)(*(int*)((nint)a + 12) - first) / 4u;
        if (_Newsize > capacity)
        {
            int grown = (int)@new(_Newsize * 4u);
            if (first != 0)
            {
                memmove((void*)grown, (void*)first, size * 4u);
                delete((void*)first);
            }
            first = grown;
            *(int*)((nint)a + 4) = first;
            *(int*)((nint)a + 12) = first + (int)(_Newsize * 4u);
        }
        for (uint n = size; n < _Newsize; n++)
        {
            ((int*)first)[n] = _Val;
        }
        *(int*)((nint)a + 8) = first + (int)(_Newsize * 4u);
    }

    /// <summary>
    /// vector&lt;int&gt;(count, value), the constructor the integral "iterators" select.
    /// </summary>
    public static unsafe void ConstructFromRange(vector_int* a, int _Count, int _Val, _Int_iterator_tag b)
    {
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        if (_Count > 0)
        {
            Resize(a, (uint)_Count, _Val);
        }
    }

    /// <summary>
    /// basic_string::assign(count, ch): the text (inline up to 15 characters at +4, else on the
    /// heap) becomes count copies of ch; +20 is the size and +24 the capacity.
    /// </summary>
    public static unsafe basic_string* Assign(basic_string* a, uint _Count, sbyte _Ch)
    {
        if (_Count == 4294967295u)
        {
            ThrowStringLengthError((_String_base*)a);
        }
        if ((uint)*(int*)((nint)a + 24) < _Count)
        {
            uint capacity = _Count | 15u;
            int text = (int)@new(capacity + 1u);
            if (16u <= (uint)*(int*)((nint)a + 24))
            {
                delete((void*)*(int*)((nint)a + 4));
            }
            *(int*)((nint)a + 4) = text;
            *(int*)((nint)a + 24) = (int)capacity;
        }
        sbyte* buffer = 16u <= (uint)*(int*)((nint)a + 24) ? (sbyte*)*(int*)((nint)a + 4) : (sbyte*)((nint)a + 4);
        for (uint n = 0; n < _Count; n++)
        {
            buffer[n] = _Ch;
        }
        buffer[_Count] = 0;
        *(int*)((nint)a + 20) = (int)_Count;
        return a;
    }

    /// <summary>
    /// basic_ios::widen: ctype&lt;char&gt;'s widen is the identity.
    /// </summary>
    public static unsafe sbyte Widen(basic_ios* a, sbyte _Byte)
    {
        return _Byte;
    }

    /// <summary>
    /// ctype&lt;char&gt;(table, deleteTable, refs): the classification table is the one given, to
    /// be deleted with the facet when asked (_Delfl -1).
    /// </summary>
    public static unsafe ctype* Construct(ctype* a, int _Table, bool _Deletetable, uint _Refs)
    {
        *(int*)((nint)a + 4) = (int)_Refs;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = _Table;
        *(int*)((nint)a + 20) = _Table != 0 && _Deletetable ? -1 : 0;
        return a;
    }

    static unsafe codecvt* noconvFacet;

    /// <summary>
    /// use_facet&lt;codecvt&lt;char, char, int&gt;&gt;: the one facet, which never converts.
    /// </summary>
    public static unsafe codecvt* UseCodecvtFacet(locale* _Loc)
    {
        if (noconvFacet == null)
        {
            noconvFacet = (codecvt*)@new(16u);
            *(int*)((nint)noconvFacet + 4) = 1;
        }
        return noconvFacet;
    }

    /// <summary>
    /// basic_filebuf::_Initcvt: a facet that never converts is not kept (_Pcvt at +60 is 0).
    /// </summary>
    public static unsafe void InitCvt(basic_filebuf* a, codecvt* _Newcvt)
    {
        if (AlwaysNoconv((codecvt_base*)_Newcvt))
        {
            *(int*)((nint)a + 60) = 0;
        }
        else
        {
            *(int*)((nint)a + 60) = (int)_Newcvt;
            InitStreamBuffer((basic_streambuf*)a);
        }
    }

    /// <summary>
    /// basic_filebuf::_Endwrite: with no conversion there is no shift state left to write.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool EndWrite(basic_filebuf* a)
    {
        return *(int*)((nint)a + 60) == 0 || *(sbyte*)((nint)a + 76) == 0;
    }

    /// <summary>
    /// basic_streambuf::_Init: the get, put and back pointers point at their own slots, all null.
    /// </summary>
    public static unsafe void InitStreamBuffer(basic_streambuf* a)
    {
        for (int n = 8; n <= 40; n += 16)
        {
            *(int*)((nint)a + n + 8) = (int)((nint)a + n);
            *(int*)((nint)a + n + 12) = (int)((nint)a + n + 4);
            *(int*)((nint)a + n) = 0;
            *(int*)((nint)a + n + 4) = 0;
        }
    }

    /// <summary>
    /// ~basic_ofstream, reached at its basic_ios part (+96): the file buffer 92 bytes before it is
    /// closed when it owns the file.
    /// </summary>
    public static unsafe void CloseFileBuffer(basic_ofstream* a)
    {
        basic_filebuf* filebuf = (basic_filebuf*)((nint)a - 92);
        if (*(sbyte*)((nint)filebuf + 84) != 0)
        {
            Close(filebuf);
        }
    }

    /// <summary>
    /// ~basic_ios, which is ~ios_base.
    /// </summary>
    public static unsafe void DestroyIos(basic_ios* a)
    {
        DestroyIosBase((ios_base*)a);
    }
}
