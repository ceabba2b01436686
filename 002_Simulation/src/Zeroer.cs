/*
 * Static helpers that write zero through a reference to common primitive types, or clear part or
 * all of an array.
 */
using System;

static class Zeroer
{
    public static void Zero(ref byte data)
    {
        data = (byte)_zero;
        _zeroUsing = data;
    }

    public static void Zero(ref int data)
    {
        data = _zero;
        _zeroUsing = data;
    }

    public static void Zero(ref long data)
    {
        data = _zero;
        _zeroUsing = (int)data;
    }

    public static void Zero(ref char data)
    {
        data = (char)_zero;
        _zeroUsing = data;
    }

    public static void ClearArray(Array arr, int index, int length)
    {
        Array.Clear(arr, index, length);
    }

    public static void ClearArray(Array arr)
    {
        // Clears GetLength(0) elements from the start. That is the whole of a one-dimensional
        // array, but only 3 of the 12 elements of an int[3,4].
        ClearArray(arr, 0, arr.GetLength(0));
    }

    static int _zero;
    static int _zeroUsing;
}
