/*
 * Computes fire-resistance checks for a T-section beam over each entry of the inherited
 * combinations list. Compute first runs the thermal step once. That step writes at1, at2, at3 and
 * the temperature T of all ten bar groups from REI, the section sizes, the covers and the
 * concrete. Then, for each combination, Compute fills stiffness values into the combination's
 * parameter object and strength results into its result object. The stiffness and strength steps
 * reduce the bars to two opposite sides per plane by summing areas and taking area-weighted means
 * of per-bar properties.
 */
namespace Farro.Model
{
    using System;

    class TBeam : Construction
    {
        /// <summary>
        /// Fills the inherited fields with one sample beam and one sample combination. Au2S to Au4S
        /// copy Au1S, As2S to As4S copy As1S, and Asw2S copies Asw1S.
        /// </summary>
        public TBeam() 
        {
            Name = "Балка в осях 1-2/А на отм. 0.000 м";
            REI = 90;
            h = 0.5;
            b = 0.4;
            ht = 0.2;
            bt = 1.6;
            L = 1.00;
            kL = 1.00;
            concrete.set("Бетон тяжелый на силикатном заполнителе", "B30");
            rebar_long_class = "A500";
            rebar_cross_class = "A240";
            a1 = 0.05;
            a2 = 0.05;
            a3 = 0.05;
            a4 = 0.05;

            // Пример
            combinations.Add(new Combination());

            combinations[0].reinforcement.Au1S = 0.000255;
            combinations[0].reinforcement.Au2S = combinations[0].reinforcement.Au1S;
            combinations[0].reinforcement.Au3S = combinations[0].reinforcement.Au1S;
            combinations[0].reinforcement.Au4S = combinations[0].reinforcement.Au1S;

            combinations[0].reinforcement.As1S = 0.000113;
            combinations[0].reinforcement.As2S = combinations[0].reinforcement.As1S;
            combinations[0].reinforcement.As3S = combinations[0].reinforcement.As1S;
            combinations[0].reinforcement.As4S = combinations[0].reinforcement.As1S;

            combinations[0].reinforcement.Asw1S = 0.000503;
            combinations[0].reinforcement.Asw2S = combinations[0].reinforcement.Asw1S;

            combinations[0].force_norm_full.My = 0.02941995;
            combinations[0].force_norm_full.Mz = 0;
            combinations[0].force_norm_full.Qy = 0;
            combinations[0].force_norm_full.Qz = 0.00980665;
        }

        private void get_thermal_calculation()
        {
            // at1 uses h and at3 uses ht, both with "oneway"; at2 uses b with "twoway". The later
            // steps subtract these values from depths and widths, for example b - 2 * at2, so this
            // method must run before any of them.
            at1 = thermal_calculation.at("oneway", REI, h, concrete);
            at2 = thermal_calculation.at("twoway", REI, b, concrete);
            at3 = thermal_calculation.at("oneway", REI, ht, concrete);

            // Bars computed over h use "threeway" with their offset across b: Au1 at a3, Au2 at b
            // - a4 and As1 at b / 2. Bars computed over ht use "oneway" at depth ht - a2, with the
            // unused arguments zero.
            Au1.T = thermal_calculation.temperature("threeway", REI, concrete, h, a1, b, a3);
            Au2.T = thermal_calculation.temperature("threeway", REI, concrete, h, a1, b, b - a4);
            Au3.T = thermal_calculation.temperature("oneway", REI, concrete, ht, ht - a2, 0, 0);
            Au4.T = thermal_calculation.temperature("oneway", REI, concrete, ht, ht - a2, 0, 0);

            As1.T = thermal_calculation.temperature("threeway", REI, concrete, h, a1, b, b / 2);
            As2.T = thermal_calculation.temperature("oneway", REI, concrete, ht, ht - a2, 0, 0);
            As3.T = thermal_calculation.temperature("threeway", REI, concrete, h, h / 2, b, a3);
            As4.T = thermal_calculation.temperature("threeway", REI, concrete, h, h / 2, b, b - a4);

            // Both stirrup groups take the hottest of the four Au groups. For example,
            // temperatures 300, 310, 450 and 450 give Asw1.T = Asw2.T = 450.
            Asw1.T = Math.Max(Math.Max(Au1.T, Au2.T), Math.Max(Au3.T, Au4.T));
            Asw2.T = Asw1.T;
        }

