/*
 * Fire heating of concrete sections. temperature returns the rounded temperature at a point heated
 * from one, two, three or four faces after REI, and at returns the depth where the temperature
 * falls below concrete.Tcr. Both build a one-face field as 1250 - 1230 * Erf(arg), which tends to
 * 20 as arg grows, from the same concrete-derived offset and alpha1. Fields from opposite faces
 * are added through Erf(x1) + Erf(x2) - 1, and fields from perpendicular directions are combined
 * multiplicatively. Erf and ErfC supply the error function.
 */
using System;

namespace Farro.Model
{
    internal static class thermal_calculation
    {
        /// <summary>
        /// The sign is taken off first and put back on the result, so Erf(-x) = -Erf(x), and Erf(0)
        /// = 0.
        /// </summary>
        private static double Erf(double X)
        {
            double Sign;
            if (X > 0)
                Sign = 1;
            else if (X == 0)
                Sign = 0;
            else
                Sign = -1;
            X = Math.Abs(X);

            if (X < 0.50)
            {
                // Numerator and denominator polynomials in X squared, evaluated by Horner's rule.
                double XSquared = X * X;
                double TMP = 0.007547728033418631287834;
                TMP = 0.288805137207594084924010 + XSquared * TMP;
                TMP = 14.3383842191748205576712 + XSquared * TMP;
                TMP = 38.0140318123903007117783 + XSquared * TMP;
                TMP = 3017.82788536507577132088 + XSquared * TMP;
                TMP = 7404.07142710151470082064 + XSquared * TMP;
                TMP = 80437.3630960840172832162 + XSquared * TMP;
                double DTMP = 0;
                DTMP = 1 + XSquared * DTMP;
                DTMP = 38.0190713951939403753468 + XSquared * DTMP;
                DTMP = 658.070155459240505396582 + XSquared * DTMP;
                DTMP = 6379.60017324428279487120 + XSquared * DTMP;
                DTMP = 34216.5257924628539269706 + XSquared * DTMP;
                DTMP = 80437.3630960840172826266 + XSquared * DTMP;
                return Sign * 1.1283791670955125738961589 * X * TMP / DTMP;
            }

            else if (X > 10)
            {
                return Sign;
            }

            else
            {
                // ErfC calls back into Erf only below 0.5, so for 0.5 <= X <= 10 this mutual
                // recursion ends after one hop.
                return Sign * (1 - ErfC(X));
            }

        }

