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

    public static int _BADOFF = -1;
    public static long _Fpz;
    public static int abv;
    public static int abh;

    public static unsafe void bur(ff.const_iterator* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe ff.const_iterator* cky(ff.const_iterator* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe int* bzk(fw* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe void bzl(fw* a, int* _Val) { throw new NotImplementedException("issue 6"); }
    public static unsafe void bzn(fw* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe void bzu(fo* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe fo* bxt(fo* a, fo* _Right) { throw new NotImplementedException("issue 6"); }
    public static unsafe void ccn(fo* a, fo.iterator _Where, fo.const_iterator _First, fo.const_iterator _Last, forward_iterator_tag b) { throw new NotImplementedException("issue 6"); }
    public static unsafe void cah(ft* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe void cam(fv* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe void ckh(gj* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe uint cnk(gz* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe uint cmr(ha* a) { throw new NotImplementedException("issue 6"); }
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool cnm(gz* a, uint _Capacity) { throw new NotImplementedException("issue 6"); }
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool cnt(ha* a, uint _Capacity) { throw new NotImplementedException("issue 6"); }
    public static unsafe ha* crd(ha* _First, ha* _Last, ha* _Dest, hc* _Al, _Nonscalar_ptr_iterator_tag b) { throw new NotImplementedException("issue 6"); }
    public static unsafe gz* crc(gz* _First, gz* _Last, gz* _Dest, gy* _Al, _Nonscalar_ptr_iterator_tag b) { throw new NotImplementedException("issue 6"); }
    public static unsafe ha* crg(gz.const_iterator _First, gz.const_iterator _Last, ha* _Dest, hc* _Al, _Nonscalar_ptr_iterator_tag b) { throw new NotImplementedException("issue 6"); }
    public static unsafe byte* cri(ha.const_iterator _First, ha.const_iterator _Last, byte* _Dest, hd* _Al, _Nonscalar_ptr_iterator_tag b) { throw new NotImplementedException("issue 6"); }
    public static unsafe gz* cmk(gz* a, gz* _Right) { throw new NotImplementedException("issue 6"); }
    public static unsafe ha* cmn(ha* a, ha* _Right) { throw new NotImplementedException("issue 6"); }
    public static unsafe void clp(element** _First, uint _Count, element** _Val, gp* _Al, _Scalar_ptr_iterator_tag b) { throw new NotImplementedException("issue 6"); }
    public static unsafe void asv(ce* a, uint _Newsize, int _Val) { throw new NotImplementedException("issue 6"); }
    public static unsafe void cso(ce* a, int _Count, int _Val, _Int_iterator_tag b) { throw new NotImplementedException("issue 6"); }
    public static unsafe q* ajd(q* a, uint _Count, sbyte _Ch) { throw new NotImplementedException("issue 6"); }
    public static unsafe HitRecord.Hit* bww(HitRecord.Hit* a, HitRecord.Hit* h) { throw new NotImplementedException("issue 6"); }
    public static unsafe ShapeNameSpace.Vertex* bwy(ShapeNameSpace.Vertex* a, ShapeNameSpace.Vertex* ver) { throw new NotImplementedException("issue 6"); }
    public static unsafe sbyte ckv(am* a, sbyte _Byte) { throw new NotImplementedException("issue 6"); }
    public static unsafe ab* cec(ab* a, int _Table, bool _Deletetable, uint _Refs) { throw new NotImplementedException("issue 6"); }
    public static unsafe gs* cle(locale* _Loc) { throw new NotImplementedException("issue 6"); }
    public static unsafe void cjq(gq* a, gs* _Newcvt) { throw new NotImplementedException("issue 6"); }
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool cjp(gq* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe void ckd(an* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe void chw(go* a) { throw new NotImplementedException("issue 6"); }
    public static unsafe void cgy(am* a) { throw new NotImplementedException("issue 6"); }
}
