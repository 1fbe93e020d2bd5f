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
    public static int abv;
    public static int abh;

    /// <summary>
    /// set&lt;int&gt; iterator ++: the in-order successor. Nodes are left +0, parent +4, right +8,
    /// value +12 and the nil flag +17; from the last node the iterator reaches the head (end).
    /// </summary>
    public static unsafe void bur(ff.const_iterator* a)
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

    public static unsafe ff.const_iterator* cky(ff.const_iterator* a)
    {
        bur(a);
        return a;
    }

    /// <summary>
    /// deque&lt;int&gt;::front(): the map at +4 holds 4-int blocks, +8 its size, +12 the offset
    /// of the front and +16 the count; offsets past the map's end wrap round.
    /// </summary>
    public static unsafe int* bzk(fw* a)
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
    public static unsafe void GrowDequeMap(fw* a, uint count)
    {
        uint mapsize = (uint)*(int*)((nint)a + 8);
        uint newsize = mapsize > 0u ? mapsize : 1u;
        while (newsize - mapsize < count || newsize < 8u)
        {
            newsize *= 2u;
        }
        int** map = (int**)*(int*)((nint)a + 4);
        int** newmap = cbj((gf*)a, newsize);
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
            cas((gf*)a, map, mapsize);
        }
        *(int*)((nint)a + 4) = (int)newmap;
        *(int*)((nint)a + 8) = (int)newsize;
    }

    /// <summary>
    /// deque&lt;int&gt;::push_back: a new block is made when the back reaches one, the map grows
    /// when no free slot is left.
    /// </summary>
    public static unsafe void bzl(fw* a, int* _Val)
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
    public static unsafe void bzn(fw* a)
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
            cas((gf*)a, (int**)map, (uint)*(int*)((nint)a + 8));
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
    public static unsafe void bzu(fo* a)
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
    public static unsafe fo* bxt(fo* a, fo* _Right)
    {
        fx._Node* head = cbv(1u, null);
        *(int*)head = (int)head;
        *(int*)((nint)head + 4) = (int)head;
        *(int*)((nint)a + 4) = (int)head;
        *(int*)((nint)a + 8) = 0;
        fo.iterator where;
        fo.const_iterator first, last;
        *(int*)&where = (int)head;
        *(int*)&first = *(int*)*(int*)((nint)_Right + 4);
        *(int*)&last = *(int*)((nint)_Right + 4);
        cbt(a, where, first, last);
        return a;
    }

    /// <summary>
    /// list&lt;Hit&gt;::_Insert(where, first, last): each hit in [first, last) is linked in a new
    /// node before where; on an exception the nodes inserted so far are unlinked again.
    /// </summary>
    public static unsafe void ccn(fo* a, fo.iterator _Where, fo.const_iterator _First, fo.const_iterator _Last, forward_iterator_tag b)
    {
        int where = *(int*)&_Where;
        int inserted = 0;
        try
        {
            for (int p = *(int*)&_First; p != *(int*)&_Last; p = *(int*)p)
            {
                fx._Node* node = cbv(1u, null);
                cbm(node, (fx._Node*)where, (fx._Node*)*(int*)(where + 4), (HitRecord.Hit*)(p + 8));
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
    public static unsafe void cah(ft* a) { throw new InvalidOperationException("vector<T> too long"); }
    public static unsafe void cam(fv* a) { throw new InvalidOperationException("vector<T> too long"); }
    public static unsafe void ckh(gj* a) { throw new InvalidOperationException("vector<T> too long"); }

    /// <summary>
    /// size() of vector&lt;vector&lt;uchar&gt;&gt; (16-byte elements) and of vector&lt;uchar&gt;.
    /// </summary>
    public static unsafe uint cnk(gz* a)
    {
        int first = *(int*)((nint)a + 4);
        return first == 0 ? 0u : (uint)(*(int*)((nint)a + 8) - first) >> 4;
    }

    public static unsafe uint cmr(ha* a)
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
    public static unsafe bool cnm(gz* a, uint _Capacity)
    {
        return BuyStorage(a, _Capacity, 16u, 268435455u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool cnt(ha* a, uint _Capacity)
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
                    cmk((gz*)_Dest, (gz*)_First);
                }
                else
                {
                    cmn((ha*)_Dest, (ha*)_First);
                }
            }
        }
        catch
        {
            if (rows)
            {
                DestroyRows((gz*)start, (gz*)_Dest, null, default(_Nonscalar_ptr_iterator_tag));
            }
            else
            {
                DestroyByteVectors((ha*)start, (ha*)_Dest, null, default(_Nonscalar_ptr_iterator_tag));
            }
            throw;
        }
        return _Dest;
    }

    public static unsafe ha* crd(ha* _First, ha* _Last, ha* _Dest, hc* _Al, _Nonscalar_ptr_iterator_tag b)
    {
        return (ha*)CopyVectors((int)_First, (int)_Last, (int)_Dest, false);
    }

    public static unsafe gz* crc(gz* _First, gz* _Last, gz* _Dest, gy* _Al, _Nonscalar_ptr_iterator_tag b)
    {
        return (gz*)CopyVectors((int)_First, (int)_Last, (int)_Dest, true);
    }

    public static unsafe ha* crg(gz.const_iterator _First, gz.const_iterator _Last, ha* _Dest, hc* _Al, _Nonscalar_ptr_iterator_tag b)
    {
        return crd((ha*)*(int*)&_First, (ha*)*(int*)&_Last, _Dest, _Al, b);
    }

    public static unsafe byte* cri(ha.const_iterator _First, ha.const_iterator _Last, byte* _Dest, hd* _Al, _Nonscalar_ptr_iterator_tag b)
    {
        uint count = (uint)(*(int*)&_Last - *(int*)&_First);
        memmove(_Dest, (void*)*(int*)&_First, count);
        return _Dest + count;
    }

    /// <summary>
    /// Copy constructors of vector&lt;vector&lt;uchar&gt;&gt; and vector&lt;uchar&gt;.
    /// </summary>
    public static unsafe gz* cmk(gz* a, gz* _Right)
    {
        if (cnm(a, cnk(_Right)))
        {
            try
            {
                *(int*)((nint)a + 8) = (int)crg(*(gz.const_iterator*)((nint)_Right + 4), *(gz.const_iterator*)((nint)_Right + 8), (ha*)*(int*)((nint)a + 4), (hc*)a, default(_Nonscalar_ptr_iterator_tag));
            }
            catch
            {
                delete((void*)*(int*)((nint)a + 4));
                throw;
            }
        }
        return a;
    }

    public static unsafe ha* cmn(ha* a, ha* _Right)
    {
        if (cnt(a, cmr(_Right)))
        {
            *(int*)((nint)a + 8) = (int)cri(*(ha.const_iterator*)((nint)_Right + 4), *(ha.const_iterator*)((nint)_Right + 8), (byte*)*(int*)((nint)a + 4), (hd*)a, default(_Nonscalar_ptr_iterator_tag));
        }
        return a;
    }

    public static unsafe void clp(element** _First, uint _Count, element** _Val, gp* _Al, _Scalar_ptr_iterator_tag b)
    {
        for (uint n = 0; n < _Count; n++)
        {
            ((int*)_First)[n] = *(int*)_Val;
        }
    }

    /// <summary>
    /// vector&lt;int&gt;::resize: the tail is cut, or filled with _Val after a larger block.
    /// </summary>
    public static unsafe void asv(ce* a, uint _Newsize, int _Val)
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
    public static unsafe void cso(ce* a, int _Count, int _Val, _Int_iterator_tag b)
    {
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        if (_Count > 0)
        {
            asv(a, (uint)_Count, _Val);
        }
    }

    /// <summary>
    /// basic_string::assign(count, ch): the text (inline up to 15 characters at +4, else on the
    /// heap) becomes count copies of ch; +20 is the size and +24 the capacity.
    /// </summary>
    public static unsafe q* ajd(q* a, uint _Count, sbyte _Ch)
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

    // Copy constructors of a 72-byte Hit and a 48-byte Vertex.
    public static unsafe HitRecord.Hit* bww(HitRecord.Hit* a, HitRecord.Hit* h)
    {
        memmove(a, h, 72u);
        return a;
    }

    public static unsafe ShapeNameSpace.Vertex* bwy(ShapeNameSpace.Vertex* a, ShapeNameSpace.Vertex* ver)
    {
        memmove(a, ver, 48u);
        return a;
    }

    /// <summary>
    /// basic_ios::widen: ctype&lt;char&gt;'s widen is the identity.
    /// </summary>
    public static unsafe sbyte ckv(am* a, sbyte _Byte)
    {
        return _Byte;
    }

    /// <summary>
    /// ctype&lt;char&gt;(table, deleteTable, refs): the classification table is the one given, to
    /// be deleted with the facet when asked (_Delfl -1).
    /// </summary>
    public static unsafe ab* cec(ab* a, int _Table, bool _Deletetable, uint _Refs)
    {
        *(int*)((nint)a + 4) = (int)_Refs;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = _Table;
        *(int*)((nint)a + 20) = _Table != 0 && _Deletetable ? -1 : 0;
        return a;
    }

    static unsafe gs* noconvFacet;

    /// <summary>
    /// use_facet&lt;codecvt&lt;char, char, int&gt;&gt;: the one facet, which never converts.
    /// </summary>
    public static unsafe gs* cle(locale* _Loc)
    {
        if (noconvFacet == null)
        {
            noconvFacet = (gs*)@new(16u);
            *(int*)((nint)noconvFacet + 4) = 1;
        }
        return noconvFacet;
    }

    /// <summary>
    /// basic_filebuf::_Initcvt: a facet that never converts is not kept (_Pcvt at +60 is 0).
    /// </summary>
    public static unsafe void cjq(gq* a, gs* _Newcvt)
    {
        if (cdu((codecvt_base*)_Newcvt))
        {
            *(int*)((nint)a + 60) = 0;
        }
        else
        {
            *(int*)((nint)a + 60) = (int)_Newcvt;
            ckd((an*)a);
        }
    }

    /// <summary>
    /// basic_filebuf::_Endwrite: with no conversion there is no shift state left to write.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool cjp(gq* a)
    {
        return *(int*)((nint)a + 60) == 0 || *(sbyte*)((nint)a + 76) == 0;
    }

    /// <summary>
    /// basic_streambuf::_Init: the get, put and back pointers point at their own slots, all null.
    /// </summary>
    public static unsafe void ckd(an* a)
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
    public static unsafe void chw(go* a)
    {
        gq* filebuf = (gq*)((nint)a - 92);
        if (*(sbyte*)((nint)filebuf + 84) != 0)
        {
            cjo(filebuf);
        }
    }

    /// <summary>
    /// ~basic_ios, which is ~ios_base.
    /// </summary>
    public static unsafe void cgy(am* a)
    {
        DestroyIosBase((ios_base*)a);
    }
}
