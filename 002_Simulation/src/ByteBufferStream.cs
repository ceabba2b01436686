/*
 * An in-memory byte stream over an array that is either owned and growable or a fixed window of a
 * caller's array. _position and _length are absolute indices into _buffer, and _origin marks the
 * window start, so the relative getters and setters subtract or add _origin. Writes extend
 * _length, zero any gap left by seeking past the end, and, for expandable streams, grow the array
 * through EnsureCapacity and SetCapacity. After Close or Dispose, members that check _isOpen
 * throw, and writes fail because _writable is cleared.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal sealed class ByteBufferStream: IDisposable
{
    byte[] _buffer;
    /// <summary>
    /// Absolute start of the usable window; 0 except for the window constructors.
    /// </summary>
    int _origin;
    int _position;
    int _length;
    /// <summary>
    /// Absolute end up to which the array may be used; for a window this is index + count, not
    /// buffer.Length.
    /// </summary>
    int _capacity;
    /// <summary>
    /// Only the capacity constructor sets this; SetCapacity throws while it is false, so wrapped
    /// arrays can never grow.
    /// </summary>
    bool _expandable;
    bool _writable;
    bool _isOpen;
    /// <summary>
    /// Lets Dispose do its work once; a second Close finds it set and does nothing.
    /// </summary>
    bool _isClosed;

    public ByteBufferStream() : this(0)
    {

    }

    /// <summary>
    /// The array starts zero-filled, with length and position at 0.
    /// </summary>
    public ByteBufferStream(int capacity)
    {
        if (capacity < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        _buffer = new byte[capacity];
        _capacity = capacity;
        _expandable = true;
        _writable = true;
        _origin = 0;
        _isOpen = true;
    }

    public ByteBufferStream(byte[] buffer) : this(buffer, true)
    {
    }

    /// <summary>
    /// Wraps the caller's array without copying it; every existing byte counts as content because
    /// _length is buffer.Length.
    /// </summary>
    public ByteBufferStream(byte[] buffer, bool writable)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        _buffer = buffer;
        _length = _capacity = buffer.Length;
        _writable = writable;
        _origin = 0;
        _isOpen = true;
    }

    public ByteBufferStream(byte[] buffer, int index, int count) : this(buffer, index, count, true)
    {
    }

    /// <summary>
    /// Example: index 4 and count 10 give _origin = _position = 4 and _length = _capacity = 14, so
    /// relative position 0 maps to byte 4.
    /// </summary>
    public ByteBufferStream(byte[] buffer, int index, int count, bool writable)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        // Rejects a window that runs past the array end, e.g. a 10-byte array with index 8 and
        // count 3.
        if (((int)(buffer.Length - index)) < count)
        {
            throw new ArgumentException();
        }
        _buffer = buffer;
        _position = _origin = index;
        _length = _capacity = index + count;
        _writable = writable;
        _expandable = false;
        _isOpen = true;
    }

    public bool CanRead()
    {
        return _isOpen;
    }

    public bool CanSeek()
    {
        return _isOpen;
    }

    public bool CanWrite()
    {
        return _writable;
    }

    public void Close()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    public void Dispose()
    {
        Close();
    }

    /// <summary>
    /// Only the disposing path clears the open, writable and expandable flags.
    /// </summary>
    void Dispose(bool disposing)
    {
        if (!_isClosed)
        {
            if (disposing)
            {
                _isOpen = false;
                _writable = false;
                _expandable = false;
            }
            _isClosed = true;
        }
    }

    /// <summary>
    /// Grows to at least value, but never below 256 bytes or below twice the current capacity. With
    /// capacity 300, a request for 310 allocates 600; with capacity 0, a request for 10 allocates
    /// 256. Returns true only when a new, already zeroed array was made, and callers use that to
    /// skip clearing.
    /// </summary>
    bool EnsureCapacity(int value)
    {
        if (value < 0)
        {
            throw new IOException();
        }
        if (value > _capacity)
        {
            int newCapacity = value;
            if (newCapacity < 256)
                newCapacity = 256;
            if (newCapacity < _capacity * 2)
                newCapacity = _capacity * 2;
            SetCapacity(newCapacity);
            return true;
        }
        return false;
    }

    public void Flush()
    {
    }

    /// <summary>
    /// Returns the backing array itself, including bytes outside the window and spare capacity;
    /// GetBufferBounds gives the range that holds data.
    /// </summary>
    internal byte[] GetBuffer()
    {
        return _buffer;
    }

    internal void GetBufferBounds(out int origin, out int length)
    {
        if (!_isOpen)
            throw new Exception();

        origin = _origin;
        length = _length;
    }

    internal int GetPosition()
    {
        if (!_isOpen)
            throw new Exception();

        return _position;
    }

    public int SkipBytes(int count)
    {
        if (!_isOpen)
            throw new Exception();

        int n = _length - _position;
        if (n > count)
            n = count;
        if (n < 0)
            n = 0;

        _position += n;
        return n;
    }

    public int GetFreeCapacity()
    {
        if (!_isOpen)
            throw new Exception();

        // Measured from the window start; bytes already written are not subtracted.
        return _capacity - (_origin);
    }
    
    /// <summary>
    /// Reallocates to exactly value bytes and copies the first _length bytes; 0 drops the array. An
    /// unchanged value returns before the expandable check.
    /// </summary>
    public void SetCapacity(int value)
    {
        if (!_isOpen)
            throw new Exception();

        if (value != _capacity)
        {
            if (!_expandable)
                throw new Exception();

            // Shrinking below the data already held would lose bytes.
            if (value < _length)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (value > 0)
            {
                byte[] buffer = new byte[value];
                if (_length > 0)
                    System.Buffer.BlockCopy(_buffer, 0, buffer, 0, _length);
                
                _buffer = buffer;
            }
            else
            {
                _buffer = null;
            }
            _capacity = value;
        }
    }
    
    public long GetLength()
    {
        if (!_isOpen)
            throw new Exception();
        
        return _length - _origin;
    }

    public long GetRelativePosition()
    {
        if (!_isOpen)
            throw new Exception();

        return _position - _origin;
    }
    
    /// <summary>
    /// Positions beyond the current length are accepted; a later write zero-fills the gap.
    /// </summary>
    public void SetRelativePosition(long value)
    {
        if (!_isOpen)
            throw new Exception();

        if (value < 0)
            throw new ArgumentOutOfRangeException();
        if (value > (Int32.MaxValue)) 
            throw new ArgumentOutOfRangeException();
        _position = _origin + (int)value;
    }
    
    /// <summary>
    /// Copies up to count bytes from the current position and returns how many were copied. It
    /// returns 0 at or past the end; with 5 bytes left and count 20 it copies 5.
    /// </summary>
    public int ReadInto([In, Out] byte[] buffer, int offset, int count)
    {
        if (!_isOpen)
            throw new Exception();

        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        if (offset < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (((int)(buffer.Length - offset)) < count)
        {
            throw new ArgumentException();
        }

        int n = _length - _position;
        if (n > count)
            n = count;
        if (n <= 0)
            return 0;
        // Runs of 8 bytes or fewer are copied in a byte loop rather than with BlockCopy.
        if (n <= 8)
        {
            int byteCount = n;
            while (--byteCount >= 0)
                buffer[offset + byteCount] = _buffer[_position + byteCount];
        }
        else
            System.Buffer.BlockCopy(_buffer, _position, buffer, offset, n);
        _position += n;
        return n;
    }
    
    public int ReadByte()
    {
        if (!_isOpen)
            throw new Exception();

        // Returns -1 at the end, as stream ReadByte does, instead of throwing.
        if (_position >= _length)
            return -1;

        return _buffer[_position++];
    }
    
    /// <summary>
    /// Current and End offsets may be negative, but the result may not fall before _origin. The
    /// value returned is the absolute position, not one relative to _origin.
    /// </summary>
    public long Seek(long offset, SeekOrigin loc)
    {
        if (!_isOpen)
            throw new Exception();

        if (offset > (Int32.MaxValue))
            throw new ArgumentOutOfRangeException();
        switch (loc)
        {
            case SeekOrigin.Begin:
            {
                if (offset < 0)
                    throw new IOException();
                _position = _origin + (int)offset;
                break;
            }
            case SeekOrigin.Current:
            {
                if (offset + _position < _origin)
                    throw new IOException();
                _position +=  (int)offset;
                break;
            }
            case SeekOrigin.End:
            {
                if (_length + offset < _origin)
                    throw new IOException();
                _position = _length + (int)offset;
                break;
            }
            default:
            {
                throw new ArgumentException();
            }
        }
        return _position;
    }
    
    /// <summary>
    /// Sets the length relative to _origin. When the existing array is kept, newly exposed bytes
    /// are zeroed, and a position past the new end is pulled back to it.
    /// </summary>
    public void SetLength(long value)
    {
        if (!_writable)
            throw new Exception();

        if (value > (Int32.MaxValue))
            throw new ArgumentOutOfRangeException();
        if (value < 0 || value > (Int32.MaxValue - _origin))
            throw new ArgumentOutOfRangeException();

        int newLength = _origin + (int)value;
        bool allocatedNewArray = EnsureCapacity(newLength);
        if (!allocatedNewArray && newLength > _length)
            System.Array.Clear(_buffer, _length, newLength - _length);
        _length = newLength;
        if (_position > newLength)
            _position = newLength;
    }
    
    /// <summary>
    /// Copies only the window from _origin to _length, whatever the position; it does not check
    /// _isOpen.
    /// </summary>
    public byte[] ToArray()
    {
        var buffer = new byte[_length - _origin];
        System.Buffer.BlockCopy(_buffer, _origin, buffer, 0, _length - _origin);
        return buffer;
    }
    
    public void Write([In] byte[] buffer, int offset, int count)
    {
        if (!_isOpen)
            throw new Exception();
        if (!_writable)
            throw new Exception();
        
        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        if (offset < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (((int)(buffer.Length - offset)) < count)
        {
            throw new ArgumentException();
        }

        // i is the absolute end of the write; a negative value means _position + count overflowed
        // int.
        int i = _position + count;
        if (i < 0)
            throw new IOException();

        if (i > _length)
        {
            // Seeking past the end leaves stale bytes between the old length and the write start.
            // These are cleared unless EnsureCapacity has just supplied a fresh, zeroed array.
            bool mustZero = _position > _length;
            if (i > _capacity && EnsureCapacity(i))
            {
                mustZero = false;
            }
            if (mustZero)
                System.Array.Clear(_buffer, _length, i - _length);
            _length = i;
        }
        if (count <= 8)
        {
            int byteCount = count;
            while (--byteCount >= 0)
                _buffer[_position + byteCount] = buffer[offset + byteCount];
        }
        else
            System.Buffer.BlockCopy(buffer, offset, _buffer, _position, count);
        _position = i;
    }
    
    public void WriteByte(byte value)
    {
        if (!_isOpen)
            throw new Exception();

        if (!_writable)
            throw new Exception();
        if (_position >= _length)
        {
            int newLength = _position + 1;
            bool mustZero = _position > _length;
            // Grows when the single byte would land at or beyond capacity, using the same zeroing
            // rule as Write.
            if (newLength >= _capacity && EnsureCapacity(newLength))
            {
                mustZero = false;
            }
            if (mustZero)
                System.Array.Clear(_buffer, _length, _position - _length);
            _length = newLength;
        }
        _buffer[_position++] = value;
    }
    
    /// <summary>
    /// Writes the window from _origin to _length, regardless of the current position.
    /// </summary>
    public void WriteTo(Stream stream)
    {
        if (!_isOpen)
            throw new Exception();

        if (stream == null)
        {
            throw new ArgumentNullException();
		}
        
        stream.Write(_buffer, _origin, _length - _origin);
    }
    
    /// <summary>
    /// Reads four bytes as a big-endian int and advances by 4; bytes 00 00 01 02 give 258.
    /// </summary>
    internal int ReadInt32BigEndian()
    {
        if (!_isOpen)
            throw new Exception();

        int pos;
        _position = pos = _position + 4; 
        int i = pos;
        // With fewer than four bytes left, the position is moved to the end before throwing.
        if (i > _length)
        {
            _position = _length;
            throw new Exception();
        }
        return (int)(_buffer[i - 4] << 24 | _buffer[i - 3] << 16 | _buffer[i - 2] << 8 | _buffer[i - 1]);
    }
}