        private static double ErfC(double X)
        {
            // Negative X is reflected as 2 - ErfC(-X), and below 0.5 it uses 1 - Erf, which
            // evaluates directly in that range.
            if (X < 0)
                return 2 - ErfC(-1 * X);

            else if (X < 0.5)
            {
                return 1 - Erf(X);
            }

            else if (X >= 10)
            {
                return 0;
            }

            else
            {
                // For 0.5 <= X < 10 the result is exp(-X squared) times a ratio of polynomials in
                // X, evaluated by Horner's rule.
                double TMP = 0.5641877825507397413087057;
                TMP = 9.675807882987265944908776 + X * TMP;
                TMP = 77.08161730368428609981123 + X * TMP;
                TMP = 368.5196154710010637083406 + X * TMP;
                TMP = 1143.262070703886173606936 + X * TMP;
                TMP = 2320.439590251635247384769 + X * TMP;
                TMP = 2898.029329216765730099343 + X * TMP;
                TMP = 1826.334884229511393397625 + X * TMP;
                double DTMP = 1;
                DTMP = 17.14980943627607849376131 + X * DTMP;
                DTMP = 137.1255960500622347571088 + X * DTMP;
                DTMP = 661.7361207107653469211984 + X * DTMP;
                DTMP = 2094.384367789539689842712 + X * DTMP;
                DTMP = 4429.612803883681899835016 + X * DTMP;
                DTMP = 6089.542423272443858558094 + X * DTMP;
                DTMP = 4958.827564721139794383835 + X * DTMP;
                DTMP = 1826.334884229511393397625 + X * DTMP;

                return Math.Exp(-1 * X * X) * TMP / DTMP;
            }
        }
        /// <summary>
        /// Steps outward from the heated face in increments of 0.00001 until the temperature drops
        /// below concrete.Tcr, then returns that depth. An unknown scheme returns 0.
        /// </summary>
        internal static double at(string scheme, int REI, double t, Concrete concrete)
        {
            double result = 0d;
            double T = 5E-05 * concrete.p + 0.51;
            double alpha1 = 3.6 * concrete.lambda / (concrete.p * (concrete.c + 0.125));
            switch (scheme)
            {
                case "oneway":
                    double Er;
                    do
                    {
                        // The constant T * sqrt(alpha1) is added to the depth, so even at result =
                        // 0 the argument is above zero and Er is below 1250.
                        double x = (T * Math.Sqrt(alpha1) + result) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * Erf(x);
                        // The step is added after the test, so the returned depth is one step past
                        // the first point where Er < Tcr.
                        result += 0.00001;
                    }
                    while (Er >= concrete.Tcr);
                    break;
                case "twoway":
                    double Er1;
                    do
                    {
                        double x1, x2;
                        // Распределение температуры
                        if (result <= t / 2)
                        {
                            // Толщина слоя прогретого бетона
                            x1 = (T * Math.Sqrt(alpha1) + 0.5 * t - (0.5 * t - result)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                            // The two branches give the same two arguments, depth from each face,
                            // in swapped order, so Er1 does not depend on which branch runs.
                            x2 = (T * Math.Sqrt(alpha1) + 0.5 * t + (0.5 * t - result)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        }
                        else
                        {
                            x1 = (T * Math.Sqrt(alpha1) + 0.5 * t - (result - 0.5 * t)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                            x2 = (T * Math.Sqrt(alpha1) + 0.5 * t + (result - 0.5 * t)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        }
                        // Superposes heating from both faces. When one argument is large its Erf
                        // is near 1 and the term reduces to the one-face formula.
                        Er1 = 1250 - 1230 * (Erf(x1) + Erf(x2) - 1);
                        result += 0.00001;
                    }
                    // Past mid-depth the temperature rises again towards the other face, so a
                    // section hotter than Tcr throughout stops at t / 2.
                    while (Er1 >= concrete.Tcr && result < t / 2);
                    // The loop can pass t / 2 by one step; the clamp keeps the result no larger
                    // than t / 2.
                    result = Math.Min(result, t / 2);
                    break;
                default:
                    break;
            }
            // Rounding to 9 places removes the drift from adding 0.00001 thousands of times.
            return Math.Round(result, 9);
        }
        /// <summary>
        /// x is the depth across h and y the depth across b; an unknown scheme leaves the starting
        /// 20.
        /// </summary>
        internal static double temperature(string scheme, int REI, Concrete concrete, double h, double x, double b = 0, double y = 0)
        {
            double Er = 20;
            double t = 5E-05 * concrete.p + 0.51;
            double alpha1 = 3.6 * concrete.lambda / (concrete.p * (concrete.c + 0.125));
            switch (scheme)
            {
                case "oneway":
                    // Определяющий параметр для однорстоннего обогрева
                    double x0 = (t * Math.Sqrt(alpha1) + x) / (2 * Math.Sqrt(alpha1 * REI / 60));
                    Er = 1250 - 1230 * Erf(x0);
                    break;
                case "twoway":
                    // Same two-face superposition as in at, with x measured across h; both
                    // branches give the same pair of arguments swapped.
                    if (x <= h / 2)
                    {
                        // Два определяющих параметра для обогрева с учетом слоя охлажденного бетона для плит и колонн
                        double x1 = (t * Math.Sqrt(alpha1) + 0.5 * h - (0.5 * h - x)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        double x2 = (t * Math.Sqrt(alpha1) + 0.5 * h + (0.5 * h - x)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * (Erf(x1) + Erf(x2) - 1);
                    }
                    else
                    {
                        double x1 = (t * Math.Sqrt(alpha1) + 0.5 * h - (x - 0.5 * h)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        double x2 = (t * Math.Sqrt(alpha1) + 0.5 * h + (x - 0.5 * h)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * (Erf(x1) + Erf(x2) - 1);
                    }
                    break;
                // A two-face field across b at y and a one-face field along x are combined below.
                case "threeway":
                    if (y <= b / 2)
                    {
                        double x1 = (t * Math.Sqrt(alpha1) + 0.5 * b - (0.5 * b - y)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        double x2 = (t * Math.Sqrt(alpha1) + 0.5 * b + (0.5 * b - y)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * (Erf(x1) + Erf(x2) - 1);
                    }
                    else
                    {
                        double x1 = (t * Math.Sqrt(alpha1) + 0.5 * b - (y - 0.5 * b)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        double x2 = (t * Math.Sqrt(alpha1) + 0.5 * b + (y - 0.5 * b)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * (Erf(x1) + Erf(x2) - 1);
                    }
                    x0 = (t * Math.Sqrt(alpha1) + x) / (2 * Math.Sqrt(alpha1 * REI / 60));
                    double Er1 = 1250 - 1230 * Erf(x0);
                    // If one field is 20, its factor is 1230 and the result equals the other
                    // field; if one is 1250, the result is 1250.
                    Er = 1250 - (1250 - Er) * (1250 - Er1) / 1230d;
                    break;
                // Two-face fields across both h and b, combined the same way as in threeway.
                case "fourway":
                    if (x <= h / 2)
                    {
                        double x1 = (t * Math.Sqrt(alpha1) + 0.5 * h - (0.5 * h - x)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        double x2 = (t * Math.Sqrt(alpha1) + 0.5 * h + (0.5 * h - x)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * (Erf(x1) + Erf(x2) - 1);
                    }
                    else
                    {
                        double x1 = (t * Math.Sqrt(alpha1) + 0.5 * h - (x - 0.5 * h)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        double x2 = (t * Math.Sqrt(alpha1) + 0.5 * h + (x - 0.5 * h)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * (Erf(x1) + Erf(x2) - 1);
                    }
                    // erx keeps the h-direction result before Er is reused for the b direction.
                    double erx = Er;
                    if (y <= b / 2)
                    {
                        double y1 = (t * Math.Sqrt(alpha1) + 0.5 * b - (0.5 * b - y)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        double y2 = (t * Math.Sqrt(alpha1) + 0.5 * b + (0.5 * b - y)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * (Erf(y1) + Erf(y2) - 1);
                    }
                    else
                    {
                        double y1 = (t * Math.Sqrt(alpha1) + 0.5 * b - (y - 0.5 * b)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        double y2 = (t * Math.Sqrt(alpha1) + 0.5 * b + (y - 0.5 * b)) / (2 * Math.Sqrt(alpha1 * REI / 60));
                        Er = 1250 - 1230 * (Erf(y1) + Erf(y2) - 1);
                    }
                    Er = 1250 - (1250 - erx) * (1250 - Er) / 1230;
                    break;
                default:
                    break;
            }
            // The result is rounded to whole degrees.
            Er = Math.Round(Er, 0);
            return Er;
        }
    }
}
