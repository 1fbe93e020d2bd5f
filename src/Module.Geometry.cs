partial class Module
{
    /// <summary>
    /// Writes the value at _Val into _Count consecutive doubles starting at _First, so the same
    /// value is repeated in every slot; a zero count writes nothing.
    /// </summary>
    public static unsafe void FillDoubles(double* _First, uint _Count, double* _Val)
    {
        if (0 < _Count)
        {
            uint remaining = _Count;
            do
            {
                *_First = *_Val;
                _First = _First + 1;
                remaining = remaining - 1;
            } while (0 < remaining);
        }
    }

    /// <summary>
    /// Copies the uint range [_First, _Last) to _Dest with memmove, so the ranges may overlap, and
    /// returns the pointer just past the last written element; for example, three uints move 12
    /// bytes and the result is _Dest + 3. The last two parameters are not read.
    /// </summary>
    public static unsafe uint* CopyUIntRange(uint* _First, uint* _Last, uint* _Dest, std.allocator_uint* _unused0, std._Scalar_ptr_iterator_tag _unused1)
    {
        uint byteCount = (uint)((_Last - _First) * sizeof(uint));
        return (uint*)((byte*)memmove(_Dest, _First, byteCount) + byteCount);
    }

    /// <summary>
    /// Does the same as CopyUIntRange for doubles: four doubles move 32 bytes and the result is
    /// _Dest + 4.
    /// </summary>
    public static unsafe double* CopyDoubleRange(double* _First, double* _Last, double* _Dest, std.allocator_double* _unused0, std._Scalar_ptr_iterator_tag _unused1)
    {
        uint byteCount = (uint)((_Last - _First) * sizeof(double));
        return (double*)((byte*)memmove(_Dest, _First, byteCount) + byteCount);
    }

    public static unsafe void ConstructVertex(ShapeNameSpace.Vertex* _Ptr, ShapeNameSpace.Vertex* _Val)
    {
        ShapeNameSpace.Vertex* target = _Ptr;
        bool constructed = false;
        try
        {
            // A null target counts as done, so the finally block passes nothing to delete.
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }

            // If Construct throws, constructed stays false and the finally passes target to delete
            // before the exception propagates.
            Construct(_Ptr, _Val);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// The box argument is not read. When a and b are equal, or the comparison fails because of
    /// NaN, b is returned.
    /// </summary>
    public static unsafe float Max(CBoundingBox* c, float a, float b)
    {
        return (b < a ? a : b);
    }

    /// <summary>
    /// Minimum corner at slots 0 to 2 and maximum corner at slots 3 to 5 start inverted at +1e10
    /// and -1e10. The first Extend call therefore replaces both corners with that vertex.
    /// </summary>
    public static unsafe CBoundingBox* ConstructBoundingBox(CBoundingBox* box)
    {
        float* bounds = (float*)box;
        bounds[2] = 1.0E+10F;
        bounds[1] = 1.0E+10F;
        bounds[0] = 1.0E+10F;
        bounds[5] = -1.0E+10F;
        bounds[4] = -1.0E+10F;
        bounds[3] = -1.0E+10F;
        return box;
    }

    public static unsafe void DestroyBoundingBox(CBoundingBox* box)
    {
    }

    /// <summary>
    /// Puts the box back into the same inverted empty state as ConstructBoundingBox, so Extend can
    /// build it up again from scratch.
    /// </summary>
    public static unsafe void Reset(CBoundingBox* box)
    {
        float* bounds = (float*)box;
        bounds[2] = 1.0E+10F;
        bounds[1] = 1.0E+10F;
        bounds[0] = 1.0E+10F;
        bounds[5] = -1.0E+10F;
        bounds[4] = -1.0E+10F;
        bounds[3] = -1.0E+10F;
    }

    /// <summary>
    /// Widens the box on each axis so it contains the vertex. Both corners are checked separately,
    /// which lets a single vertex on an empty box set min and max together.
    /// </summary>
    public static unsafe void Extend(CBoundingBox* box, float* m_fVertex)
    {
        float* bounds = (float*)box;
        for (int axis = 0; axis < 3; axis++)
        {
            if (m_fVertex[axis] < bounds[axis])
            {
                bounds[axis] = m_fVertex[axis];
            }

            if (m_fVertex[axis] > bounds[axis + 3])
            {
                bounds[axis + 3] = m_fVertex[axis];
            }
        }
    }

    /// <summary>
    /// Writes the midpoint of each axis as a double into the three components of center. For min
    /// (0,2,4) and max (2,6,4) the result is (1,4,4). An empty box gives (0,0,0).
    /// </summary>
    public static unsafe Vector3D* GetCenter(CBoundingBox* box, Vector3D* center)
    {
        float* bounds = (float*)box;
        double* result = (double*)center;
        result[0] = (bounds[3] + bounds[0]) * 0.5;
        result[1] = (bounds[4] + bounds[1]) * 0.5;
        result[2] = (bounds[5] + bounds[2]) * 0.5;
        return center;
    }

    /// <summary>
    /// Returns the largest of the three axis widths. On a box still in its empty state every width
    /// is -2e10, so the result is negative.
    /// </summary>
    public static unsafe float GetMaxExtent(CBoundingBox* box)
    {
        float* bounds = (float*)box;
        float largest;
        float widthX = bounds[3] - bounds[0];
        float widthY = bounds[4] - bounds[1];
        if (widthY > widthX)
        {
            largest = widthY;
        }
        else
        {
            largest = widthX;
        }

        float widthZ = bounds[5] - bounds[2];
        if (widthZ > largest)
        {
            largest = widthZ;
        }

        return largest;
    }

    /// <summary>
    /// For example, widths of 2, 5 and 3 give 10.
    /// </summary>
    public static unsafe float GetTwiceMaxExtent(CBoundingBox* box)
    {
        return (float)(GetMaxExtent(box) * 2.0);
    }

    /// <summary>
    /// Zeroes the two file handle slots and the third field, so Close and Destroy treat the writer
    /// as having nothing open.
    /// </summary>
    public static unsafe CFileWriter* ConstructFileWriter(CFileWriter* writer)
    {
        int* fields = (int*)writer;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        return writer;
    }

    /// <summary>
    /// Each handle is closed only when nonzero and then zeroed, which makes repeated calls
    /// harmless. Field 2 is cleared together with handle 0.
    /// </summary>
    public static unsafe void DestroyFileWriter(CFileWriter* writer)
    {
        int* fields = (int*)writer;
        if (fields[0] != 0)
        {
            fclose((_iobuf*)fields[0]);
            fields[0] = 0;
            fields[2] = 0;
        }

        if (fields[1] != 0)
        {
            fclose((_iobuf*)fields[1]);
            fields[1] = 0;
        }
    }

    /// <summary>
    /// Does exactly the same work as DestroyFileWriter.
    /// </summary>
    public static unsafe void CloseFileWriter(CFileWriter* writer)
    {
        int* fields = (int*)writer;
        if (fields[0] != 0)
        {
            fclose((_iobuf*)fields[0]);
            fields[0] = 0;
            fields[2] = 0;
        }

        if (fields[1] != 0)
        {
            fclose((_iobuf*)fields[1]);
            fields[1] = 0;
        }
    }

    public static unsafe Vector2D* ConstructVector2D(Vector2D* vector)
    {
        double* components = (double*)vector;
        components[0] = 0.0;
        components[1] = 0.0;
        return vector;
    }

    public static unsafe Vector2D* ConstructVector2D(Vector2D* vector, double xx, double yy)
    {
        double* components = (double*)vector;
        components[0] = xx;
        components[1] = yy;
        return vector;
    }

    public static unsafe double Length(Vector2D* vector)
    {
        double* components = (double*)vector;
        double x = components[0];
        double y = components[1];
        return System.Math.Sqrt(x * x + y * y);
    }

    /// <summary>
    /// Scales the vector to unit length and returns the length it had before. For example, (3,4)
    /// returns 5 and becomes (0.6,0.8).
    /// </summary>
    public static unsafe double Normalize(Vector2D* vector)
    {
        double* components = (double*)vector;
        double x = components[0];
        double y = components[1];
        double length = System.Math.Sqrt(x * x + y * y);
        // A length under 1e-16 leaves the vector untouched instead of dividing by near zero, and
        // the call returns that tiny length.
        if (!(System.Math.Abs(length) < 1.0E-16))
        {
            double inverse = 1.0 / length;
            components[0] = inverse * components[0];
            components[1] = inverse * components[1];
        }

        return length;
    }

    public static unsafe Vector2D* Assign(Vector2D* target, Vector2D* v)
    {
        double* left = (double*)target;
        double* right = (double*)v;
        left[0] = right[0];
        left[1] = right[1];
        return target;
    }

    public static unsafe Vector2D* Add(Vector2D* target, Vector2D* v)
    {
        double* left = (double*)target;
        double* right = (double*)v;
        left[0] = right[0] + left[0];
        left[1] = right[1] + left[1];
        return target;
    }

    public static unsafe Vector2D* Subtract(Vector2D* target, Vector2D* v)
    {
        double* left = (double*)target;
        double* right = (double*)v;
        left[0] = left[0] - right[0];
        left[1] = left[1] - right[1];
        return target;
    }

    public static unsafe Vector2D* Scale(Vector2D* target, double u)
    {
        double* components = (double*)target;
        components[0] = components[0] * u;
        components[1] = components[1] * u;
        return target;
    }

    /// <summary>
    /// A divisor under 1e-16 in magnitude leaves target unchanged. Otherwise the method multiplies
    /// by the reciprocal.
    /// </summary>
    public static unsafe Vector2D* Divide(Vector2D* target, double u)
    {
        if (!(System.Math.Abs(u) < 1.0E-16))
        {
            double* components = (double*)target;
            double inverse = 1.0 / u;
            components[0] = inverse * components[0];
            components[1] = components[1] * inverse;
        }

        return target;
    }

    public static unsafe double Dot(Vector2D* lv, Vector2D* rv)
    {
        double* left = (double*)lv;
        double* right = (double*)rv;
        return left[1] * right[1] + left[0] * right[0];
    }

    /// <summary>
    /// Intersects the infinite lines through v1–v2 and v3–v4, not the segments. It returns false
    /// and leaves result untouched when the lines are parallel or nearly so.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool Intersect(Vector2D* result, Vector2D* v1, Vector2D* v2, Vector2D* v3, Vector2D* v4)
    {
        double* p1 = (double*)v1;
        double* p2 = (double*)v2;
        double* p3 = (double*)v3;
        double* p4 = (double*)v4;
        double denominator = (p1[0] - p2[0]) * (p4[1] - p3[1]) - (p3[0] - p4[0]) * (p2[1] - p1[1]);
        if (System.Math.Abs(denominator) < 1.0E-16)
        {
            return false;
        }

        // These are the 2D cross products x1*y2 - y1*x2 and x3*y4 - y3*x4. For example, lines
        // (0,0)-(2,2) and (0,2)-(2,0) give a denominator of 8, cross12 = 0 and cross34 = -4, so
        // the point is (8/8, 8/8) = (1,1).
        double cross12 = p2[1] * p1[0] - p2[0] * p1[1];
        double cross34 = p3[0] * p4[1] - p3[1] * p4[0];
        double inverse = 1.0 / denominator;
        double* point = (double*)result;
        point[0] = ((p4[0] - p3[0]) * cross12 - (p2[0] - p1[0]) * cross34) * inverse;
        point[1] = ((p4[1] - p3[1]) * cross12 - (p2[1] - p1[1]) * cross34) * inverse;
        return true;
    }

    /// <summary>
    /// Returns a.x*v.y - a.y*v.x, the z value of the 3D cross product. It is positive when v lies
    /// counterclockwise of a.
    /// </summary>
    public static unsafe double Cross(Vector2D* a, Vector2D* v)
    {
        double* left = (double*)a;
        double* right = (double*)v;
        return right[1] * left[0] - left[1] * right[0];
    }

    public static unsafe Vector3D* Assign(Vector3D* target, Vector3D* v)
    {
        double* left = (double*)target;
        double* right = (double*)v;
        left[0] = right[0];
        left[1] = right[1];
        left[2] = right[2];
        return target;
    }

    public static unsafe Vector3D* Add(Vector3D* target, Vector3D* v)
    {
        double* left = (double*)target;
        double* right = (double*)v;
        left[0] = right[0] + left[0];
        left[1] = right[1] + left[1];
        left[2] = right[2] + left[2];
        return target;
    }

    public static unsafe Vector3D* Subtract(Vector3D* target, Vector3D* v)
    {
        double* left = (double*)target;
        double* right = (double*)v;
        left[0] = left[0] - right[0];
        left[1] = left[1] - right[1];
        left[2] = left[2] - right[2];
        return target;
    }

    public static unsafe Vector3D* Scale(Vector3D* target, double u)
    {
        double* components = (double*)target;
        components[0] = components[0] * u;
        components[1] = components[1] * u;
        components[2] = components[2] * u;
        return target;
    }

    /// <summary>
    /// Applies the same near-zero guard as the 2D Divide, so a tiny divisor leaves all three
    /// components unchanged.
    /// </summary>
    public static unsafe Vector3D* Divide(Vector3D* target, double u)
    {
        if (!(System.Math.Abs(u) < 1.0E-16))
        {
            double* components = (double*)target;
            double inverse = 1.0 / u;
            components[0] = inverse * components[0];
            components[1] = components[1] * inverse;
            components[2] = components[2] * inverse;
        }

        return target;
    }

    /// <summary>
    /// Replaces target with target × v. For example, (1,0,0) × (0,1,0) becomes (0,0,1).
    /// </summary>
    public static unsafe Vector3D* Cross(Vector3D* target, Vector3D* v)
    {
        double* left = (double*)target;
        double* right = (double*)v;
        // The new y and z go into temporaries first because writing the new x would otherwise
        // corrupt the inputs they read.
        double newY = right[0] * left[2] - right[2] * left[0];
        double newZ = right[1] * left[0] - left[1] * right[0];
        left[0] = right[2] * left[1] - right[1] * left[2];
        left[1] = newY;
        left[2] = newZ;
        return target;
    }

    /// <summary>
    /// Sums the products of matching components, so perpendicular vectors give 0.
    /// </summary>
    public static unsafe double Dot(Vector3D* lv, Vector3D* rv)
    {
        double* left = (double*)lv;
        double* right = (double*)rv;
        return left[2] * right[2] + left[1] * right[1] + left[0] * right[0];
    }
}
