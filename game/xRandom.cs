/*
 * Seeded linear congruential generator: each step multiplies the seed and adds one, and returns
 * bits 16 to 30 of the result, a value from 0 to 32767.
 */
using UnityEngine;

public class xRandom
{
    private const int MAX_RANDOM_INT = 32767;
    private const int MASK_RANDOM_INT = 32767;

    private int m_seed;

    public xRandom()
    {
        setSeed(1);
    }

    private xRandom(int a_seed)
    {
        setSeed(a_seed);
    }

    public void setSeed(int a_seed)
    {
        // Only the low 15 bits are kept, so seeds 1 and 32769 give the same sequence.
        m_seed = a_seed & MASK_RANDOM_INT;
    }

    private int getMaxRandomInt()
    {
        return MAX_RANDOM_INT;
    }

    public int getRandomInt()
    {
        const int A = 22695477;

        // Overflow wraps in the default unchecked context; a negative seed is fine because the
        // mask clears the sign bits.
        m_seed = A * m_seed + 1;

        return (m_seed >> 16) & MASK_RANDOM_INT;
    }

    private int getLastRandomInt()
    {
        return (m_seed >> 16) & MASK_RANDOM_INT;
    }

    private int getRandomInt(int a, int b)
    {
        if (a >= b)
        {
            // Bounds may come in either order; with 2 and 5 and a float of 0.5, the result is 2 +
            // (int)(1.5 + 0.5) = 4.
            return b + (int)((getRandomFloat() * (a - b)) + 0.5f);
        }

        return a + (int)((getRandomFloat() * (b - a)) + 0.5f);
    }

    private float getRandomFloat()
    {
        return getRandomInt() * ( 1.0f / MAX_RANDOM_INT);
    }

    private float getRandomFloat(float a, float b)
    {
        return a + (getRandomFloat() * (b - a));
    }

    private bool getRandomBool()
    {
        return getRandomInt() > (MAX_RANDOM_INT >> 1);
    }
}
