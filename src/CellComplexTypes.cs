using System.Runtime.InteropServices;

// Native types of part 2 and of the C++ library it was built with (codes as in the analysis:
// ff = set<int>, fo = list<HitRecord::Hit>, fw = deque<int>, gz = vector<vector<uchar>>, ...).
// Each is opaque memory reached through offsets; a size is given only where a value is passed.
internal struct CellComplex { }
internal struct elementU_0d { }
internal struct elementU_1d { }
internal struct elementU_2d { }
internal struct elementU_3d { }
internal struct elementU_speedHd { }
internal struct elementU_speedLd { }
internal struct HitRecord { internal struct Hit { } }
internal struct CBoundingBox { }
internal struct CFileWriter { }
internal struct Vector2D { }
internal struct Vector3D { }
internal struct Vector3 { }
internal struct Point3 { }
internal struct Vector4 { }
internal struct ScreenPoint { }
internal struct ScreenVector { }
internal struct PlyFile { }
internal struct PlyOtherElems { }
internal struct bad_cast { }
internal struct lconv { }
internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Cvtvec { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _Ctypevec { }

namespace ShapeNameSpace {
  internal struct Shape { }
  internal struct Sphere { }
  internal struct Vertex { }
}

namespace std {
  internal struct element { }
  internal struct codecvt_base { }
  internal struct locale { internal struct facet { } }
  internal struct _Lockit { }
  internal struct _Locinfo { }
  internal struct _Mutex { }
  internal struct _String_base { }
  internal struct _Int_iterator_tag { }
  internal struct _Scalar_ptr_iterator_tag { }
  internal struct _Nonscalar_ptr_iterator_tag { }
  internal struct bidirectional_iterator_tag { }
  internal struct forward_iterator_tag { }
  [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct al { }
  internal struct ab { }
  internal struct am { }
  internal struct an { }
  internal struct ce { internal struct const_iterator { } }
  internal struct cg { internal struct const_iterator { } }
  internal struct cm { }
  internal struct eh { }
  internal struct fe { }
  internal struct ff { internal struct iterator { } internal struct const_iterator { } }
  internal struct fg { internal struct _Node { } }
  internal struct fh { }
  internal struct fi { }
  internal struct fj { }
  internal struct fk { }
  internal struct fl { }
  internal struct fo {
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
  }
  internal struct fq { }
  internal struct fr { }
  internal struct fs { }
  internal struct ft { internal struct iterator { } internal struct const_iterator { } }
  internal struct fu { }
  internal struct fv { internal struct iterator { } internal struct const_iterator { } }
  internal struct fw { internal struct iterator { } internal struct const_iterator { } }
  internal struct fx { internal struct _Node { } }
  internal struct fy { }
  internal struct fz { }
  internal struct ga { }
  internal struct gb { }
  internal struct gc { }
  internal struct gd { }
  internal struct ge { }
  internal struct gf { }
  internal struct gg { }
  internal struct gj { internal struct iterator { } }
  internal struct go { }
  internal struct gp { }
  internal struct gq { }
  internal struct gr { }
  internal struct gs { }
  internal struct gy { }
  internal struct gz { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { } }
  internal struct ha { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { } }
  internal struct hc { }
  internal struct hd { }
  internal struct jg { }
  internal struct q { internal struct iterator { } }
}