        /// <summary>
        /// Each plane combines three bar groups into side A and side B and takes their
        /// area-weighted mean Es. With the sample areas, A = 0.000255 + 0.000113 + 0.000255 =
        /// 0.000623, so Au1 and Au2 each weigh about 41% and As1 about 18%. If all three areas of a
        /// side are zero, the division is 0/0 and gives NaN. Au1 to Au4 appear in both planes.
        /// </summary>
        private void get_stiffness(Parameter cp, Reinforcement rf)
        {
            double A = rf.Au1S + rf.As1S + rf.Au2S;
            double B = rf.Au3S + rf.As2S + rf.Au4S;
            double Es = (Au1.Es * rf.Au1S + As1.Es * rf.As1S + Au2.Es * rf.Au2S) / A;
            double Esc = (Au3.Es * rf.Au3S + As2.Es * rf.As2S + Au4.Es * rf.Au4S) / B;
            cp.EJz = strength_calculation.Stiffness_Tavr(h, b, ht, bt, concrete.Eb, Es, Esc, A, B, a1, a2, 0, 0, 0, 0, 0, 0);

            // The second plane regroups the bars as Au1, As3, Au3 against Au2, As4, Au4. It uses
            // the rectangular routine with covers a3 and a4, while the first plane uses the T
            // routine with bt and ht.
            A = rf.Au1S + rf.As3S + rf.Au3S;
            B = rf.Au2S + rf.As4S + rf.Au4S;
            Es = (Au1.Es * rf.Au1S + As3.Es * rf.As3S + Au3.Es * rf.Au3S) / A;
            Esc = (Au2.Es * rf.Au2S + As4.Es * rf.As4S + Au4.Es * rf.Au4S) / B;
            cp.EJy = strength_calculation.Stiffness_Rectangular(b, h, concrete.Eb, Es, Esc, A, B, a3, a4, 0, 0, 0, 0);
        }

        /// <summary>
        /// Uses the same grouping as get_stiffness, but with each bar's EsT and with at1, at2 and
        /// at3 passed in. It writes only the _T fields, leaving EJz and EJy unchanged.
        /// </summary>
        private void get_stiffness_T(Parameter cp, Reinforcement rf)
        {
            double A = rf.Au1S + rf.As1S + rf.Au2S;
            double B = rf.Au3S + rf.As2S + rf.Au4S;
            double Es = (Au1.EsT * rf.Au1S + As1.EsT * rf.As1S + Au2.EsT * rf.Au2S) / A;
            double Esc = (Au3.EsT * rf.Au3S + As2.EsT * rf.As2S + Au4.EsT * rf.Au4S) / B;
            cp.EJz_T = strength_calculation.Stiffness_Tavr(h, b, ht, bt, concrete.Eb, Es, Esc, A, B, a1, a2, at1, 0, at2, at2, at3, 0);

            A = rf.Au1S + rf.As3S + rf.Au3S;
            B = rf.Au2S + rf.As4S + rf.Au4S;
            Es = (Au1.EsT * rf.Au1S + As3.EsT * rf.As3S + Au3.EsT * rf.Au3S) / A;
            Esc = (Au2.EsT * rf.Au2S + As4.EsT * rf.As4S + Au4.EsT * rf.Au4S) / B;
            cp.EJy_T = strength_calculation.Stiffness_Rectangular(b, h, concrete.Eb, Es, Esc, A, B, a3, a4, at2, at2, 0, at1);
        }

        /// <summary>
        /// The sign of My picks the routine. Positive My uses Bending_Tavr with side A first and
        /// with bt. Zero or negative My uses Bending with |My| and the sides swapped, so B, Rsc,
        /// Esc and a2 take the places of A, Rs, Es and a1. Both use width b - 2 * at2. The My check
        /// is stored in kT_Mz, and the Mz check in kT_My.
        /// </summary>
        private void get_M(Reinforcement rf, Force f, Result rs)
        {
            double A = rf.Au1S + rf.As1S + rf.Au2S;
            double B = rf.Au3S + rf.As2S + rf.Au4S;
            double Rs = (Au1.RsT * rf.Au1S + As1.RsT * rf.As1S + Au2.RsT * rf.Au2S) / A;
            double Rsc = (Au3.RsT * rf.Au3S + As2.RsT * rf.As2S + Au4.RsT * rf.Au4S) / B;
            double Es = (Au1.EsT * rf.Au1S + As1.EsT * rf.As1S + Au2.EsT * rf.Au2S) / A;
            double Esc = (Au3.EsT * rf.Au3S + As2.EsT * rf.As2S + Au4.EsT * rf.Au4S) / B;
            if (f.My > 0)
                rs.kT_Mz = strength_calculation.Bending_Tavr(h, b - 2 * at2, ht - at3, bt, 0, f.My, concrete.RbT, Rs, Rsc, Es, A, B, a1, a2, 0);
            else
                rs.kT_Mz = strength_calculation.Bending(h, b - 2 * at2, 0, Math.Abs(f.My), concrete.RbT, Rsc, Rs, Esc, B, A, a2, a1, at1);

            A = rf.Au1S + rf.As3S + rf.Au3S;
            B = rf.Au2S + rf.As4S + rf.Au4S;
            Rs = (Au1.RsT * rf.Au1S + As3.RsT * rf.As3S + Au3.RsT * rf.Au3S) / A;
            Rsc = (Au2.RsT * rf.Au2S + As4.RsT * rf.As4S + Au4.RsT * rf.Au4S) / B;
            Es = (Au1.EsT * rf.Au1S + As3.EsT * rf.As3S + Au3.EsT * rf.Au3S) / A;
            Esc = (Au2.EsT * rf.Au2S + As4.EsT * rf.As4S + Au4.EsT * rf.Au4S) / B;
            // Mz follows the same sign rule with height h - at1. Mz = 0 takes the else branch,
            // which swaps the sides and passes 0.
            if (f.Mz > 0)
                rs.kT_My = strength_calculation.Bending(b, h - at1, 0, f.Mz, concrete.RbT, Rs, Rsc, Es, A, B, a3, a4, at2);
            else
                rs.kT_My = strength_calculation.Bending(b, h - at1, 0, Math.Abs(f.Mz), concrete.RbT, Rsc, Rs, Esc, B, A, a4, a3, at2);
        }

