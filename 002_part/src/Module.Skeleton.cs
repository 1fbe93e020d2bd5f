using System;
using System.Runtime.InteropServices;

internal partial class Module
{
    /// <summary>
    /// The number of thinning iterations the last bst ran; Run and Finish copy it into the times.
    /// </summary>
    public static int iterNum;

    public static unsafe void bsp(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void bss(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void bsq(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void bst(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void bsv(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void bvd(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void csh(CellComplex* a, int direction) { throw new NotImplementedException("issue 7"); }
    public static unsafe void bxj(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void bxm(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void bxn(CellComplex* a) { throw new NotImplementedException("issue 7"); }
    public static unsafe void buz(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void bva(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bvb(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void bvc(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void ccy(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void ccz(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void cda(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void cdb(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void cdp(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void bvj(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void crv(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void crw(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void cry(CellComplex* a) { throw new NotImplementedException("issue 8"); }
    public static unsafe void crz(CellComplex* a) { throw new NotImplementedException("issue 8"); }
}
