/// <summary>
/// Reads and writes single bits of the flag fields the server sends (bit 0 is the lowest bit; in a
/// byte array bit n is bit n % 8 of byte n / 8). An index outside the field reads as false.
/// </summary>
public class BitOperator
{
    public static bool GetBitFlag(byte nFlag, int nIndex)
    {
        if (nIndex < 0 || nIndex >= 8)
        {
            return false;
        }
        return (nFlag & (1 << nIndex)) != 0;
    }

    public static bool GetBitFlag(int nFlag, int nIndex)
    {
        if (nIndex < 0 || nIndex >= 32)
        {
            return false;
        }
        return (nFlag & (1 << nIndex)) != 0;
    }

    public static bool GetBitFlag(uint nFlag, int nIndex)
    {
        if (nIndex < 0 || nIndex >= 32)
        {
            return false;
        }
        return (nFlag & (1u << nIndex)) != 0;
    }

    public static bool GetBitFlag(long nFlag, int nIndex)
    {
        if (nIndex < 0 || nIndex >= 64)
        {
            return false;
        }
        return (nFlag & (1L << nIndex)) != 0;
    }

    public static bool GetBitFlag(ulong nFlag, int nIndex)
    {
        if (nIndex < 0 || nIndex >= 64)
        {
            return false;
        }
        return (nFlag & (1UL << nIndex)) != 0;
    }

    public static bool GetBitFlag(byte[] kFlags, int nIndex)
    {
        if (kFlags == null || nIndex < 0 || nIndex / 8 >= kFlags.Length)
        {
            return false;
        }
        return (kFlags[nIndex / 8] & (1 << (nIndex % 8))) != 0;
    }

    public static void SetBitFlag(byte[] kFlags, int nIndex, bool bValue)
    {
        if (kFlags == null || nIndex < 0 || nIndex / 8 >= kFlags.Length)
        {
            return;
        }
        if (bValue)
        {
            kFlags[nIndex / 8] = (byte)(kFlags[nIndex / 8] | (1 << (nIndex % 8)));
        }
        else
        {
            kFlags[nIndex / 8] = (byte)(kFlags[nIndex / 8] & ~(1 << (nIndex % 8)));
        }
    }
}
