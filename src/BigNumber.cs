/*
 * Holds a non-negative integer as little-endian 32-bit digits with no leading zero digits and
 * computes modular powers. Bytes come in big-endian and are packed four to a digit. ModPow squares
 * and multiplies from the exponent's top bit down and reduces every product through Remainder,
 * which does long division and keeps only the remainder. Zero is the empty digit array, and every
 * result passes through Trim so that Compare can decide by length first.
 */
using System;

/// <summary>
/// Non-negative integer of any size, read from and written to big-endian bytes, with modular
/// exponentiation (square and multiply, with long division for the remainders).
/// </summary>
internal sealed class BigNumber
{
    // Little-endian 32-bit digits without leading zero digits.
    private uint[] digits;

    internal BigNumber(byte[] bigEndian)
    {
        // Rounds up to whole digits: 5 bytes need 2 digits.
        int count = (bigEndian.Length + 3) / 4;
        uint[] value = new uint[count];
        for (int i = 0; i < bigEndian.Length; i++)
        {
            int position = bigEndian.Length - 1 - i;
            // Byte i from the end goes to digit i/4 at bit 8*(i%4): for bytes 01 02 03 04 05 the
            // digits are {0x02030405, 0x01}.
            value[i / 4] |= (uint)bigEndian[position] << (8 * (i % 4));
        }
        digits = Trim(value);
    }

    private BigNumber(uint[] digits)
    {
        this.digits = Trim(digits);
    }

    /// <summary>
    /// The value as big-endian bytes without leading zeros (one zero byte for zero).
    /// </summary>
    internal byte[] ToByteArray()
    {
        int length = digits.Length * 4;
        byte[] bytes = new byte[length];
        for (int i = 0; i < length; i++)
            bytes[length - 1 - i] = (byte)(digits[i / 4] >> (8 * (i % 4)));
        int start = 0;
        while (start < length - 1 && bytes[start] == 0)
            start++;
        // Zero has no digits, so length is 0 and the result is one zero byte; the loop above keeps
        // at least one byte for any other value.
        if (length == 0)
            return new byte[1];
        byte[] result = new byte[length - start];
        Buffer.BlockCopy(bytes, start, result, 0, result.Length);
        return result;
    }

    /// <summary>
    /// Overwrites the digits with zeros, so the value does not stay in memory.
    /// </summary>
    internal void Clear()
    {
        Array.Clear(digits, 0, digits.Length);
        digits = new uint[0];
    }

    /// <summary>
    /// This number raised to exponent, modulo modulus.
    /// </summary>
    internal BigNumber ModPow(BigNumber exponent, BigNumber modulus)
    {
        if (modulus.digits.Length == 0)
            throw new DivideByZeroException();
        // Reducing 1 first makes a modulus of 1 give 0; an exponent of zero skips the loops and
        // returns 1 mod modulus.
        uint[] result = Remainder(new uint[] { 1 }, modulus.digits);
        uint[] basis = Remainder(digits, modulus.digits);
        // All 32 bits of every digit are visited, including the top digit's leading zeros;
        // squaring 1 leaves it 1, so those bits only cost time.
        for (int i = exponent.digits.Length - 1; i >= 0; i--)
        {
            for (int bit = 31; bit >= 0; bit--)
            {
                result = Remainder(Multiply(result, result), modulus.digits);
                if (((exponent.digits[i] >> bit) & 1) != 0)
                    result = Remainder(Multiply(result, basis), modulus.digits);
            }
        }
        return new BigNumber(result);
    }

    private static uint[] Trim(uint[] value)
    {
        int length = value.Length;
        while (length > 0 && value[length - 1] == 0)
            length--;
        if (length == value.Length)
            return value;
        uint[] result = new uint[length];
        Array.Copy(value, result, length);
        return result;
    }

    private static uint[] Multiply(uint[] a, uint[] b)
    {
        // The product needs at most a.Length + b.Length digits; (2^32-1)^2 plus two 32-bit terms
        // is exactly 2^64-1, so sum never overflows.
        uint[] product = new uint[a.Length + b.Length];
        for (int i = 0; i < a.Length; i++)
        {
            ulong carry = 0;
            for (int j = 0; j < b.Length; j++)
            {
                ulong sum = (ulong)a[i] * b[j] + product[i + j] + carry;
                product[i + j] = (uint)sum;
                carry = sum >> 32;
            }
            product[i + b.Length] = (uint)carry;
        }
        return Trim(product);
    }

