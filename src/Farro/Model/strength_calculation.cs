/*
 * Reinforced concrete section checks: flexural stiffness of rectangular and T-shaped sections, and
 * load ratios for bending, eccentric tension, eccentric compression and shear. Each check returns
 * a Result_Item whose value is demand divided by capacity, so a value above 1 means the load
 * exceeds what the section carries. Eccentric_Stretching (large eccentricity) and
 * Eccentric_Compression call Bending for the concrete and compression-steel moments Mb and Msc,
 * then overwrite value with their own ratio. Bending_Tavr hands the flange-only case to Bending
 * using the flange width. All methods are static functions with no shared state.
 */
using System;
using System.Linq;

namespace Farro.Model
{
    internal static class strength_calculation
    {
        // Расчеты жесткости сечений элементов на изгиб с внецентренным растяжением и сжатием
        internal static double Stiffness_Rectangular(double h, double b, double Eb, double Es, double Esc, double As, double Asc, double _as, double asc, double at1 = 0, double at2 = 0,
            double at3 = 0, double at4 = 0)
        {
            // at1 and at2 come off the height and at3 and at4 off the width before any property is
            // taken, so x0 is half the reduced height and Ib is the inertia of the rectangle that
            // is left.
            double x0 = (h - at1 - at2) / 2;
            double Ib = (b - at3 - at4) * Math.Pow(h - at1 - at2, 3) / 12;
            double A1 = Es / Eb;
            // The centroid sits at1 + x0 from the original face, and As sits _as from that face.
            // Example: h = 0.5, at1 = at2 = 0 and _as = 0.05 give x0 = 0.25 and a squared distance
            // of 0.2 squared.
            double B1 = As * (Math.Pow(x0 + at1 - _as, 2));
            double A2 = Esc / Eb;
            // Asc is measured the same way from the opposite face, using the at2 offset.
            double B2 = Asc * (Math.Pow(x0 + at2 - asc, 2));
            // Steel terms are scaled by 0.7 and turned into concrete by the modular ratio Es/Eb.
            // With Es = 200000 and Eb = 30000, A1 is about 6.67.
            double B = Eb * Ib + 0.7 * Eb * (A1 * B1 + A2 * B2); // Жесткость сечения
            return B;
        }
        /// <summary>
        /// Same stiffness formula for a T-section whose flange (width bt, thickness ht) lies on the
        /// at2 side above a web of width b. The flange loses at2 and at5 from its thickness and at6
        /// from each side.
        /// </summary>
        internal static double Stiffness_Tavr(double h, double b, double ht, double bt, double Eb, double Es, double Esc, double As, double Asc, double _as, double asc, double at1 = 0, double at2 = 0,
            double at3 = 0, double at4 = 0, double at5 = 0, double at6 = 0)
        {
            // The parameters are overwritten with reduced sizes, so from here on h, b, ht and bt
            // describe the section that is left.
            h = h - at1 - at2;
            b = b - at3 - at4;
            ht = ht - at2 - at5;
            bt = bt - 2 * at6;
            // Centroid depth from the flange face is the first moment of flange and web over their
            // total area. Example: h = 0.6, b = 0.2, ht = 0.1 and bt = 0.6 give areas 0.06 and
            // 0.1, and x0 = 0.076 / 0.32 = 0.2375.
            double x0 = (bt * Math.Pow(ht, 2) + b * (h - ht) * (2 * ht + (h - ht))) / (2 * (bt * ht + b * (h - ht)));
            // Own inertia of flange and web plus parallel-axis terms, with the flange centre at
            // ht/2 and the web centre at ht + (h - ht)/2.
            double Ib = (bt * Math.Pow(ht, 3) + b * Math.Pow(h - ht, 3)) / 12 + bt * ht * Math.Pow(x0 - ht / 2, 2) + b * (h - ht) * Math.Pow((h - ht) / 2 + ht - x0, 2);
            // x1 is the distance from the centroid x0 to the reduced web face, where As sits.
            double x1 = h - x0;
            double A1 = Es / Eb;
            double B1 = As * (Math.Pow(x1 + at1 - _as, 2));
            double A2 = Esc / Eb;
            // Asc lies on the flange side, so its distance is taken from x0 rather than from x1.
            double B2 = Asc * (Math.Pow(x0 + at2 - asc, 2));
            double B = Eb * Ib + 0.7 * Eb * (A1 * B1 + A2 * B2); // Жесткость сечения
            return B;
        }
        /// <summary>
        /// Tension check. e0 is the largest of M/N and three minimum eccentricities; the
        /// small-eccentricity branch is used when the force lies between the bar groups.
        /// </summary>
        internal static Result_Item Eccentric_Stretching(double h, double b, double L, double N, double M, double Rb, double Rs, double Rsc, double Es, double As, double Asc,
                double _as, double asc, double at = 0)
        {
            // Example: M = 50, N = 100, L = 6 and h = 0.5 give candidates 0.5, 0.01, 0.0167 and
            // 0.01, so e0 = 0.5.
            double e0 = new double[] { M / N, L / 600, h / 30, 0.01 }.Max();
            // h0 here is the spacing between the two bar groups, not an effective depth.
            double h0 = h - _as - asc;
            Result_Item result = new Result_Item();
            if (e0 < h0 / 2)
            {
                // e_s and e_sc are the arms of N to the two groups and always sum to h0.
                double e_s = 0.5 * h0 + e0;
                double e_sc = 0.5 * h0 - e0;
                // Each group's resistance is multiplied by h0; the larger of the two ratios
                // governs.
                double Ns = Rs * As * h0;
                double Nsc = Rsc * Asc * h0;
                double ratio_s = N * e_s / Ns; // Отношение силы N * плечо (высоту 0,5h0+e0) к нагрузке, воспринимаемой арматурой
                double ratio_sc = N * e_sc / Nsc; // Отношение силы N * плечо (высоту 0,5h0-e0) к нагрузке, воспринимаемой арматурой
                result.value = Math.Max(ratio_s, ratio_sc);
                return result;
            }
            else
            {
                // Large eccentricity: N is passed in with its sign flipped as a tensile axial
                // force, which Bending takes into its force balance and so shrinks x.
                Result_Item result_calc = Bending(h, b, -1 * N, M, Rb, Rs, Rsc, Es, As, Asc, _as, asc, at);
                // Capacity is Mb + Msc from Bending; the Ms in that result is not used.
                result.value = N * e0 / (result_calc.Mb + result_calc.Msc);
                return result;
            }
        }
        /// <summary>
        /// Compression check with buckling: e0 is magnified by Cd, built from the Euler load of
        /// effective length L * kL and stiffness D, then shifted by half the bar spacing.
        /// </summary>
        internal static Result_Item Eccentric_Compression(double h, double b, double L, double kL, double D, double N, double M, double Rb, double Rs, double Rsc,
                double Eb, double Es, double As, double Asc, double _as, double asc, double at = 0)
        {
            double e0 = new double[] { M / N, L / 600, h / 30, 0.01 }.Max();
            // Example: D = 10000, L = 3 and kL = 1 give Ncr = 9.87 * 10000 / 9, about 10966.
            double Ncr = Math.Pow(Math.PI, 2) * D / Math.Pow(L * kL, 2);
            double Cd;
            // N at half of Ncr gives Cd = 2. Above Ncr, where 1 - N/Ncr is negative, a fixed
            // 1000000 is used, so the ratio becomes very large.
            if (N > Ncr) Cd = 1000000; else Cd = 1 / (1 - N / Ncr);
            double e = e0 * Cd + (h - _as - asc) / 2;
            Result_Item result_b = Bending(h, b, N, M, Rb, Rs, Rsc, Es, As, Asc, _as, asc, at);
            // The ratio from Bending is replaced, and e is stored on the result alongside it.
            result_b.value = N * e / (result_b.Mb + result_b.Msc);
            result_b.e = e;
            return result_b;
        }
        /// <summary>
        /// Rectangular bending: finds effective depths and the boundary relative height ksi_r, then
        /// the compression steel actually needed. It solves the compressed zone x from a force
        /// balance that includes N and forms the concrete, compression-steel and tension-steel
        /// moments.
        /// </summary>
        internal static Result_Item Bending(double h, double b, double N, double M, double Rb, double Rs, double Rsc, double Es, double As, double Asc, double _as, double asc, double at = 0)
        {
            Result_Item A = new Result_Item();
            A.Asc = Asc;
            double h0s, h0sc;
            if (at > 0)
            {
                // tavr крайнее положение АС
                if (at > asc)
                {
                    h0s = h - _as - asc;
                    h0sc = h0s;
                }
                else
                {
                    h0s = h - _as - at;
                    h0sc = h - _as - asc;
                }
            }
            else
            {
                // h0sc is the spacing between the bar groups, the lever arm of Asc about As.
                h0s = h - _as;
                h0sc = h - _as - asc;
            }
            // Example: Rs = 350 and Es = 200000 give Rs/Es/0.0035 = 0.5, so ksi_r = 0.8 / 1.5 =
            // 0.533.
            double ksi_r = 0.8 / (1 + Rs / Es / 0.0035);
            // With ksi_r = 0.533, ar = 0.533 * 0.733, about 0.391.
            double ar = ksi_r * (1 - 0.5 * ksi_r);
            // Compression steel needed for the part of M beyond what concrete at the boundary
            // height carries.
            double Asctr = (M - ar * Rb * b * h0s * h0s) / (Rsc * h0sc);
            // Asc drops to the requirement when that is smaller, to zero when none is needed, and
            // stays at the provided area otherwise. The provided area is already kept in A.Asc.
            if (Asctr > 0 & Asctr < Asc) Asc = Asctr; else if (Asctr <= 0) Asc = 0;
            // A compressive N enlarges the compressed zone and a tensile (negative) one shrinks it.
            double x = (N + Rs * As - Rsc * Asc) / (Rb * b);
            // x is clamped at zero when the compression steel alone balances the tension.
            if (x < 0) x = 0;
            double ksi = x / h0s;
            // x is capped at the boundary height, but ksi keeps the uncapped ratio.
            if (ksi > ksi_r) x = ksi_r * h0s;
            // The concrete lever arm also subtracts at, so it differs from h0s - 0.5x when at > 0.
            double h0b = h - _as - at - 0.5 * x;
            double Mb = Rb * (b * x) * (h0b);
            double Msc = Rsc * Asc * h0sc;
            double Ms = Rs * As * h0s;
            // The worse of the tension-steel and compression-side ratios governs.
            A.value = Math.Max(M / Ms, M / (Mb + Msc));
            A.ksi_r = ksi_r;
            A.ksi = ksi;
            A.ar = ar;
            A.As = As;
            A.Rs = Rs;
            A.aS = _as;
            A.Asc_tr = Asctr;
            A.Rsc = Rsc;
            A.asc = asc;
            A.x = x;
            A.h0s = h0s;
            A.h0sc = h0sc;
            A.h0b = h0b;
            A.Mb = Mb;
            A.Msc = Msc;
            A.Ms = Ms;
            return A;
        }
        internal static Result_Item Bending_Tavr(double h, double b, double ht, double bt, double N, double M, double Rb, double Rs, double Rsc, double Es, double As, double Asc, double _as, double asc, double at = 0)
        {
            double h0s, h0sc;
            if (at > 0)
            {
                // tavr крайнее положение АС
                if (at > asc)
                {
                    h0s = h - _as - asc;
                    h0sc = h0s;
                }
                else
                {
                    h0s = h - _as - at;
                    h0sc = h - _as - asc;
                }
            }
            else
            {
                h0s = h - _as;
                h0sc = h - _as - asc;
            }
            double ksi_r = 0.8 / (1 + Rs / Es / 0.0035);
            double ar = ksi_r * (1 - 0.5 * ksi_r);
            Result_Item A = new Result_Item();
            // If the flange with Asc balances the tension steel, the compressed zone stays in the
            // flange and the section acts as a rectangle of width bt.
            if (Rs * As <= Rb * bt * ht + Rsc * Asc)
            {
                A = Bending(h, bt, N, M, Rb, Rs, Rsc, Es, As, Asc, _as, asc, at);
            }
            else
            {
                // A2 is the flange overhang beyond the web; its force Rb * A2 acts at ht/2 from
                // the face.
                double A2 = (bt - b) * ht;
                double am = (M - Rb * A2 * (h0s - 0.5 * ht)) / (Rb * b * h0s * h0s);
                // am below ar means no compression steel is needed; otherwise Asc is cut to the
                // requirement when that is smaller.
                if (am >= ar)
                {
                    double Asctr = (M - ar * Rb * b * (h0s * h0s) - Rb * A2 * (h0s - 0.5 * ht)) / (Rsc * h0sc);
                    if (Asctr < Asc)
                    {
                        Asc = Asctr;
                    }
                }
                else
                {
                    Asc = 0;
                }
                // As in Bending, N is included in the force balance.
                double x = (N + Rs * As - Rsc * Asc - Rb * A2) / (Rb * b);
                if (x < 0) x = 0;
                double ksi = x / h0s;
                if (ksi > ksi_r) x = ksi_r * h0s;
                double Mb = Rb * b * x * (h0s - 0.5 * x) + Rb * A2 * (h0s - 0.5 * ht);
                double Msc = Rsc * Asc * h0sc;
                double Ms = Rs * As;
                // Only the compression side is checked here, unlike Bending, which also compares M
                // with Ms.
                A.value = M / (Mb + Msc);
                A.ksi_r = ksi_r;
                A.ksi = ksi;
                A.ar = ar;
                A.am = am;
                A.Asc = Asc;
                A.x = x;
                A.h0s = h0s;
                A.h0sc = h0sc;
                A.Mb = Mb;
                A.Msc = Msc;
                A.Ms = Ms;
            }
            return A;
        }

