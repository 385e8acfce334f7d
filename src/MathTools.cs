using System.Collections.Generic;

public static class MathTools
{
    /// <summary>
    /// 1 到 n 之间能整除 n 的数，从小到大；质数 p 得到 [1, p]
    /// </summary>
    public static List<int> IfCanBeDecomposed(int n)
    {
        List<int> divisors = new List<int>();
        for (int i = 1; i <= n; i++)
        {
            if (n % i == 0)
            {
                divisors.Add(i);
            }
        }
        return divisors;
    }
}