    /// <summary>
    /// Remainder of a divided by d (long division of the schoolbook kind, with the divisor
    /// normalised so its top digit has its high bit set).
    /// </summary>
    private static uint[] Remainder(uint[] a, uint[] d)
    {
        a = Trim(a);
        if (Compare(a, d) < 0)
            return a;
        // One-digit divisor: each step (rest << 32 | digit) is below d[0] * 2^32, so it fits in a
        // ulong.
        if (d.Length == 1)
        {
            ulong rest = 0;
            for (int i = a.Length - 1; i >= 0; i--)
                rest = ((rest << 32) | a[i]) % d[0];
            return Trim(new uint[] { (uint)rest });
        }
        int shift = 0;
        uint top = d[d.Length - 1];
        // The divisor's top digit must be non-zero or this loop never ends; for a top digit of
        // 0x00010000, shift becomes 15.
        while ((top & 0x80000000u) == 0)
        {
            top <<= 1;
            shift++;
        }
        uint[] v = ShiftLeft(d, shift, d.Length);
        // The dividend gets one extra digit to hold the bits shifted out of its top.
        uint[] u = ShiftLeft(a, shift, a.Length + 1);
        int n = v.Length;
        int m = u.Length - n - 1;
        for (int j = m; j >= 0; j--)
        {
            ulong numerator = ((ulong)u[j + n] << 32) | u[j + n - 1];
            // The quotient digit is estimated from the top two digits of u over the top digit of
            // v.
            ulong qhat = numerator / v[n - 1];
            ulong rhat = numerator % v[n - 1];
            // Lowers the estimate while it overflows a digit or is too large against the next
            // divisor digit; once rhat no longer fits in 32 bits the second test can no longer
            // hold.
            while (qhat > 0xFFFFFFFFu || qhat * v[n - 2] > ((rhat << 32) | u[j + n - 2]))
            {
                qhat--;
                rhat += v[n - 1];
                if (rhat > 0xFFFFFFFFu)
                    break;
            }
            // Subtracts qhat * v from u at digit j; the shift by 32 leaves borrow at 0 or -1.
            long borrow = 0;
            ulong carry = 0;
            for (int i = 0; i < n; i++)
            {
                ulong product = qhat * v[i] + carry;
                carry = product >> 32;
                long difference = (long)u[i + j] - (long)(uint)product + borrow;
                u[i + j] = (uint)difference;
                borrow = difference >> 32;
            }
            long last = (long)u[j + n] - (long)carry + borrow;
            u[j + n] = (uint)last;
            if (last < 0)
            {
                // The estimate was one too large: add the divisor back.
                ulong sum = 0;
                for (int i = 0; i < n; i++)
                {
                    sum = (ulong)u[i + j] + v[i] + (sum >> 32);
                    u[i + j] = (uint)sum;
                }
                u[j + n] = (uint)(u[j + n] + (sum >> 32));
            }
        }
        uint[] remainder = new uint[n];
        for (int i = 0; i < n; i++)
        {
            // Undoes the normalisation shift; the remainder is below the divisor, so n digits hold
            // it.
            remainder[i] = u[i] >> shift;
            if (shift > 0 && i + 1 < u.Length)
                remainder[i] |= u[i + 1] << (32 - shift);
        }
        return Trim(remainder);
    }

    private static uint[] ShiftLeft(uint[] value, int shift, int length)
    {
        uint[] result = new uint[length];
        for (int i = 0; i < value.Length; i++)
        {
            result[i] |= value[i] << shift;
            if (shift > 0 && i + 1 < length)
                result[i + 1] |= value[i] >> (32 - shift);
        }
        return result;
    }

    private static int Compare(uint[] a, uint[] b)
    {
        // Relies on both inputs being trimmed, so a longer array is the larger number.
        if (a.Length != b.Length)
            return a.Length < b.Length ? -1 : 1;
        for (int i = a.Length - 1; i >= 0; i--)
        {
            if (a[i] != b[i])
                return a[i] < b[i] ? -1 : 1;
        }
        return 0;
    }
}
