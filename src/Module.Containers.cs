using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;

internal partial class Module
{
    /// <summary>
    /// All four fields are zeroed, so bzj reports the result as empty.
    /// </summary>
    [SpecialName]
    public static unsafe fw* bzi(fw* a)
    {
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        return a;
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzj(fw* a)
    {
        return *(int*)((nint)a + 16) == 0;
    }

    /// <summary>
    /// The count at +16 drops by one only when it is nonzero. When it reaches zero the value at +12
    /// is also reset, so an emptied container starts again from offset 0. Otherwise the front
    /// offset at +12 moves on by one, wrapping at the end of the map.
    /// </summary>
    public static unsafe void bzm(fw* a)
    {
        uint b;
        uint c = (uint)(*(int*)((nint)a + 16));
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

    public static unsafe ShapeNameSpace.Vertex* bzo(ft.iterator* a)
    {
        return (ShapeNameSpace.Vertex*)*(int*)a;
    }

    public static unsafe uint* bzq(fv.iterator* a)
    {
        return (uint*)*(int*)a;
    }

    public static unsafe fx._Node** bzs(fx._Node* _Pnode)
    {
        return (fx._Node**)((nint)_Pnode + 4);
    }

    public static unsafe HitRecord.Hit* bzt(fx._Node* _Pnode)
    {
        return (HitRecord.Hit*)((nint)_Pnode + 8);
    }

    [SpecialName]
    public static unsafe gb* bzw(gb* a, fr* _Al)
    {
        return a;
    }

    public static unsafe void bzx(gc* a, fx._Node* _Ptr, uint _0)
    {
        delete((void*)_Ptr);
    }

    public static unsafe fx._Node* bzy(gc* a, uint _Count)
    {
        return (fx._Node*)@new(_Count * 80u);
    }

    public static unsafe void bzz(gc* a, fx._Node* _Ptr)
    {
    }

    /// <summary>
    /// The value is stored only when the target pointer is non-null.
    /// </summary>
    public static unsafe void caa(gd* a, fx._Node** _Ptr, fx._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    public static unsafe void cab(gd* a, fx._Node** _Ptr)
    {
    }

    [SpecialName]
    public static unsafe fo.const_iterator* cac(fo.const_iterator* a, fx._Node* _Pnode)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    public static unsafe fx._Node* cae(fo.const_iterator* a)
    {
        return (fx._Node*)*(int*)a;
    }

    /// <summary>
    /// 89478485 vertices of 48 bytes is 4294967280 bytes, the largest count that fits in a 32-bit
    /// size.
    /// </summary>
    public static unsafe uint caf(ft* a)
    {
        return 89478485;
    }

    public static unsafe void cag(ft* a, ShapeNameSpace.Vertex* _First, ShapeNameSpace.Vertex* _Last)
    {
        _Nonscalar_ptr_iterator_tag b, c;
        b = c;
        cbz(_First, _Last, (fs*)a, b);
    }

    [SpecialName]
    public static unsafe fs* bzc(fs* a, fs* _0)
    {
        return a;
    }

    public static unsafe void cai(fs* a, ShapeNameSpace.Vertex* _Ptr, uint _0)
    {
        delete((void*)_Ptr);
    }

    public static unsafe ShapeNameSpace.Vertex* caj(fs* a, uint _Count)
    {
        return (ShapeNameSpace.Vertex*)@new(_Count * 48u);
    }

    /// <summary>
    /// 1073741823 times 4 bytes is 4294967292, the largest count of 4-byte items that fits in 32
    /// bits.
    /// </summary>
    public static unsafe uint cak(fv* a)
    {
        return 1073741823;
    }

    public static unsafe void cal(fv* a, uint* _First, uint* _Last)
    {
    }

    [SpecialName]
    public static unsafe fu* bzh(fu* a, fu* _0)
    {
        return a;
    }

    public static unsafe void can(fu* a, uint* _Ptr, uint _0)
    {
        delete((void*)_Ptr);
    }

    public static unsafe uint* cao(fu* a, uint _Count)
    {
        return (uint*)@new(_Count << 2);
    }

    public static unsafe fw.iterator* cap(fw* a, fw.iterator* b)
    {
        // The end position is the value at +12 plus the count at +16. The caller's iterator is
        // filled and returned.
        uint c = (uint)(*(int*)((nint)a + 16) + *(int*)((nint)a + 12));
        *(int*)b = (int)a;
        *(int*)((nint)b + 4) = (int)c;
        return b;
    }

    [SpecialName]
    public static unsafe ge* car(ge* a, cm* _Al)
    {
        return a;
    }

    public static unsafe void cas(gf* a, int** _Ptr, uint _0)
    {
        delete((void*)_Ptr);
    }

    public static unsafe void cat(gf* a, int** _Ptr)
    {
    }

    [SpecialName]
    public static unsafe ft.iterator* cau(ft.iterator* a, ShapeNameSpace.Vertex* _Ptr)
    {
        *(int*)a = (int)_Ptr;
        return a;
    }

    public static unsafe ft.iterator* cav(ft.iterator* a, int _Off)
    {
        *(int*)a = *(int*)a + _Off * 48;
        return a;
    }

    public static unsafe ShapeNameSpace.Vertex* caw(ft.const_iterator* a)
    {
        return (ShapeNameSpace.Vertex*)*(int*)a;
    }

    [SpecialName]
    public static unsafe fv.iterator* cax(fv.iterator* a, uint* _Ptr)
    {
        *(int*)a = (int)_Ptr;
        return a;
    }

    public static unsafe fv.iterator* cay(fv.iterator* a, int _Off)
    {
        *(int*)a = *(int*)a + (sizeof(uint) * _Off);
        return a;
    }

    public static unsafe uint* caz(fv.const_iterator* a)
    {
        return (uint*)*(int*)a;
    }

    public static unsafe uint cbc(fo* a)
    {
        return 59652323;
    }

    [SpecialName]
    public static unsafe fx* cbd(fx* a, fr* _Al)
    {
        return a;
    }

    public static unsafe uint cbe(fs* a)
    {
        return 89478485;
    }

    public static unsafe uint cbf(fu* a)
    {
        return 1073741823;
    }

    public static unsafe uint cbg(fw* a)
    {
        return 1073741823;
    }

    [SpecialName]
    public static unsafe gg* cbi(gg* a, cm* _Al)
    {
        return a;
    }

    public static unsafe int** cbj(gf* a, uint _Count)
    {
        return (int**)@new(_Count << 2);
    }

    [SpecialName]
    public static unsafe ft.const_iterator* cbk(ft.const_iterator* a, ShapeNameSpace.Vertex* _Ptr)
    {
        *(int*)a = (int)_Ptr;
        return a;
    }

    [SpecialName]
    public static unsafe fv.const_iterator* cbl(fv.const_iterator* a, uint* _Ptr)
    {
        *(int*)a = (int)_Ptr;
        return a;
    }

    /// <summary>
    /// The node layout is next at +0, prev at +4 and the value at +8, within an 80-byte node.
    /// </summary>
    [SpecialName]
    public static unsafe fx._Node* cbm(fx._Node* a, fx._Node* _Nextarg, fx._Node* _Prevarg, HitRecord.Hit* _Myvalarg)
    {
        *(int*)a = (int)_Nextarg;
        *(int*)((nint)a + 4) = (int)_Prevarg;
        bww((HitRecord.Hit*)((nint)a + 8), _Myvalarg);
        return a;
    }

    [SpecialName]
    public static unsafe fw.iterator* cbn(fw.iterator* a, uint _Off, fw* _Pdeque)
    {
        *(int*)a = (int)_Pdeque;
        *(int*)((nint)a + 4) = (int)_Off;
        return a;
    }

    /// <summary>
    /// This moves the position at +4 backwards by _Off.
    /// </summary>
    public static unsafe fw.iterator* cbo(fw.iterator* a, int _Off)
    {
        *(int*)((nint)a + 4) -= _Off;
        return a;
    }

    public static unsafe uint cbq(fr* a)
    {
        return 59652323;
    }

    public static unsafe fw.iterator* cbr(fw.iterator* a, int _Off)
    {
        *(int*)((nint)a + 4) += _Off;
        return a;
    }

    [SpecialName]
    public static unsafe fw.const_iterator* cbs(fw.const_iterator* a, uint _Off, fw* _Pdeque)
    {
        *(int*)a = (int)_Pdeque;
        *(int*)((nint)a + 4) = (int)_Off;
        return a;
    }

    public static unsafe void cbt(fo* a, fo.iterator _Where, fo.const_iterator _First, fo.const_iterator _Last)
    {
        forward_iterator_tag b;
        ccn(a, _Where, _First, _Last, b);
    }

    [SpecialName]
    public static unsafe gd* cbu(gd* a, fr* _0)
    {
        return a;
    }

    public static unsafe fx._Node* cbv(uint _Count, fx._Node* _0)
    {
        return (fx._Node*)@new(_Count * 80u);
    }

    public static unsafe void cbw(fx._Node* _Ptr)
    {
    }

    public static unsafe void cbx(fx._Node** _Ptr, fx._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    public static unsafe void cby(fx._Node** _Ptr)
    {
    }

    public static unsafe void cbz(ShapeNameSpace.Vertex* _First, ShapeNameSpace.Vertex* _Last, fs* _Al)
    {
        _Nonscalar_ptr_iterator_tag a, b;
        a = b;
        cbz(_First, _Last, _Al, a);
    }

    public static unsafe ShapeNameSpace.Vertex* cca(uint _Count, ShapeNameSpace.Vertex* _0)
    {
        return (ShapeNameSpace.Vertex*)@new(_Count * 48u);
    }

    public static unsafe void ccb(uint* _First, uint* _Last, fu* _Al)
    {
    }

    public static unsafe uint* ccc(uint _Count, uint* _0)
    {
        return (uint*)@new(_Count << 2);
    }

    public static unsafe int** ccd(int** _First, int** _Last, int** _Dest, gf* _Al)
    {
        _Scalar_ptr_iterator_tag a, b;
        a = b;
        return ccq(_First, _Last, _Dest, _Al, a);
    }

    public static unsafe void cce(int** _First, uint _Count, int** _Val, gf* _Al)
    {
        _Scalar_ptr_iterator_tag a, b;
        a = b;
        ccr(_First, _Count, _Val, _Al, a);
    }

    public static unsafe void ccf(int** _First, int** _Last, gf* _Al)
    {
    }

    public static unsafe void ccg(int** _Ptr)
    {
    }

    [SpecialName]
    public static unsafe gc* cch(gc* a, fr* _0)
    {
        return a;
    }

    [SpecialName]
    public static unsafe gf* cci(gf* a, cm* _0)
    {
        return a;
    }

    public static unsafe int** ccj(uint _Count, int** _0)
    {
        return (int**)@new(_Count << 2);
    }

    /// <summary>
    /// Bit 0 of b decides whether the node's memory is freed. The pointer is returned in both
    /// cases.
    /// </summary>
    public static unsafe void* cck(fx._Node* a, uint b)
    {
        if ((b & 1u) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    public static unsafe void ccl(fx._Node* a)
    {
    }

    public static unsafe bidirectional_iterator_tag* ccm(bidirectional_iterator_tag* a, fo.const_iterator* _0)
    {
        return a;
    }

    public static unsafe _Nonscalar_ptr_iterator_tag cco(ShapeNameSpace.Vertex** _0, ShapeNameSpace.Vertex** _1)
    {
        _Nonscalar_ptr_iterator_tag _Iter_cat;
        return _Iter_cat;
    }

    public static unsafe void cbz(ShapeNameSpace.Vertex* _First, ShapeNameSpace.Vertex* _Last, fs* _Al,
        _Nonscalar_ptr_iterator_tag _3)
    {
    }

    public static unsafe void ccb(uint* _First, uint* _Last, fu* _Al, _Scalar_ptr_iterator_tag _3)
    {
    }

    public static unsafe _Scalar_ptr_iterator_tag ccp(int** _0, int** _1)
    {
        _Scalar_ptr_iterator_tag _Iter_cat;
        return _Iter_cat;
    }

    /// <summary>
    /// The byte count is rounded down to whole 4-byte pointers. memmove tolerates overlapping
    /// source and destination. The result is _Dest plus that count, one past the last copied
    /// pointer.
    /// </summary>
    public static unsafe int** ccq(int** _First, int** _Last, int** _Dest, gf* _3, _Scalar_ptr_iterator_tag _4)
    {
        uint count = (uint)((nint)_Last - (nint)_First) >> 2 << 2;
        return (int**)((nint)memmove((void*)_Dest, (void*)_First, count) + (int)count);
    }

    /// <summary>
    /// A zero count writes nothing. Otherwise each 4-byte slot gets a copy of *_Val.
    /// </summary>
    public static unsafe void ccr(int** _First, uint _Count, int** _Val, gf* _3, _Scalar_ptr_iterator_tag _4)
    {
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

    public static unsafe void ccf(int** _First, int** _Last, gf* _Al, _Scalar_ptr_iterator_tag _3)
    {
    }

    public static unsafe void cct(fs* a, ShapeNameSpace.Vertex* _Ptr)
    {
    }

    /// <summary>
    /// A zero count writes nothing. Otherwise each 4-byte slot gets a copy of *_Val.
    /// </summary>
    public static unsafe void ccv(int** _First, uint _Count, int** _Val)
    {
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

    public static unsafe void ccw(ShapeNameSpace.Vertex* _Ptr)
    {
    }

    /// <summary>
    /// Bit 0 of b decides whether the vertex's memory is freed. The pointer is returned in both
    /// cases.
    /// </summary>
    public static unsafe void* ccx(ShapeNameSpace.Vertex* a, uint b)
    {
        if ((b & 1u) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// A true s1Clr runs ccy then ccz. False runs cda then cdb.
    /// </summary>
    public static unsafe void cdg(CellComplex* a, [MarshalAsAttribute(UnmanagedType.U1)] bool s1Clr)
    {
        if (s1Clr)
        {
            ccy(a);
            ccz(a);
        }
        else
        {
            cda(a);
            cdb(a);
        }
    }

    /// <summary>
    /// When times is 0 or negative the loop is skipped, but bvj still runs once.
    /// </summary>
    public static unsafe void cdp(CellComplex* a, int times)
    {
        if (0 < times)
        {
            uint b = (uint)times;
            do
            {
                cdp(a);
                b--;
            } while (b > 0);
        }
        bvj(a);
    }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool cdu(codecvt_base* a)
    {
        return true;
    }

    public static unsafe int cdv(codecvt_base* a)
    {
        return 1;
    }

    public static unsafe int cdw(codecvt_base* a)
    {
        return 1;
    }

    /// <summary>
    /// A facet is created only when the slot exists and is still empty. If cec throws, v6 stays
    /// false and the 24-byte block is freed in finally. The return value is 2 whether or not a
    /// facet was created.
    /// </summary>
    public static unsafe uint ced(locale.facet** _Ppf)
    {
        if (_Ppf != null && *(int*)_Ppf == 0)
        {
            ab* v1 = (ab*)@new(24u);
            bool v6 = false;
            ab* v2;
            try
            {
                if (v1 != null)
                {
                    v2 = cec(v1, 0, false, 0u);
                }
                else
                {
                    v2 = null;
                }
                v6 = true;
            }
            finally
            {
                if (!v6)
                {
                    delete((void*)v1);
                }
            }
            *(int*)_Ppf = (int)v2;
        }
        return 2u;
    }

    /// <summary>
    /// A positive value at +20 releases the block at +16 with free, and a negative one releases it
    /// with czk. Zero releases nothing.
    /// </summary>
    public static unsafe void ceg(ab* a)
    {
        int v1 = *(int*)((nint)a + 20);
        if (0 < v1)
        {
            free((void*)*(int*)((nint)a + 16));
        }
        else if (v1 < 0)
        {
            DeleteArray((void*)*(int*)((nint)a + 16));
        }
    }

    public static unsafe sbyte ceh(ab* a, sbyte _Ch)
    {
        return (sbyte)_Tolower((byte)_Ch, (_Ctypevec*)((nint)a + 8));
    }

    /// <summary>
    /// The range is converted in place using the table at +8, and the returned pointer equals
    /// _Last. An empty range is left untouched.
    /// </summary>
    public static unsafe sbyte* ceh(ab* a, sbyte* _First, sbyte* _Last)
    {
        if (_First != _Last)
        {
            ab* v8 = (ab*)((nint)a + 8);
            do
            {
                *_First = (sbyte)_Tolower((byte)(*_First), (_Ctypevec*)v8);
                _First = (sbyte*)((nint)_First + 1);
            } while (_First != _Last);
        }
        return _First;
    }

    public static unsafe sbyte cei(ab* a, sbyte _Ch)
    {
        return (sbyte)_Toupper((byte)_Ch, (_Ctypevec*)((nint)a + 8));
    }

    /// <summary>
    /// The range is converted in place using the table at +8, and the returned pointer equals
    /// _Last. An empty range is left untouched.
    /// </summary>
    public static unsafe sbyte* cei(ab* a, sbyte* _First, sbyte* _Last)
    {
        if (_First != _Last)
        {
            ab* v8 = (ab*)((nint)a + 8);
            do
            {
                *_First = (sbyte)_Toupper((byte)(*_First), (_Ctypevec*)v8);
                _First = (sbyte*)((nint)_First + 1);
            } while (_First != _Last);
        }
        return _First;
    }

    public static unsafe sbyte cej(ab* a, sbyte _Byte)
    {
        return _Byte;
    }

    public static unsafe sbyte cek(ab* a, sbyte _Ch, sbyte _0)
    {
        return _Ch;
    }

    public static unsafe int* cep(elementU_speedHd* a)
    {
        return (int*)*(int*)((nint)a + 28);
    }

    public static unsafe int ceq(elementU_speedHd* a)
    {
        return 0;
    }

    public static unsafe int cer(elementU_speedHd* a)
    {
        return 0;
    }

    public static unsafe int* ces(elementU_speedHd* a)
    {
        return null;
    }

    public static unsafe byte cet(elementU_speedHd* a)
    {
        return *(byte*)((nint)a + 20);
    }

    public static unsafe void ceu(elementU_speedHd* a, byte dist)
    {
        *(byte*)((nint)a + 20) = dist;
    }

    public static unsafe byte* cev(elementU_speedHd* a)
    {
        return (byte*)a + 20;
    }

    /// <summary>
    /// The bytes sit two apart: for i=0 max is at +21 and min at +23, and for i=1 they are at +22
    /// and +24. Only i of 0 or 1 keeps them distinct, since i=2 puts max at +23, the min byte of
    /// slot 0.
    /// </summary>
    public static unsafe void cew(elementU_speedHd* a, byte minIso, byte maxIso, int i)
    {
        *(byte*)((nint)a + i + 23) = minIso;
        *(byte*)((nint)a + i + 21) = maxIso;
    }

    public static unsafe void cex(elementU_speedHd* a, byte* minIso, byte* maxIso, int i)
    {
        *minIso = *(byte*)((nint)a + i + 23);
        *maxIso = *(byte*)((nint)a + i + 21);
    }

    /// <summary>
    /// Each slot i owns three bits starting at bit i*3 of the int at +32, and only the bits of slot
    /// i are cleared before the OR. For example, i=2 gives offset 6, the mask clears bits 6 to 8,
    /// and ind=5 sets 5&lt;&lt;6 = 320. ind must be 0 to 7, because any higher bits are OR'd into
    /// the next slot.
    /// </summary>
    public static unsafe void cey(elementU_speedHd* a, int i, int ind)
    {
        int offset = i * 3;
        *(int*)((nint)a + 32) = unchecked((int)~(7 << offset)) & *(int*)((nint)a + 32) | (ind << offset);
    }

    public static unsafe void cez(elementU_speedHd* a, int i, int* ind)
    {
        ref int value = ref *(int*)((nint)a + 32);
        // The shift is arithmetic, but masking with 7 keeps only the three bits of slot i, so the
        // sign of the packed int never leaks into the result.
        int num = value >> i * 3;
        *ind = num & 7;
    }

    public static unsafe int cfa(elementU_speedHd* a)
    {
        return *(int*)((nint)a + 32);
    }

    public static unsafe void cfb(elementU_speedHd* a, byte radius)
    {
        *(byte*)((nint)a + 44) = radius;
    }

    public static unsafe void cfc(elementU_speedHd* a, byte* radius)
    {
        *radius = *(byte*)((nint)a + 44);
    }

    /// <summary>
    /// This radius byte is at +36, separate from the one at +44 that cfb and cfc use.
    /// </summary>
    public static unsafe void cfd(elementU_speedHd* a, float speed, byte radius)
    {
        *(float*)((nint)a + 40) = speed;
        *(byte*)((nint)a + 36) = radius;
    }

    public static unsafe void cfe(elementU_speedHd* a, float* speed, byte* radius)
    {
        *speed = *(float*)((nint)a + 40);
        *radius = *(byte*)((nint)a + 36);
    }

    public static unsafe void cff(elementU_speedHd* a, byte radius)
    {
    }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool cfg(elementU_speedHd* a, byte* radius)
    {
        return false;
    }

    public static unsafe void cfh(elementU_speedHd* a, int type, int typeVal)
    {
    }

    public static unsafe void cfi(elementU_speedHd* a, int* type, int* typeVal)
    {
    }

    public static unsafe int* cfk(elementU_speedLd* a)
    {
        return (int*)*(int*)((nint)a + 20);
    }

    public static unsafe int cfl(elementU_speedLd* a)
    {
        return 0;
    }

    public static unsafe int cfm(elementU_speedLd* a)
    {
        return 0;
    }

    public static unsafe int* cfn(elementU_speedLd* a)
    {
        return null;
    }

    public static unsafe byte cfo(elementU_speedLd* a)
    {
        return 0;
    }

    public static unsafe void cfp(elementU_speedLd* a, byte dist)
    {
    }

    public static unsafe byte* cfq(elementU_speedLd* a)
    {
        return null;
    }

    public static unsafe void cfr(elementU_speedLd* a, byte minIso, byte maxIso, int i)
    {
    }

    public static unsafe void cfs(elementU_speedLd* a, byte* minIso, byte* maxIso, int i)
    {
    }

    public static unsafe void cft(elementU_speedLd* a, int i, int ind)
    {
    }

    public static unsafe void cfu(elementU_speedLd* a, int i, int* ind)
    {
    }

    public static unsafe int cfv(elementU_speedLd* a)
    {
        return 0;
    }

    public static unsafe void cfw(elementU_speedLd* a, byte radius)
    {
    }

    public static unsafe void cfx(elementU_speedLd* a, byte* radius)
    {
    }

    public static unsafe void cfy(elementU_speedLd* a, float speed, byte radius)
    {
    }

    public static unsafe void cfz(elementU_speedLd* a, float* speed, byte* radius)
    {
    }

    public static unsafe void cga(elementU_speedLd* a, byte radius)
    {
    }

    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool cgb(elementU_speedLd* a, byte* radius)
    {
        return false;
    }

    public static unsafe void cgc(elementU_speedLd* a, int type, int typeVal)
    {
    }

    public static unsafe void cgd(elementU_speedLd* a, int* type, int* typeVal)
    {
    }

    /// <summary>
    /// These are stored in the opposite order to the parameters: face at +368, edge at +364.
    /// </summary>
    public static unsafe void cgq(CellComplex* a, int facePatchSize, int edgePatchSize)
    {
        *(int*)((nint)a + 368) = facePatchSize;
        *(int*)((nint)a + 364) = edgePatchSize;
    }

    /// <summary>
    /// Both calls work on the subobject at +96, not on a itself.
    /// </summary>
    public static unsafe void cgw(go* a)
    {
        go* a_cast = (go*)((nint)a + 96);
        chw(a_cast);
        cgy((am*)a_cast);
    }

    public static unsafe int cha(an* a, int _0)
    {
        return -1;
    }

    public static unsafe int chb(an* a, int _0)
    {
        return -1;
    }

    public static unsafe int chc(an* a)
    {
        return 0;
    }

    public static unsafe int chd(an* a)
    {
        return -1;
    }

    /// <summary>
    /// Seeking always fails here: the returned position is _BADOFF whatever the arguments.
    /// </summary>
    public static unsafe al* chh(an* a, al* b, int _1, int _2, int _3)
    {
        *(int*)b = _BADOFF;
        *(long*)((nint)b + 8) = _Fpz;
        *(int*)((nint)b + 16) = abv;
        return b;
    }

    /// <summary>
    /// Seeking always fails here: the returned position is _BADOFF whatever the arguments.
    /// </summary>
    public static unsafe al* chi(an* a, al* b, al _2, int _3)
    {
        *(int*)b = _BADOFF;
        *(long*)((nint)b + 8) = _Fpz;
        *(int*)((nint)b + 16) = abv;
        return b;
    }

    public static unsafe an* chj(an* a, sbyte* _0, int _1)
    {
        return a;
    }

    public static unsafe int chk(an* a)
    {
        return 0;
    }

    public static unsafe void chl(an* a, locale* _0)
    {
    }

    [SpecialName]
    public static unsafe gj* chm(gj* a)
    {
        *(int*)((nint)a + 4) = 0; // _First
        *(int*)((nint)a + 8) = 0; // _Last
        *(int*)((nint)a + 12) = 0; // _End
        return a;
    }

    /// <summary>
    /// The pointers are zeroed after the free, so a later release or size query sees an empty
    /// vector rather than a freed buffer.
    /// </summary>
    public static unsafe void chn(gj* a)
    {
        {
            uint v2 = (uint)(*(int*)((nint)a + 4));
            if (v2 != 0)
            {
                delete((void*)v2);
            }
            *(int*)((nint)a + 4) = 0; // _First
            *(int*)((nint)a + 8) = 0; // _Last
            *(int*)((nint)a + 12) = 0; // _End
        }
    }

    /// <summary>
    /// The size is (_Last - _First) / 4. It is 0 when no buffer exists, even though _Last is not
    /// read.
    /// </summary>
    public static unsafe uint cho(gj* a)
    {
        uint v1 = (uint)(*(int*)((nint)a + 4)); // _First
        int v3 = v1 != 0 ? (*(int*)((nint)a + 8) - (int)v1) >> 2 : 0; // _Last
        return (uint)v3;
    }

    public static unsafe void chr(gj* a)
    {
        uint v1 = (uint)(*(int*)((nint)a + 4));
        if (v1 != 0)
        {
            delete((void*)v1);
        }
        *(int*)((nint)a + 4) = 0; // _First
        *(int*)((nint)a + 8) = 0; // _Last
        *(int*)((nint)a + 12) = 0; // _End
    }

    public static unsafe uint chs(ff* a)
    {
        return (uint)(*(int*)((nint)a + 8));
    }

    public static unsafe int* chu(ff.iterator* a)
    {
        return (int*)(*(int*)a + 12);
    }

    public static unsafe an* cif(gq* a, sbyte* _Buffer, int _Count)
    {
        gq* result;
        uint v9 = (uint)(*(int*)((nint)a + 88)); // _Myfile
        // A null buffer with a zero count asks setvbuf for unbuffered mode (_IONBF, 4). Anything
        // else uses full buffering (_IOFBF, 0) with the given buffer and size. The result is null
        // when no file is open or setvbuf fails.
        if (v9 != 0 && setvbuf((_iobuf*)v9, _Buffer, _Buffer == null && _Count == 0 ? 4 : 0, (uint)_Count) == 0)
        {
            result = a;
        }
        else
        {
            result = null;
        }
        return (an*)result;
    }

    public static unsafe void cih(gq* a, locale* _Loc)
    {
        cjq(a, cle(_Loc));
    }

    /// <summary>
    /// When the capacity at +24 is 16 or more, the text lives in a heap block whose pointer is at
    /// +4, and that block is freed. Afterwards the object is reset to capacity 15, size 0 and an
    /// empty inline string. Bit 0 of b decides whether the object's own memory is also freed. The
    /// pointer is returned either way.
    /// </summary>
    public static unsafe void* cio(q* a, uint b)
    {
        if (16u <= (uint)(*(int*)((nint)a + 24)))
        {
            delete((void*)(*(int*)((nint)a + 4)));
        }
        *(int*)((nint)a + 24) = 15;
        *(int*)((nint)a + 20) = 0;
        *(sbyte*)((nint)a + 4) = 0;
        if ((b & 1u) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// The empty inline state must be set before ajd runs, because ajd works from the current size
    /// and capacity.
    /// </summary>
    [SpecialName]
    public static unsafe q* ajb(q* a, uint _Count, sbyte _Ch)
    {
        *(int*)((nint)a + 24) = 15;
        *(int*)((nint)a + 20) = 0;
        *(sbyte*)((nint)a + 4) = 0;
        ajd(a, _Count, _Ch);
        return a;
    }

    /// <summary>
    /// With capacity 16 or more, begin is the heap pointer stored at +4. Otherwise it is the
    /// address of the inline buffer at +4 itself.
    /// </summary>
    public static unsafe q.iterator* ciq(q* a, q.iterator* b)
    {
        int v4;
        if (16u <= (uint)(*(int*)((nint)a + 24)))
        {
            v4 = *(int*)((nint)a + 4);
        }
        else
        {
            v4 = (int)((nint)a + 4);
        }
        *(int*)b = v4;
        return b;
    }

    /// <summary>
    /// This is the capacity, measured to _End rather than _Last. It is 0 when no buffer exists.
    /// </summary>
    public static unsafe uint ciw(gj* a)
    {
        uint v1 = (uint)(*(int*)((nint)a + 4)); // _First
        int v3 = v1 != 0 ? (*(int*)((nint)a + 12) - (int)v1) >> 2 : 0; // _End
        return (uint)v3;
    }

    public static unsafe gj.iterator* cix(gj* a, gj.iterator* b)
    {
        *(int*)b = *(int*)((nint)a + 4);
        return b;
    }

    public static unsafe gj.iterator* ciy(gj* a, gj.iterator* b)
    {
        *(int*)b = *(int*)((nint)a + 8);
        return b;
    }

    /// <summary>
    /// The pointers are zeroed first, so a zero capacity returns false and leaves an empty vector
    /// with no buffer. Capacities above 1073741823 call ckh before allocating. For example,
    /// capacity 3 allocates 12 bytes, with _Last equal to _First (size 0) and _End at _First+12.
    /// </summary>
    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool cja(gj* a, uint _Capacity)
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
                ckh(a);
            }
            uint v6 = _Capacity * 4u;
            int v3 = (int)@new(v6); // _Al.allocate
            *(int*)((nint)a + 4) = v3; // _First
            *(int*)((nint)a + 8) = v3; // _Last
            *(int*)((nint)a + 12) = (int)v6 + v3; // _End
            return true;
        }
    }

    public static unsafe void cjb(gj* a)
    {
        uint v1 = (uint)(*(int*)((nint)a + 4));
        if (v1 != 0)
        {
            delete((void*)v1);
        }
        *(int*)((nint)a + 4) = 0; // _First
        *(int*)((nint)a + 8) = 0; // _Last
        *(int*)((nint)a + 12) = 0; // _End
    }

    /// <summary>
    /// All _Count slots are filled with *_Val. The result is _Ptr + _Count*4, one past the last
    /// filled slot.
    /// </summary>
    public static unsafe element** cjc(gj* a, element** _Ptr, uint _Count, element** _Val)
    {
        _Scalar_ptr_iterator_tag b, c;
        b = c;
        clp(_Ptr, _Count, _Val, (gp*)a, b);
        return (element**)((int)(_Count * 4u) + (nint)_Ptr);
    }

    [SpecialName]
    public static unsafe gr* cjd(gr* a, gp* _Al)
    {
        return a;
    }

    [SpecialName]
    public static unsafe gp* cje(gp* a)
    {
        return a;
    }

    public static unsafe int* cjf(fg._Node* _Pnode)
    {
        return (int*)((nint)_Pnode + 12);
    }

    public static unsafe int* cjh(int* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Equal values compare false, which gives a strict ordering.
    /// </summary>
    [return: MarshalAsAttribute(UnmanagedType.U1)]
    public static unsafe bool cji(fe* a, int* _Left, int* _Right)
    {
        return *_Left < *_Right;
    }

    public static unsafe ff.iterator* cjk(ff.iterator* a)
    {
        cky((ff.const_iterator*)a);
        return a;
    }

    public static unsafe int* cjl(ff.const_iterator* a)
    {
        return (int*)(*(int*)a + 12);
    }

    /// <summary>
    /// Nothing is reset unless the file is open, cjp succeeds and fclose returns 0. On any failure
    /// null is returned and every field is left as it was.
    /// </summary>
    public static unsafe gq* cjo(gq* a)
    {
        if (*(int*)((nint)a + 88) != 0 && cjp(a))
        {
            {
                if (fclose((_iobuf*)*(int*)((nint)a + 88)) == 0)
                {
                    *(sbyte*)((nint)a + 84) = 0;
                    *(sbyte*)((nint)a + 76) = 0;
                    ckd((an*)a);
                    *(int*)((nint)a + 88) = 0; // _Myfile
                    *(int*)((nint)a + 80) = abh;
                    *(int*)((nint)a + 64) = abh;
                    *(int*)((nint)a + 60) = 0;
                    return a;
                }
            }
        }
        return null;
    }

    public static unsafe element** cjr(gj.iterator* a)
    {
        return (element**)*(int*)a;
    }

    /// <summary>
    /// Both next pointers stay at the start of their ranges, and the result 3 is
    /// codecvt_base::noconv, meaning nothing was converted.
    /// </summary>
    public static unsafe int cju(gs* a, int* _0, sbyte* _First1, sbyte* _2, sbyte** _Mid1, sbyte* _First2, sbyte* _5, sbyte** _Mid2)
    {
        *(int*)_Mid1 = (int)_First1;
        *(int*)_Mid2 = (int)_First2;
        return 3;
    }

    public static unsafe int cjv(gs* a, int* _0, sbyte* _First1, sbyte* _2, sbyte** _Mid1, sbyte* _First2, sbyte* _5, sbyte** _Mid2)
    {
        *(int*)_Mid1 = (int)_First1;
        *(int*)_Mid2 = (int)_First2;
        return 3;
    }

    /// <summary>
    /// The result 3 is codecvt_base::noconv.
    /// </summary>
    public static unsafe int cjw(gs* a, int* _0, sbyte* _1, sbyte* _2, sbyte** _3)
    {
        return 3;
    }

    public static unsafe sbyte* cjy(q.iterator* a)
    {
        return (sbyte*)*(int*)a;
    }

    public static unsafe void cka(am* a, an* _Strbuf, [MarshalAs(UnmanagedType.U1)] bool _Isstd)
    {
        InitIosBase((ios_base*)a);
        *(int*)((nint)a + 40) = (int)_Strbuf; // _Mystrbuf
        *(int*)((nint)a + 44) = 0;
        *(sbyte*)((nint)a + 48) = ckv(a, 32);
        // A missing stream buffer adds badbit (4) to the state at +8 right away.
        if (*(int*)((nint)a + 40) == 0) // _Mystrbuf
        {
            int v5 = *(int*)((nint)a + 8) | 4 | 4;
            ClearStreamState((ios_base*)a, v5, false);
        }
        // Only standard streams go through dav. Other streams get a null tie pointer.
        if (_Isstd)
        {
            AddStandardStream((ios_base*)a);
        }
        else
        {
            *(int*)((nint)a + 4) = 0; // _Tiestr
        }
    }

    public static unsafe uint cke(gj* a)
    {
        return 1073741823u;
    }

    public static unsafe void ckf(gj* a, element** _First, element** _Last)
    {
    }

    [SpecialName]
    public static unsafe gp* cje(gp* a, gp* _0)
    {
        return a;
    }
}
