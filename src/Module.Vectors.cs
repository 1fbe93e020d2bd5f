/*
 * Implements assign, copy, fill, construct and destroy operations for vectors of bytes and for
 * vectors of byte vectors, plus 3-component float vector math, erosion and dilation setters and
 * small PLY file accessors. Every vector here is read as a raw block holding a first pointer at
 * offset 4, a last pointer at offset 8 and an end-of-storage pointer at offset 12, each stored as
 * a 32-bit int, so one vector occupies 16 bytes. Assignment picks one of three paths by comparing
 * the source count with the target's size and capacity. Each vector-releasing helper frees
 * storage, then zeroes all three pointers so the vector reads as empty.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module
{
    /// <summary>
    /// Makes target hold copies of _Right's 16-byte vector elements, reusing target's storage when
    /// it is large enough and reallocating only when the count exceeds capacity. Returns target.
    /// </summary>
    public static unsafe std.vector_vector_uchar* AssignRows(std.vector_vector_uchar* target, std.vector_vector_uchar* _Right)
    {
        // Self-assignment returns early; otherwise the shrink path below would copy each element
        // onto itself.
        if (target == _Right)
        {
            return target;
        }
        std.vector_uchar* sourceFirst = (std.vector_uchar*)*(int*)((nint)_Right + 4);
        std.vector_uchar* sourceLast = (std.vector_uchar*)*(int*)((nint)_Right + 8);
        // The byte span is shifted right by 4 to divide by the 16-byte element size, so a 48-byte
        // span gives 3 elements; a null first pointer counts as 0.
        int count = sourceFirst == null ? 0 : (int)((nint)sourceLast - (nint)sourceFirst) >> 4;
        if (count == 0)
        {
            // An empty source releases target's storage entirely instead of keeping the old
            // capacity.
            ClearRows(target);
            return target;
        }
        std.vector_uchar* targetFirst = (std.vector_uchar*)*(int*)((nint)target + 4);
        std.vector_uchar* targetLast = (std.vector_uchar*)*(int*)((nint)target + 8);
        int size = targetFirst == null ? 0 : (int)((nint)targetLast - (nint)targetFirst) >> 4;
        // Fits within the current size: e.g. size 5 and count 3 assigns three elements, destroys
        // elements 3 and 4, then moves last to first + 48.
        if ((uint)count <= (uint)size)
        {
            std.vector_uchar* newLast = CopyByteVectors(sourceFirst, sourceLast, targetFirst, default(std._Nonscalar_ptr_iterator_tag));
            DestroyByteVectors(newLast, targetLast, (std.allocator_vector_uchar*)target, default(std._Nonscalar_ptr_iterator_tag));
            *(int*)((nint)target + 8) = (int)(std.vector_uchar*)((nint)targetFirst + count * 16);
            return target;
        }
        // Capacity is the distance from first to the end-of-storage pointer at offset 12, again in
        // 16-byte units.
        int capacity = targetFirst == null ? 0 : (int)((nint)(*(int*)((nint)target + 12)) - (nint)targetFirst) >> 4;
        // Fits within capacity but not size: e.g. size 2, count 5, capacity 8 assigns over the 2
        // live elements, then constructs the other 3 in raw memory starting at the old last.
        if ((uint)count <= (uint)capacity)
        {
            // middle is the source position matching the target's current size, splitting the
            // range into assigned and newly constructed parts.
            std.vector_uchar* middle = (std.vector_uchar*)((nint)sourceFirst + (nint)(VectorSize(target) * 16u));
            CopyByteVectors(sourceFirst, middle, targetFirst, default(std._Nonscalar_ptr_iterator_tag));
            *(int*)((nint)target + 8) = (int)UninitializedCopyByteVectors(middle, sourceLast, targetLast, (std.allocator_vector_uchar*)target, default(std._Nonscalar_ptr_iterator_tag));
            return target;
        }
        // Capacity is too small, so the old elements are destroyed and their buffer freed before
        // new storage is requested.
        if (targetFirst != null)
        {
            DestroyByteVectors(targetFirst, targetLast, (std.allocator_vector_uchar*)target, default(std._Nonscalar_ptr_iterator_tag));
            delete(targetFirst);
        }
        // New storage is sized from _Right; last is set from the end returned by the raw copy into
        // that storage.
        if (AllocateStorage(target, VectorSize(_Right)))
        {
            std.vector_uchar* newFirst = (std.vector_uchar*)*(int*)((nint)target + 4);
            *(int*)((nint)target + 8) = (int)UninitializedCopyByteVectors(sourceFirst, sourceLast, newFirst, (std.allocator_vector_uchar*)target, default(std._Nonscalar_ptr_iterator_tag));
        }
        return target;
    }

    /// <summary>
    /// Byte-vector counterpart of AssignRows with the same three paths, measured in bytes; no
    /// per-element destruction is needed because bytes hold no resources.
    /// </summary>
    public static unsafe std.vector_uchar* AssignBytes(std.vector_uchar* target, std.vector_uchar* _Right)
    {
        if (target == _Right)
        {
            return target;
        }
        byte* sourceFirst = (byte*)*(int*)((nint)_Right + 4);
        byte* sourceLast = (byte*)*(int*)((nint)_Right + 8);
        // Count is the raw byte span, 0 when the first pointer is null.
        int count = sourceFirst == null ? 0 : (int)((nint)sourceLast - (nint)sourceFirst);
        if (count == 0)
        {
            ClearBytes(target);
            return target;
        }
        byte* targetFirst = (byte*)*(int*)((nint)target + 4);
        byte* targetLast = (byte*)*(int*)((nint)target + 8);
        int size = targetFirst == null ? 0 : (int)((nint)targetLast - (nint)targetFirst);
        if ((uint)count <= (uint)size)
        {
            // Shrinking or same size: the source bytes overwrite the front and last moves to first
            // + count, leaving the tail bytes unused but allocated.
            CopyBytes(sourceFirst, sourceLast, targetFirst, default(std._Scalar_ptr_iterator_tag));
            *(int*)((nint)target + 8) = (int)targetFirst + count;
            return target;
        }
        int capacity = targetFirst == null ? 0 : (int)((nint)(*(int*)((nint)target + 12)) - (nint)targetFirst);
        if ((uint)count <= (uint)capacity)
        {
            // middle splits the source at the target's current size, e.g. size 3 and count 10
            // overwrites 3 bytes and appends 7.
            byte* middle = sourceFirst + VectorSize(target);
            CopyBytes(sourceFirst, middle, targetFirst, default(std._Scalar_ptr_iterator_tag));
            *(int*)((nint)target + 8) = (int)UninitializedCopyBytes(middle, sourceLast, targetLast, (std.allocator_uchar*)target, default(std._Scalar_ptr_iterator_tag));
            return target;
        }
        if (targetFirst != null)
        {
            // Only the buffer is freed; the pointers are refreshed by AllocateStorage on the next
            // line.
            delete(targetFirst);
        }
        if (AllocateStorage(target, VectorSize(_Right)))
        {
            byte* newFirst = (byte*)*(int*)((nint)target + 4);
            *(int*)((nint)target + 8) = (int)UninitializedCopyBytes(sourceFirst, sourceLast, newFirst, (std.allocator_uchar*)target, default(std._Scalar_ptr_iterator_tag));
        }
        return target;
    }

    /// <summary>
    /// Destroys every inner byte vector, frees the element buffer, then zeroes first, last and end
    /// so later size checks see 0.
    /// </summary>
    public static unsafe void ClearRows(std.vector_vector_uchar* rows)
    {
        std.vector_uchar* first = (std.vector_uchar*)*(int*)((nint)rows + 4);
        if (first != null)
        {
            DestroyByteVectors(first, (std.vector_uchar*)*(int*)((nint)rows + 8), (std.allocator_vector_uchar*)rows, default(std._Nonscalar_ptr_iterator_tag));
            delete(first);
        }
        *(int*)((nint)rows + 4) = 0;
        *(int*)((nint)rows + 8) = 0;
        *(int*)((nint)rows + 12) = 0;
    }

    public static unsafe void ClearBytes(std.vector_uchar* bytes)
    {
        byte* first = (byte*)*(int*)((nint)bytes + 4);
        if (first != null)
        {
            delete(first);
        }
        *(int*)((nint)bytes + 4) = 0;
        *(int*)((nint)bytes + 8) = 0;
        *(int*)((nint)bytes + 12) = 0;
    }

    /// <summary>
    /// Copies with memmove, so overlapping ranges are handled, and returns the end of the written
    /// range; e.g. 4 bytes to p returns p + 4.
    /// </summary>
    public static unsafe byte* CopyBytes(byte* _First, byte* _Last, byte* _Dest, std._Scalar_ptr_iterator_tag category)
    {
        int count = (int)((nint)_Last - (nint)_First);
        return (byte*)memmove(_Dest, _First, (uint)count) + count;
    }

    /// <summary>
    /// Forwards to the scalar-tagged overload, which copies with memmove.
    /// </summary>
    public static unsafe byte* UninitializedCopyBytes(byte* _First, byte* _Last, byte* _Dest, std.allocator_uchar* _Al)
    {
        return UninitializedCopyBytes(_First, _Last, _Dest, _Al, default(std._Scalar_ptr_iterator_tag));
    }

    /// <summary>
    /// _Dest is the end of the destination: 4 bytes ending at p are written to p-4 through p-1, and
    /// the start p-4 is returned.
    /// </summary>
    public static unsafe byte* CopyBytesBackward(byte* _First, byte* _Last, byte* _Dest, std._Scalar_ptr_iterator_tag category)
    {
        int count = (int)((nint)_Last - (nint)_First);
        return (byte*)memmove(_Dest - count, _First, (uint)count);
    }

    /// <summary>
    /// Returns only a tag value used to pick the element-wise overloads; the pointers are not read.
    /// </summary>
    public static unsafe std._Nonscalar_ptr_iterator_tag RowsPointerCategory(std.vector_vector_uchar** first, std.vector_vector_uchar** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Assigns elements one by one in forward order, stepping both pointers by 16 bytes, and
    /// returns one past the last assigned destination element.
    /// </summary>
    public static unsafe std.vector_vector_uchar* CopyRows(std.vector_vector_uchar* _First, std.vector_vector_uchar* _Last, std.vector_vector_uchar* _Dest, std._Nonscalar_ptr_iterator_tag category)
    {
        while (_First != _Last)
        {
            AssignRows(_Dest, _First);
            _Dest = (std.vector_vector_uchar*)((nint)_Dest + 16);
            _First = (std.vector_vector_uchar*)((nint)_First + 16);
        }
        return _Dest;
    }

    /// <summary>
    /// For each 16-byte element, destroys its inner vectors, frees its buffer and zeroes its three
    /// pointers; the allocator and tag are not used.
    /// </summary>
    public static unsafe void DestroyRows(std.vector_vector_uchar* _First, std.vector_vector_uchar* _Last, std.allocator_vector_vector_uchar* _Al, std._Nonscalar_ptr_iterator_tag category)
    {
        for (; _First != _Last; _First = (std.vector_vector_uchar*)((nint)_First + 16))
        {
            std.vector_uchar* first = (std.vector_uchar*)*(int*)((nint)_First + 4);
            if (first != null)
            {
                DestroyByteVectors(first, (std.vector_uchar*)*(int*)((nint)_First + 8), (std.allocator_vector_uchar*)_First, default(std._Nonscalar_ptr_iterator_tag));
                delete(first);
            }
            *(int*)((nint)_First + 4) = 0;
            *(int*)((nint)_First + 8) = 0;
            *(int*)((nint)_First + 12) = 0;
        }
    }

    public static unsafe std.vector_vector_uchar* UninitializedCopyRows(std.vector_vector_uchar* _First, std.vector_vector_uchar* _Last, std.vector_vector_uchar* _Dest, std.allocator_vector_vector_uchar* _Al)
    {
        return UninitializedCopyRows(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
    }

    /// <summary>
    /// Steps both pointers back before each assignment, so _Dest is the end of the destination
    /// range; the start of the written range is returned. Working from the end keeps overlapping
    /// ranges correct when the destination lies after the source.
    /// </summary>
    public static unsafe std.vector_vector_uchar* CopyRowsBackward(std.vector_vector_uchar* _First, std.vector_vector_uchar* _Last, std.vector_vector_uchar* _Dest, std._Nonscalar_ptr_iterator_tag category)
    {
        while (_Last != _First)
        {
            _Last = (std.vector_vector_uchar*)((nint)_Last - 16);
            _Dest = (std.vector_vector_uchar*)((nint)_Dest - 16);
            AssignRows(_Dest, _Last);
        }
        return _Dest;
    }

    public static unsafe std._Nonscalar_ptr_iterator_tag ByteVectorsPointerCategory(std.vector_uchar** first, std.vector_uchar** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Forward element-wise assignment through AssignBytes; returns the destination position after
    /// the last copied vector.
    /// </summary>
    public static unsafe std.vector_uchar* CopyByteVectors(std.vector_uchar* _First, std.vector_uchar* _Last, std.vector_uchar* _Dest, std._Nonscalar_ptr_iterator_tag category)
    {
        while (_First != _Last)
        {
            AssignBytes(_Dest, _First);
            _Dest = (std.vector_uchar*)((nint)_Dest + 16);
            _First = (std.vector_uchar*)((nint)_First + 16);
        }
        return _Dest;
    }

    public static unsafe std.vector_uchar* UninitializedCopyByteVectors(std.vector_uchar* _First, std.vector_uchar* _Last, std.vector_uchar* _Dest, std.allocator_vector_uchar* _Al)
    {
        return UninitializedCopyByteVectors(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
    }

    /// <summary>
    /// Backward version of CopyByteVectors, returning the first written destination element.
    /// </summary>
    public static unsafe std.vector_uchar* CopyByteVectorsBackward(std.vector_uchar* _First, std.vector_uchar* _Last, std.vector_uchar* _Dest, std._Nonscalar_ptr_iterator_tag category)
    {
        while (_Last != _First)
        {
            _Last = (std.vector_uchar*)((nint)_Last - 16);
            _Dest = (std.vector_uchar*)((nint)_Dest - 16);
            AssignBytes(_Dest, _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Bytes need no destruction, so the range is left untouched.
    /// </summary>
    public static unsafe void DestroyBytes(byte* _First, byte* _Last, std.allocator_uchar* _Al, std._Scalar_ptr_iterator_tag category)
    {
    }

    /// <summary>
    /// Writes *_Val into _Count consecutive bytes, reading _Val on each pass; a count of 0 writes
    /// nothing.
    /// </summary>
    public static unsafe void UninitializedFillBytes(byte* _First, uint _Count, byte* _Val, std.allocator_uchar* allocator, std._Scalar_ptr_iterator_tag category)
    {
        byte* current = _First;
        for (uint remaining = _Count; remaining > 0u; remaining--)
        {
            *current = *_Val;
            current++;
        }
    }

    public static unsafe std.vector_uchar* UninitializedCopyFromRows(std.vector_vector_uchar.const_iterator _First, std.vector_vector_uchar.const_iterator _Last, std.vector_uchar* _Dest, std.allocator_vector_uchar* _Al)
    {
        return UninitializedCopyFromRows(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
    }

    /// <summary>
    /// Frees each byte vector's buffer when present and zeroes its three pointers, stepping 16
    /// bytes per element.
    /// </summary>
    public static unsafe void DestroyByteVectors(std.vector_uchar* _First, std.vector_uchar* _Last, std.allocator_vector_uchar* _Al, std._Nonscalar_ptr_iterator_tag category)
    {
        for (; _First != _Last; _First = (std.vector_uchar*)((nint)_First + 16))
        {
            byte* data = (byte*)*(int*)((nint)_First + 4);
            if (data != null)
            {
                delete(data);
            }
            *(int*)((nint)_First + 4) = 0;
            *(int*)((nint)_First + 8) = 0;
            *(int*)((nint)_First + 12) = 0;
        }
    }

    public static unsafe byte* UninitializedCopyFromBytes(std.vector_uchar.const_iterator _First, std.vector_uchar.const_iterator _Last, byte* _Dest, std.allocator_uchar* _Al)
    {
        return UninitializedCopyFromBytes(_First, _Last, _Dest, _Al, default(std._Nonscalar_ptr_iterator_tag));
    }

    /// <summary>
    /// The allocator argument is unused; construction goes straight to ConstructRowAt.
    /// </summary>
    public static unsafe void ConstructRow(std.allocator_vector_vector_uchar* allocator, std.vector_vector_uchar* _Ptr, std.vector_vector_uchar* _Val)
    {
        ConstructRowAt(_Ptr, _Val);
    }

    /// <summary>
    /// Releases one element's contents the same way DestroyRows does for a single element.
    /// </summary>
    public static unsafe void DestroyRow(std.allocator_vector_vector_uchar* allocator, std.vector_vector_uchar* _Ptr)
    {
        std.vector_uchar* first = (std.vector_uchar*)*(int*)((nint)_Ptr + 4);
        if (first != null)
        {
            DestroyByteVectors(first, (std.vector_uchar*)*(int*)((nint)_Ptr + 8), (std.allocator_vector_uchar*)_Ptr, default(std._Nonscalar_ptr_iterator_tag));
            delete(first);
        }
        *(int*)((nint)_Ptr + 4) = 0;
        *(int*)((nint)_Ptr + 8) = 0;
        *(int*)((nint)_Ptr + 12) = 0;
    }

    public static unsafe void ConstructByteVector(std.allocator_vector_uchar* allocator, std.vector_uchar* _Ptr, std.vector_uchar* _Val)
    {
        ConstructByteVectorAt(_Ptr, _Val);
    }

    public static unsafe void DestroyByteVector(std.allocator_vector_uchar* allocator, std.vector_uchar* _Ptr)
    {
        byte* data = (byte*)*(int*)((nint)_Ptr + 4);
        if (data != null)
        {
            delete(data);
        }
        *(int*)((nint)_Ptr + 4) = 0;
        *(int*)((nint)_Ptr + 8) = 0;
        *(int*)((nint)_Ptr + 12) = 0;
    }

    /// <summary>
    /// Returns the end of the copied range, so callers can store it directly as a vector's new last
    /// pointer.
    /// </summary>
    public static unsafe byte* UninitializedCopyBytes(byte* _First, byte* _Last, byte* _Dest, std.allocator_uchar* allocator, std._Scalar_ptr_iterator_tag category)
    {
        uint count = (uint)(int)((nint)_Last - (nint)_First);
        return (byte*)memmove(_Dest, _First, count) + count;
    }

    /// <summary>
    /// Same fill loop as UninitializedFillBytes but without an allocator or tag.
    /// </summary>
    public static unsafe void FillBytes(byte* _First, uint _Count, byte* _Val)
    {
        for (uint remaining = _Count; remaining > 0u; remaining--)
        {
            *_First = *_Val;
            _First++;
        }
    }

    /// <summary>
    /// Tag-only helper; neither pointer is dereferenced.
    /// </summary>
    public static unsafe std._Nonscalar_ptr_iterator_tag RowIteratorCategory(std.vector_vector_uchar.const_iterator* first, std.vector_uchar** dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    public static unsafe std._Nonscalar_ptr_iterator_tag ByteIteratorCategory(std.vector_uchar.const_iterator* first, byte** dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    public static unsafe void ConstructRowAt(std.vector_vector_uchar* _Ptr, std.vector_vector_uchar* _Val)
    {
        // constructed stays false only when Construct throws, which lets the finally block tell
        // failure from success.
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                Construct(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            // The paired delete runs only if Construct threw. A null _Ptr skips construction and
            // still counts as constructed.
            if (!constructed)
            {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    public static unsafe void DestroyRowAt(std.vector_vector_uchar* _Ptr)
    {
        std.vector_uchar* first = (std.vector_uchar*)*(int*)((nint)_Ptr + 4);
        if (first != null)
        {
            DestroyByteVectors(first, (std.vector_uchar*)*(int*)((nint)_Ptr + 8), (std.allocator_vector_uchar*)_Ptr, default(std._Nonscalar_ptr_iterator_tag));
            delete(first);
        }
        *(int*)((nint)_Ptr + 4) = 0;
        *(int*)((nint)_Ptr + 8) = 0;
        *(int*)((nint)_Ptr + 12) = 0;
    }

    /// <summary>
    /// Same guarded construction as ConstructRowAt for a byte vector.
    /// </summary>
    public static unsafe void ConstructByteVectorAt(std.vector_uchar* _Ptr, std.vector_uchar* _Val)
    {
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                Construct(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Frees the buffer if any and zeroes the pointers; the object's own memory is left alone.
    /// </summary>
    public static unsafe void DestroyByteVectorAt(std.vector_uchar* _Ptr)
    {
        byte* data = (byte*)*(int*)((nint)_Ptr + 4);
        if (data != null)
        {
            delete(data);
        }
        *(int*)((nint)_Ptr + 4) = 0;
        *(int*)((nint)_Ptr + 8) = 0;
        *(int*)((nint)_Ptr + 12) = 0;
    }

    /// <summary>
    /// Releases the contents as ClearRows does; bit 0 of flags also frees the object itself, and
    /// the returned pointer is then no longer valid.
    /// </summary>
    public static unsafe void* DeleteRows(std.vector_vector_uchar* rows, uint flags)
    {
        std.vector_uchar* first = (std.vector_uchar*)*(int*)((nint)rows + 4);
        if (first != null)
        {
            DestroyByteVectors(first, (std.vector_uchar*)*(int*)((nint)rows + 8), (std.allocator_vector_uchar*)rows, default(std._Nonscalar_ptr_iterator_tag));
            delete(first);
        }
        *(int*)((nint)rows + 4) = 0;
        *(int*)((nint)rows + 8) = 0;
        *(int*)((nint)rows + 12) = 0;
        if ((flags & 1u) != 0u)
        {
            delete((void*)rows);
        }
        return rows;
    }

    /// <summary>
    /// Byte-vector form of DeleteRows: flag bit 0 controls whether the object's own memory is freed
    /// after its buffer.
    /// </summary>
    public static unsafe void* DeleteByteVector(std.vector_uchar* bytes, uint flags)
    {
        byte* data = (byte*)*(int*)((nint)bytes + 4);
        if (data != null)
        {
            delete(data);
        }
        *(int*)((nint)bytes + 4) = 0;
        *(int*)((nint)bytes + 8) = 0;
        *(int*)((nint)bytes + 12) = 0;
        if ((flags & 1u) != 0u)
        {
            delete((void*)bytes);
        }
        return bytes;
    }

    /// <summary>
    /// Copies one byte into _Ptr; a null _Ptr writes nothing.
    /// </summary>
    public static unsafe void ConstructByte(std.allocator_uchar* allocator, byte* _Ptr, byte* _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    public static unsafe void DestroyByte(std.allocator_uchar* allocator, byte* _Ptr)
    {
    }

    /// <summary>
    /// Moves the pointer held at offset 0 of the iterator forward by one 16-byte element and
    /// returns the same iterator.
    /// </summary>
    public static unsafe std.vector_vector_uchar.const_iterator* AdvanceRowIterator(std.vector_vector_uchar.const_iterator* iterator)
    {
        *(int*)iterator += 16;
        return iterator;
    }

    /// <summary>
    /// Moves the stored pointer forward by one byte.
    /// </summary>
    public static unsafe std.vector_uchar.const_iterator* AdvanceByteIterator(std.vector_uchar.const_iterator* iterator)
    {
        *(int*)iterator += 1;
        return iterator;
    }

    public static unsafe void ConstructByteAt(byte* _Ptr, byte* _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    public static unsafe void DestroyByteAt(byte* _Ptr)
    {
    }

    /// <summary>
    /// Stores the two times at offsets 456 and 460 before running the passes, because ErodeSurface
    /// and DilateSurface are called right after; erosion runs before dilation.
    /// </summary>
    public static unsafe void SetFirstErosionDilation(CellComplex* complex, int erosionTime, int dilationTime)
    {
        *(int*)((nint)complex + 456) = erosionTime;
        *(int*)((nint)complex + 460) = dilationTime;
        ErodeSurface(complex);
        DilateSurface(complex);
    }

    /// <summary>
    /// Stores times at offsets 464 and 468, then erodes curves and dilates them, in that order.
    /// </summary>
    public static unsafe void SetSecondErosionDilation(CellComplex* complex, int erosionTime, int dilationTime)
    {
        *(int*)((nint)complex + 464) = erosionTime;
        *(int*)((nint)complex + 468) = dilationTime;
        ErodeCurves(complex);
        DilateCurves(complex);
    }

    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool IsEmpty(std.eh* container)
    {
        // Reports empty when the int at offset 8 of the container is zero.
        return *(int*)((nint)container + 8) == 0;
    }

    public static unsafe void HandleVersion(CellComplex* complex, int versionNo)
    {
        // Only version 0 triggers processing; any other value leaves the complex unchanged.
        if (versionNo == 0)
        {
            ProcessAllDirections(complex);
        }
    }

    /// <summary>
    /// Computes the absolute value in double and narrows back to float.
    /// </summary>
    public static float fabsf(float _X)
    {
        return (float)Math.Abs((double)_X);
    }

    public static float abs(float _X)
    {
        return (float)Math.Abs((double)_X);
    }

    public static unsafe void ProcessAllDirections(CellComplex* complex)
    {
        // VoxelizeAlongAxis runs for direction indices 0, 1 and 2, in that order.
        for (int direction = 0; direction < 3; direction++)
        {
            VoxelizeAlongAxis(complex, direction);
        }
    }

    /// <summary>
    /// Passes 0 as the fill value for any elements added by growth.
    /// </summary>
    public static unsafe void Resize(std.vector_int* vector, uint _Newsize)
    {
        Resize(vector, _Newsize, 0);
    }

    [SpecialName]
    public static unsafe std.vector_int* ConstructFromRange(std.vector_int* vector, int _First, int _Last)
    {
        // The int iterator tag selects the overload for integer arguments; the vector is returned
        // for chaining.
        ConstructFromRange(vector, _First, _Last, default(std._Int_iterator_tag));
        return vector;
    }

    public static unsafe std._Int_iterator_tag IntIteratorCategory(int* value)
    {
        return default(std._Int_iterator_tag);
    }

    /// <summary>
    /// Delegates to PowInt's repeated-squaring loop.
    /// </summary>
    public static float pow(float _X, int _Y)
    {
        return PowInt(_X, _Y);
    }

    /// <summary>
    /// Returns 1, 0 or -1; -0f equals 0f and gives 0, while NaN fails both tests and gives -1.
    /// </summary>
    public static int Sign(float val)
    {
        if (val > 0f)
        {
            return 1;
        }
        if (val == 0f)
        {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// endpt = pt + t * dir, e.g. pt (1,0,0), dir (0,1,0), t 2 gives (1,2,0); each component reads
    /// only its own index, so endpt may be the same array as pt or dir.
    /// </summary>
    public static unsafe void PointAlongDirection(float* pt, float* dir, float t, float* endpt)
    {
        for (int i = 0; i < 3; i++)
        {
            endpt[i] = dir[i] * t + pt[i];
        }
    }

    /// <summary>
    /// The test is strict, so a difference exactly equal to toler returns false.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool NearlyEqual(float first, float second, float toler)
    {
        if ((float)Math.Abs((double)(first - second)) < toler)
        {
            return true;
        }
        return false;
    }

    public static float Magnitude(float x, float y, float z)
    {
        return (float)Math.Sqrt((double)(x * x + y * y + z * z));
    }

    public static unsafe float Dot(float* vec1, float* vec2)
    {
        float sum = 0f;
        for (int i = 0; i < 3; i++)
        {
            sum = vec1[i] * vec2[i] + sum;
        }
        return sum;
    }

    /// <summary>
    /// vec = pt2 - pt1, the vector pointing from pt1 to pt2.
    /// </summary>
    public static unsafe void Difference(float* pt1, float* pt2, float* vec)
    {
        for (int i = 0; i < 3; i++)
        {
            vec[i] = pt2[i] - pt1[i];
        }
    }

    public static unsafe void Negate(float* vec)
    {
        for (int i = 0; i < 3; i++)
        {
            vec[i] = -vec[i];
        }
    }

    /// <summary>
    /// ratio 0 gives pt1 and 1 gives pt2; 0.25 between (0,0,0) and (4,0,0) gives (1,0,0). ratio is
    /// not clamped, so values outside 0 to 1 extrapolate.
    /// </summary>
    public static unsafe void Interpolate(float* pt1, float* pt2, float ratio, float* pt)
    {
        float rest = 1f - ratio;
        for (int i = 0; i < 3; i++)
        {
            pt[i] = pt1[i] * rest + pt2[i] * ratio;
        }
    }

    public static unsafe void Add(float* ept, float* vec, float* resultpt)
    {
        for (int i = 0; i < 3; i++)
        {
            resultpt[i] = ept[i] + vec[i];
        }
    }

    public static unsafe float Distance(float* pt1, float* pt2)
    {
        float sum = 0f;
        for (int i = 0; i < 3; i++)
        {
            float diff = pt2[i] - pt1[i];
            sum = diff * diff + sum;
        }
        return (float)Math.Sqrt((double)sum);
    }

    public static unsafe float Length(float* vec)
    {
        float sum = 0f;
        for (int i = 0; i < 3; i++)
        {
            float component = vec[i];
            sum = component * component + sum;
        }
        return (float)Math.Sqrt((double)sum);
    }

    /// <summary>
    /// A zero-length input makes the reciprocal infinite, and the result components become infinity
    /// or NaN; svec and dvec may be the same array since the length is taken first.
    /// </summary>
    public static unsafe void Normalize(float* svec, float* dvec)
    {
        float inverse = 1f / Length(svec);
        for (int i = 0; i < 3; i++)
        {
            dvec[i] = svec[i] * inverse;
        }
    }

    public static unsafe void Normalize(float* vec)
    {
        float inverse = 1f / Length(vec);
        for (int i = 0; i < 3; i++)
        {
            vec[i] = vec[i] * inverse;
        }
    }

    public static unsafe void Midpoint(float* p1, float* p2, float* center)
    {
        for (int i = 0; i < 3; i++)
        {
            center[i] = (p1[i] + p2[i]) * 0.5f;
        }
    }

    /// <summary>
    /// Moves pt so center becomes the origin, then divides by len: pt (3,4,5), center (1,0,1), len
    /// 2 gives (1,2,2).
    /// </summary>
    public static unsafe void NormalizeAboutCenter(float* pt, float* center, float len)
    {
        float inverse = 1f / len;
        for (int i = 0; i < 3; i++)
        {
            pt[i] = (pt[i] - center[i]) * inverse;
        }
    }

    /// <summary>
    /// Parallel inputs give a zero cross product, which Normalize turns into NaN components.
    /// </summary>
    public static unsafe void UnitCross(float* vec1, float* vec2, float* cp)
    {
        Cross(vec1, vec2, cp);
        Normalize(cp);
    }

    /// <summary>
    /// Standard cross product, e.g. (1,0,0) x (0,1,0) = (0,0,1). cp must not share storage with
    /// either input, because cp[0] is written before later lines read index 0 of the inputs.
    /// </summary>
    public static unsafe void Cross(float* vec1, float* vec2, float* cp)
    {
        cp[0] = vec2[2] * vec1[1] - vec1[2] * vec2[1];
        cp[1] = vec1[2] * vec2[0] - vec1[0] * vec2[2];
        cp[2] = vec1[0] * vec2[1] - vec2[0] * vec1[1];
    }

    /// <summary>
    /// dver holds dvernum packed xyz triples; the first triple is read unconditionally, so a
    /// dvernum of 0 or 1 returns the distance to that first point.
    /// </summary>
    public static unsafe float MinDistance(float* sver, float* dver, int dvernum)
    {
        float min = Distance(sver, dver);
        for (int i = 1; i < dvernum; i++)
        {
            float d = Distance(sver, dver + i * 3);
            if (d < min)
            {
                min = d;
            }
        }
        return min;
    }

    /// <summary>
    /// Multiplies each component by its own factor from ratio.
    /// </summary>
    public static unsafe void Scale(float* vec, float* ratio)
    {
        for (int i = 0; i < 3; i++)
        {
            vec[i] = ratio[i] * vec[i];
        }
    }

    public static unsafe void Scale(float* vec, float ratio)
    {
        for (int i = 0; i < 3; i++)
        {
            vec[i] = vec[i] * ratio;
        }
    }

    /// <summary>
    /// Binary exponentiation on the absolute exponent: x 2, y 5 (binary 101) multiplies result by
    /// 2, squares to 4 and then 16, multiplies by 16 to give 32. y 0 returns 1, and a negative y
    /// returns the reciprocal, so 2 to the -2 gives 0.25.
    /// </summary>
    public static float PowInt(float _X, int _Y)
    {
        uint exponent = _Y >= 0 ? (uint)_Y : (uint)(-_Y);
        float result = 1f;
        while (true)
        {
            if ((exponent & 1u) != 0u)
            {
                result = result * _X;
            }
            exponent = exponent >> 1;
            if (exponent == 0u)
            {
                break;
            }
            _X = _X * _X;
        }
        return _Y < 0 ? 1f / result : result;
    }

    /// <summary>
    /// The int at offset 4 selects the reader: 1 uses the ASCII reader, any other value the binary
    /// one.
    /// </summary>
    public static unsafe void ply_get_element(PlyFile* plyfile, void* elemPtr)
    {
        if (*(int*)((nint)plyfile + 4) == 1)
        {
            ascii_get_element(plyfile, (sbyte*)elemPtr);
        }
        else
        {
            binary_get_element(plyfile, (sbyte*)elemPtr);
        }
    }

    /// <summary>
    /// Returns the comment array stored at offset 24 and writes its count from offset 20; the array
    /// is not copied.
    /// </summary>
    public static unsafe sbyte** get_comments_ply(PlyFile* plyfile, int* numComments)
    {
        *numComments = *(int*)((nint)plyfile + 20);
        return (sbyte**)*(int*)((nint)plyfile + 24);
    }

    /// <summary>
    /// Same pattern as get_comments_ply using offsets 28 and 32.
    /// </summary>
    public static unsafe sbyte** get_obj_info_ply(PlyFile* plyfile, int* numObjInfo)
    {
        *numObjInfo = *(int*)((nint)plyfile + 28);
        return (sbyte**)*(int*)((nint)plyfile + 32);
    }

    /// <summary>
    /// Has no body, so nothing is released.
    /// </summary>
    public static unsafe void free_other_elements_ply(PlyOtherElems* otherElems)
    {
    }

    /// <summary>
    /// Closes the stream stored at offset 0, then frees the structure; plyfile must not be used
    /// afterwards.
    /// </summary>
    public static unsafe void ply_close(PlyFile* plyfile)
    {
        fclose((_iobuf*)*(int*)plyfile);
        free(plyfile);
    }

    /// <summary>
    /// A null plyfile leaves both outputs unchanged, so callers should initialize them.
    /// </summary>
    public static unsafe void get_info_ply(PlyFile* plyfile, float* version, int* fileType)
    {
        if (plyfile != null)
        {
            *version = *(float*)((nint)plyfile + 8);
            *fileType = *(int*)((nint)plyfile + 4);
        }
    }

    /// <summary>
    /// Returns 1 only when both strings have the same characters and length: "ab" against "abc"
    /// stops at the first terminator and then compares 0 with 'c', returning 0.
    /// </summary>
    public static unsafe int equal_strings(sbyte* first, sbyte* second)
    {
        while (*first != 0 && *second != 0)
        {
            if (*first != *second)
            {
                return 0;
            }
            first++;
            second++;
        }
        return *first == *second ? 1 : 0;
    }

    /// <summary>
    /// Skips the first 7 characters, then any spaces and tabs, and stores the rest of the line as a
    /// comment.
    /// </summary>
    public static unsafe void add_comment(PlyFile* plyfile, sbyte* line)
    {
        int index = 7;
        while (line[index] == ' ' || line[index] == '\t')
        {
            index++;
        }
        append_comment_ply(plyfile, line + index);
    }

    /// <summary>
    /// Skips the first 8 characters and following blanks, then stores the rest as object info.
    /// </summary>
    public static unsafe void add_obj_info(PlyFile* plyfile, sbyte* line)
    {
        int index = 8;
        while (line[index] == ' ' || line[index] == '\t')
        {
            index++;
        }
        append_obj_info_ply(plyfile, line + index);
    }
}
