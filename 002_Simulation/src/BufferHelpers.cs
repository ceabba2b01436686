/*
 * Builds a ByteBuffer by first constructing a ByteBuffer2 and checking it with a write, read and
 * clear round trip. A buffer that fails the check or throws is disposed if it is IDisposable, and
 * CreateBuffer then returns a fresh, unchecked ByteBuffer2. Thread abort and interrupt exceptions
 * are rethrown instead of being swallowed.
 */
using System;
using System.Threading;

internal static partial class BufferHelpers {
    public static ByteBuffer CreateBuffer() {
        return CreatePreferredBuffer() ?? new ByteBuffer2();
    }

    static ByteBuffer CreatePreferredBuffer() {
        ByteBuffer buffer = null;
        try {
            buffer = new ByteBuffer2();
            if (VerifyBuffer(buffer)) {
                return buffer;
            }
        } catch (Exception exception) {
            if (IsThreadTermination(exception)) {
                throw;
            }
        }
        IDisposable disposable = buffer as IDisposable;
        if (disposable != null) {
            disposable.Dispose();
        }
        return null;
    }

    static bool IsThreadTermination(Exception exception) {
        return exception is ThreadAbortException || exception is ThreadInterruptedException;
    }

    /// <summary>
    /// Writes bytes at indices 0 to 2 and expects Count to be 3. It then reads each byte back, and
    /// finally requires Clear to bring Count to 0; any mismatch returns false.
    /// </summary>
    static bool VerifyBuffer(ByteBuffer buffer) {
        byte[] pattern = { 0, 130, 255 };
        for (int i = 0; i < pattern.Length; i++) {
            byte value = pattern[i];
            buffer.WriteAt(i, ref value);
        }
        if (buffer.Count() != pattern.Length) {
            return false;
        }
        for (int i = 0; i < pattern.Length; i++) {
            byte value;
            buffer.ReadAt(i, out value);
            if (value != pattern[i]) {
                return false;
            }
        }
        buffer.Clear();
        return buffer.Count() == 0;
    }
}