        /// <summary>
        /// The sign of the matching moment picks which cover bounds the depth, and zero counts as
        /// positive. Example: h = 0.5 and a1 = 0.05 give 0.45 when My &gt;= 0; My &lt; 0 gives h -
        /// a2 - at1.
        /// </summary>
        private void get_Q1(Force f, Result rs)
        {
            if (f.My >= 0)
                rs.kT_Q1z = strength_calculation.Shift_1(f.Qz, h - a1, b - 2 * at2, concrete.RbT);
            else
                rs.kT_Q1z = strength_calculation.Shift_1(f.Qz, h - a2 - at1, b - 2 * at2, concrete.RbT);

            if (f.Mz >= 0)
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, b - a3 - at2, h - at1, concrete.RbT);
            else
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, b - a4 - at2, h - at1, concrete.RbT);
        }

        /// <summary>
        /// Uses the same depth and width choice as get_Q1, plus concrete RbtT and the stirrup
        /// group's RswT and area. Asw1 serves Qz and Asw2 serves Qy.
        /// </summary>
        private void get_Q2(Reinforcement rf, Force f, Result rs)
        {
            if (f.My >= 0)
                rs.kT_Q2z = strength_calculation.Shift_2(f.Qz, h - a1, b - 2 * at2, concrete.RbtT, Asw1.RswT, rf.Asw1S);
            else
                rs.kT_Q2z = strength_calculation.Shift_2(f.Qz, h - a2 - at1, b - 2 * at2, concrete.RbtT, Asw1.RswT, rf.Asw1S);

            if (f.Mz >= 0)
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, b - a3 - at2, h - at1, concrete.RbtT, Asw2.RswT, rf.Asw2S);
            else
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, b - a4 - at2, h - at1, concrete.RbtT, Asw2.RswT, rf.Asw2S);
        }

        /// <summary>
        /// A zero moment writes 0 into the value of the existing result object instead of calling
        /// Shift_3; a nonzero moment replaces that object. The moment is passed with its sign. A
        /// negative one uses the Ac side's Rsc and area, with depth h - a2 - at1.
        /// </summary>
        private void get_MQ(Reinforcement rf, Force f, Result rs)
        {
            double A = rf.Au1S + rf.As1S + rf.Au2S;
            double Ac = rf.Au3S + rf.As2S + rf.Au4S;
            double Rs = (Au1.RsT * rf.Au1S + As1.RsT * rf.As1S + Au2.RsT * rf.Au2S) / A;
            double Rsc = (Au3.RsT * rf.Au3S + As2.RsT * rf.As2S + Au4.RsT * rf.Au4S) / Ac;
            if (f.My == 0)
                rs.kT_MQz.value = 0;
            else if (f.My > 0)
                rs.kT_MQz = strength_calculation.Shift_3(f.My, h - a1, Rs, Asw1.RswT, A, rf.Asw1S);
            else
                rs.kT_MQz = strength_calculation.Shift_3(f.My, h - a2 - at1, Rsc, Asw1.RswT, Ac, rf.Asw1S);

            A = rf.Au1S + rf.As3S + rf.Au3S;
            Ac = rf.Au2S + rf.As4S + rf.Au4S;
            Rs = (Au1.RsT * rf.Au1S + As3.RsT * rf.As3S + Au3.RsT * rf.Au3S) / A;
            Rsc = (Au2.RsT * rf.Au2S + As4.RsT * rf.As4S + Au4.RsT * rf.Au4S) / Ac;
            if (f.Mz == 0)
                rs.kT_MQy.value = 0;
            else if (f.Mz > 0)
                rs.kT_MQy = strength_calculation.Shift_3(f.Mz, b - a3 - at2, Rs, Asw2.RswT, A, rf.Asw2S);
            else
                rs.kT_MQy = strength_calculation.Shift_3(f.Mz, b - a4 - at2, Rsc, Asw2.RswT, Ac, rf.Asw2S);
        }

        /// <summary>
        /// The thermal step depends only on the beam's own fields, so it runs once for all
        /// combinations. Each later step reads only those shared values and the combination's own
        /// objects.
        /// </summary>
        public void Compute()
        {
            get_thermal_calculation();
            foreach(var combination in combinations)
            {
                get_stiffness(combination.parameter, combination.reinforcement);
                get_stiffness_T(combination.parameter, combination.reinforcement);
                get_M(combination.reinforcement, combination.force_norm_full, combination.result);
                get_Q1(combination.force_norm_full, combination.result);
                get_Q2(combination.reinforcement, combination.force_norm_full, combination.result);
                get_MQ(combination.reinforcement, combination.force_norm_full, combination.result);
            }
        }
    }
}
