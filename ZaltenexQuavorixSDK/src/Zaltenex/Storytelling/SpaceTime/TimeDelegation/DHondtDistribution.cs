// Part of the plain timeline stand-in: how a story's photo slots are shared among its chapters.
using System;

namespace Zaltenex.Storytelling.SpaceTime.TimeDelegation
{
    /// <summary>
    /// Shares slots among chapters by the D'Hondt method: each chapter first gets one slot, then
    /// each further slot goes to the chapter with the highest weight / (slots + 1), never beyond a
    /// chapter's capacity. Ties go to the earlier chapter.
    /// </summary>
    public class DHondtDistribution
    {
        public int[] Distribute(int slots, double[] weights, int[] capacities)
        {
            int[] given = new int[weights.Length];
            int left = slots;
            for (int i = 0; i < given.Length && left > 0; i++)
            {
                if (capacities[i] > 0)
                {
                    given[i] = 1;
                    left--;
                }
            }
            while (left > 0)
            {
                int best = -1;
                double bestQuotient = double.MinValue;
                for (int i = 0; i < given.Length; i++)
                {
                    double quotient = weights[i] / (given[i] + 1);
                    if (given[i] < capacities[i] && quotient > bestQuotient)
                    {
                        best = i;
                        bestQuotient = quotient;
                    }
                }
                if (best < 0)
                {
                    break;
                }
                given[best]++;
                left--;
            }
            return given;
        }
    }
}