        /// <summary>
        /// Strut capacity 0.3 Rb b h0, compared with the absolute value of Q, so the sign of Q does
        /// not matter.
        /// </summary>
        internal static Result_Item Shift_1(double Q, double h0, double b, double Rb)
        {
            double Qult1 = 0.3 * Rb * b * h0;
            return new Result_Item()
            {
                Qult1 = Qult1,
                value = Math.Abs(Q) / Qult1
            };
        }
        /// <summary>
        /// Concrete share 0.5 Rbt b h0 plus stirrup share Rsw Asw h0; both parts are stored on the
        /// result.
        /// </summary>
        internal static Result_Item Shift_2(double Q, double h0, double b, double Rbt, double Rsw, double Asw)
        {
            Result_Item result = new Result_Item();
            double Qb2 = 0.5 * Rbt * b * h0;
            result.Qb2 = Qb2;
            double Qsw2 = Rsw * Asw * h0;
            result.Qsw2 = Qsw2;
            result.value = Math.Abs(Q) / (Qb2 + Qsw2);
            return result;
        }
        /// <summary>
        /// Moment on an inclined section: longitudinal bars with a lever arm of 0.9 h0 plus half
        /// the stirrup term. Only value is set.
        /// </summary>
        internal static Result_Item Shift_3(double M, double h0, double Rs, double Rsw, double As, double Asw)
        {
            double Ms = Rs * As * 0.9 * h0;
            double Msw = 0.5 * Rsw * Asw * h0;
            return new Result_Item
            {
                value = Math.Abs(M) / (Ms + Msw)
            };
        }
    }
}
