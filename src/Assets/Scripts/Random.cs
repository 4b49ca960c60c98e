/*
 * Turns a uniform draw from [0, 1) into a skewed value: x/√2 passes through a
 * polynomial-times-exponential expression, and 0.5·(1 + y) gives about 0.5 at x = 0, rising to
 * about 0.84 as x nears 1.
 */
using System;

public class Random
{
    private System.Random r = new System.Random();

    public float NextFloat()
    {
        double x = r.NextDouble();
        double a1 = 0.254829592;
        double a2 = -0.284496736;
        double a3 = 1.421413741;
        double a4 = -1.453152027;
        double a5 = 1.061405429;
        double p = 0.3275911;

        int sign = 1;
        if (x < 0)
            sign = -1;
        x = Math.Abs(x) / Math.Sqrt(2.0);

        double t = 1.0 / (1.0 + p * x);
        double y = 1.0 - (((((a5 * t + a4) * t) + a3) * t + a2) * t + a1) * t * Math.Exp(-x * x);

        return (float)(0.5 * (1.0 + sign * y));
    }
}
