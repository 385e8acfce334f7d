/*
 * Builds a random question whose answer is a given number, stores that number as PlayerManager's
 * trueAnswer and writes the question into the scene's "question" object. The multiply and divide
 * branches use the divisor list from MathTools.IfCanBeDecomposed, which has exactly two entries
 * for a prime.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Tools
{
    /// <summary>
    /// Builds a question "a op b=?" whose result is number; operation picks ×, +, - or ÷ (rangeMax
    /// excluded) and retries until a branch accepts.
    /// </summary>
    public static void RandomForAlgorithm(int rangeMin, int rangeMax, int number)//生成随机式
    {
        int operation = 0;
        bool judge = false;
        int first = 0, second = 0;
        string sign = "";

        while (!judge)
        {
            // Codes outside 0 to 3 match no case, so judge stays false and another code is drawn.
            operation = UnityEngine.Random.Range(rangeMin, rangeMax);
            switch (operation)
            {
                case 0:
                    {
                        // A count other than 2 means the number is not prime: 6 gives [1, 2, 3, 6]
                        // (count 4) and 1 gives [1] (count 1).
                        if (MathTools.IfCanBeDecomposed(number).Count != 2)
                        {
                            // A random divisor becomes the first factor: for 6, picking 3 gives
                            // "3X2", and picking 1 gives "1X6".
                            first = MathTools.IfCanBeDecomposed(number)[UnityEngine.Random.Range(0, MathTools.IfCanBeDecomposed(number).Count)];
                            second = number / first;
                            sign = "X";
                            Singleton<PlayerManager>.Instance.trueAnswer = number;
                            judge = true;
                        }
                        else
                        {
                            // A prime p has the list [1, p] and is accepted only when both entries
                            // are at most 9, giving "1Xp". For 11 nothing is set, and the loop
                            // draws a new operation.
                            bool valid = true;
                            for (int i = 0; i < 2; i++)
                            {
                                if (MathTools.IfCanBeDecomposed(number)[i] > 9)
                                {
                                    valid = false;
                                }

                            }
                            if (valid)
                            {
                                first = MathTools.IfCanBeDecomposed(number)[0];
                                second = number / first;
                                sign = "X";
                                Singleton<PlayerManager>.Instance.trueAnswer = number;
                                judge = true;
                            }
                            break;
                        }
                        break;
                    }

                case 1:
                    {
                        // Unity's integer Random.Range excludes the upper bound, so first is 1 to
                        // number - 1: for 5, a draw of 3 gives "3+2". For 1, Range(1, 1) returns
                        // 1, which gives "1+0".
                        first = UnityEngine.Random.Range(1, number);
                        second = number - first;
                        sign = "+";
                        Singleton<PlayerManager>.Instance.trueAnswer = number;
                        judge = true;
                        break;
                    }
                case 2:
                    {
                        // first runs from number to 9, so both terms are single digits: for 4, a
                        // draw of 7 gives "7-3".
                        first = UnityEngine.Random.Range(number, 10);
                        second = first - number;
                        sign = "-";
                        Singleton<PlayerManager>.Instance.trueAnswer = number;
                        judge = true;
                        break;
                    }
                case 3:
                    {
                        if (MathTools.IfCanBeDecomposed(number).Count != 2)
                        {
                            // first starts at 0, so the loop runs at least once. Each pass rounds
                            // a draw from number to 81 down to a multiple of number: for 6, a draw
                            // of 40 becomes 36, giving "36÷6". The loop repeats while the quotient
                            // is above 9.
                            while (second > 9 || first == 0)//属于非法的取值，因为在十格范围内无法达到此运算符
                            {
                                first = UnityEngine.Random.Range(number, 82);
                                if (first % number == 0)
                                {
                                    second = first / number;
                                }
                                else
                                {
                                    first -= (first % number);
                                    second = first / number;
                                }
                                sign = "÷";
                                Singleton<PlayerManager>.Instance.trueAnswer = number;
                                judge = true;
                            }
                        }
                        else
                        {
                            bool valid = true;
                            for (int i = 0; i < 2; i++)
                            {
                                if (MathTools.IfCanBeDecomposed(number)[i] > 9)
                                {
                                    valid = false;
                                }

                            }
                            // For a prime p of at most 9, the list is [1, p], so first = p and
                            // second = p / p = 1: 7 gives "7÷1".
                            if (valid)
                            {
                                first = MathTools.IfCanBeDecomposed(number)[1];
                                second = first / number;
                                sign = "÷";
                                Singleton<PlayerManager>.Instance.trueAnswer = number;
                                judge = true;
                            }
                        }

                        break;
                    }
            }
        }

        // The text reads first, sign, second, then "=?", for example "36÷6=?";
        // GetComponentInChildren also finds a Text on "question" itself.
        GameObject.Find("question").GetComponentInChildren<Text>().text = first + sign + second + "=?";
        // Unlike the screen text, the log line includes the answer.
        Debug.Log(first + sign + second + "=" + number);
    }
}
