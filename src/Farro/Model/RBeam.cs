/*
 * Checks a rectangular reinforced concrete beam for the fire rating in REI, using the shared
 * fields inherited from Construction. Compute first runs get_thermal_calculation, which stores the
 * heated layer thicknesses at1 and at2 and sets a temperature T on every bar object. For each
 * entry of combinations, it then fills the Parameter with cold and heated stiffness and the Result
 * with bending and shear values from strength_calculation. Every later step reads those bar
 * objects and at1/at2, so the thermal step has to run before any per-combination method. Bars are
 * grouped by face: Au1, As1, Au2 at depth a1; Au3, As2, Au4 at h - a2; Au1, As3, Au3 at a3; Au2,
 * As4, Au4 at b - a4.
 */
using System;

namespace Farro.Model
{
    class RBeam : Construction
    {
        /// <summary>
        /// Sets a sample section (h = 0.6, b = 0.4, cover 0.05 on each face) and one Combination,
        /// so Compute can run without further input. The four corner bars share one area, the four
        /// side bars another, and the two stirrup areas are equal.
        /// </summary>
        public RBeam()
        {
            Name = "Балка в осях 1-2/А на отм. 0.000 м";
            REI = 90;
            h = 0.600;
            b = 0.400;
            ht = 0.010;
            bt = 0.010;
            L = 1.00;
            kL = 1.00;
            concrete.set("Бетон тяжелый на силикатном заполнителе", "B30");
            rebar_long_class = "A500";
            rebar_cross_class = "A240";
            a1 = 0.050;
            a2 = 0.050;
            a3 = 0.050;
            a4 = 0.050;
            // The writes below go to combinations[0], which is this new entry only while the list
            // was empty before the Add.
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
            combinations[0].force_norm_full.Mz = -0.004903325;
            combinations[0].force_norm_full.Qy = 0;
            combinations[0].force_norm_full.Qz = 0;
        }

        private void get_thermal_calculation()
        {
            // The oneway call on h gives at1 and the twoway call on b gives at2. Later checks cut
            // the width by 2 * at2 but cut the depth by at1 at most once.
            at1 = thermal_calculation.at("oneway", REI, h, concrete);
            at2 = thermal_calculation.at("twoway", REI, b, concrete);


            // Each call takes the section size and the bar position as a pair: distance along h,
            // then distance along b. That is a1 or h - a2 across the depth, a3 or b - a4 across
            // the width, and h / 2 or b / 2 for the mid-side bars. With the defaults, Au4 sits at
            // (0.55, 0.35).
            Au1.T = thermal_calculation.temperature("threeway", REI, concrete, h, a1, b, a3);
            Au2.T = thermal_calculation.temperature("threeway", REI, concrete, h, a1, b, b - a4);
            Au3.T = thermal_calculation.temperature("threeway", REI, concrete, h, h - a2, b, a3);
            Au4.T = thermal_calculation.temperature("threeway", REI, concrete, h, h - a2, b, b - a4);
            As1.T = thermal_calculation.temperature("threeway", REI, concrete, h, a1, b, b / 2);
            As2.T = thermal_calculation.temperature("threeway", REI, concrete, h, h - a2, b, b / 2);
            As3.T = thermal_calculation.temperature("threeway", REI, concrete, h, h / 2, b, a3);
            As4.T = thermal_calculation.temperature("threeway", REI, concrete, h, h / 2, b, b - a4);

            // Both stirrup groups take the hottest of the four corner-bar temperatures, so the
            // shear checks use the worst corner.
            Asw1.T = Math.Max(Math.Max(Au1.T, Au2.T), Math.Max(Au3.T, Au4.T));
            Asw2.T = Asw1.T;
        }
        /// <summary>
        /// For each axis, the three bars on each face are lumped into one layer. Its area is the
        /// sum and its modulus the area-weighted mean of Es. With the default areas, a face sums to
        /// 0.000255 + 0.000113 + 0.000255 = 0.000623, and if all three Es are equal the mean is
        /// that Es. A face whose areas are all zero gives 0/0, so its mean becomes NaN.
        /// </summary>
        private void get_stiffness(Parameter cp, Reinforcement rf)
        {
            double first_As_sum = rf.Au1S + rf.As1S + rf.Au2S;
            double second_As_sum = rf.Au3S + rf.As2S + rf.Au4S;
            double first_RsE_average = (Au1.Es * rf.Au1S + As1.Es * rf.As1S + Au2.Es * rf.Au2S) / first_As_sum;
            double second_RsE_average = (Au3.Es * rf.Au3S + As2.Es * rf.As2S + Au4.Es * rf.Au4S) / second_As_sum;
            // The last four arguments are zero here, so no heated layer is taken off the section;
            // get_stiffness_T passes the layer thicknesses in these slots instead.
            cp.EJz = strength_calculation.Stiffness_Rectangular(h, b, concrete.Eb, first_RsE_average, second_RsE_average, first_As_sum, second_As_sum, a1, a2, 0.0, 0.0, 0.0, 0.0);

            first_As_sum = rf.Au1S + rf.As3S + rf.Au3S;
            second_As_sum = rf.Au2S + rf.As4S + rf.Au4S;
            first_RsE_average = (Au1.Es * rf.Au1S + As3.Es * rf.As3S + Au3.Es * rf.Au3S) / first_As_sum;
            second_RsE_average = (Au2.Es * rf.Au2S + As4.Es * rf.As4S + Au4.Es * rf.Au4S) / second_As_sum;
            // Width and height swap places for the other axis, with the a3 and a4 faces as the two
            // layers.
            cp.EJy = strength_calculation.Stiffness_Rectangular(b, h, concrete.Eb, first_RsE_average, second_RsE_average, first_As_sum, second_As_sum, a3, a4, 0.0, 0.0, 0.0, 0.0);
        }
        /// <summary>
        /// Same face lumping as get_stiffness but with the heated modulus EsT, writing EJz_T and
        /// EJy_T instead of the cold values.
        /// </summary>
        private void get_stiffness_T(Parameter cp, Reinforcement rf)
        {
            double first_As_sum = rf.Au1S + rf.As1S + rf.Au2S;
            double second_As_sum = rf.Au3S + rf.As2S + rf.Au4S;
            double first_RsE_average = (Au1.EsT * rf.Au1S + As1.EsT * rf.As1S + Au2.EsT * rf.Au2S) / first_As_sum;
            double second_RsE_average = (Au3.EsT * rf.Au3S + As2.EsT * rf.As2S + Au4.EsT * rf.Au4S) / second_As_sum;
            // at1 goes into only one of the two depth slots while at2 fills both width slots,
            // matching one heated layer across h and two across b.
            cp.EJz_T = strength_calculation.Stiffness_Rectangular(h, b, concrete.Eb, first_RsE_average, second_RsE_average, first_As_sum, second_As_sum, a1, a2, at1, 0.0, at2, at2);

            first_As_sum = rf.Au1S + rf.As3S + rf.Au3S;
            second_As_sum = rf.Au2S + rf.As4S + rf.Au4S;
            first_RsE_average = (Au1.EsT * rf.Au1S + As3.EsT * rf.As3S + Au3.EsT * rf.Au3S) / first_As_sum;
            second_RsE_average = (Au2.EsT * rf.Au2S + As4.EsT * rf.As4S + Au4.EsT * rf.Au4S) / second_As_sum;
            // Because width and height are swapped for this axis, at2 fills the first two slots
            // and at1 only the last one.
            cp.EJy_T = strength_calculation.Stiffness_Rectangular(b, h, concrete.Eb, first_RsE_average, second_RsE_average, first_As_sum, second_As_sum, a3, a4, at2, at2, 0.0, at1);
        }
        /// <summary>
        /// Checks bending about each axis with the heated values RsT and EsT, grouped per face as
        /// in get_stiffness_T. The sign of the moment picks which face leads: positive keeps the
        /// order, negative swaps the groups, their averages and their covers and passes the
        /// magnitude. Only the leading group's EsT average is passed. A zero moment takes the
        /// negative branch with Math.Abs(0) = 0.
        /// </summary>
        private void get_M(Reinforcement rf, Force f, Result rs)
        {
            double  first_As_sum = rf.Au1S + rf.As1S + rf.Au2S;
            double second_As_sum = rf.Au3S + rf.As2S + rf.Au4S;
            double first_RsT_average = (Au1.RsT * rf.Au1S + As1.RsT * rf.As1S + Au2.RsT * rf.Au2S) / first_As_sum;
            double second_RsT_average = (Au3.RsT * rf.Au3S + As2.RsT * rf.As2S + Au4.RsT * rf.Au4S) / second_As_sum;
            double first_RsE_average = (Au1.EsT * rf.Au1S + As1.EsT * rf.As1S + Au2.EsT * rf.Au2S) / first_As_sum;
            double second_RsE_average = (Au3.EsT * rf.Au3S + As2.EsT * rf.As2S + Au4.EsT * rf.Au4S) / second_As_sum;
            if (f.My > 0)
            {
                // The width loses at2 on both sides; the last argument is 0.0 in this branch and
                // at1 in the negative one.
                rs.kT_Mz = strength_calculation.Bending(h, b - 2.0 * at2, 0.0, f.My, concrete.RbT, first_RsT_average, second_RsT_average, first_RsE_average, first_As_sum, second_As_sum, a1, a2, 0.0);
            }
            else
            {
                rs.kT_Mz = strength_calculation.Bending(h, b - 2.0 * at2, 0.0, Math.Abs(f.My), concrete.RbT, second_RsT_average, first_RsT_average, second_RsE_average, second_As_sum, first_As_sum, a2, a1, at1);
            }

            first_As_sum = rf.Au1S + rf.As3S + rf.Au3S;
            second_As_sum = rf.Au2S + rf.As4S + rf.Au4S;
            first_RsT_average = (Au1.RsT * rf.Au1S + As3.RsT * rf.As3S + Au3.RsT * rf.Au3S) / first_As_sum;
            second_RsT_average = (Au2.RsT * rf.Au2S + As4.RsT * rf.As4S + Au4.RsT * rf.Au4S) / second_As_sum;
            first_RsE_average = (Au1.EsT * rf.Au1S + As3.EsT * rf.As3S + Au3.EsT * rf.Au3S) / first_As_sum;
            second_RsE_average = (Au2.EsT * rf.Au2S + As4.EsT * rf.As4S + Au4.EsT * rf.Au4S) / second_As_sum;
            // With the default Mz = -0.004903325 this takes the else branch: 0.004903325 is passed
            // with the a4-face group (Au2, As4, Au4) leading and covers a4, a3.
            if (f.Mz > 0)
            {
                // For this axis the section is b deep and h - at1 wide, and at2 is the last
                // argument in both branches.
                rs.kT_My = strength_calculation.Bending(b, h - at1, 0.0, f.Mz, concrete.RbT, first_RsT_average, second_RsT_average, first_RsE_average, first_As_sum, second_As_sum, a3, a4, at2);
            }
            else
            {
                rs.kT_My = strength_calculation.Bending(b, h - at1, 0.0, Math.Abs(f.Mz), concrete.RbT, second_RsT_average, first_RsT_average, second_RsE_average, second_As_sum, first_As_sum, a4, a3, at2);
            }
        }
        /// <summary>
        /// Checks shear per direction with Shift_1 and the heated concrete value RbT. The sign of
        /// the moment in the same plane picks the working depth: non-negative My uses h - a1,
        /// negative My uses h - a2 - at1. For Qy the depth is b minus a3 or a4 and minus at2, with
        /// h - at1 as the width.
        /// </summary>
        private void get_Q1(Force f, Result rs)
        {
            if (f.My >= 0)
            {
                rs.kT_Q1z = strength_calculation.Shift_1(f.Qz, h - a1, b - 2.0 * at2, concrete.RbT);
            }
            else
            {
                rs.kT_Q1z = strength_calculation.Shift_1(f.Qz, h - a2 - at1, b - 2.0 * at2, concrete.RbT);
            }
            if (f.Mz >= 0)
            {
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, b - a3 - at2, h - at1, concrete.RbT);
            }
            else
            {
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, b - a4 - at2, h - at1, concrete.RbT);
            }

        }
        /// <summary>
        /// Same depth and width choices as get_Q1, but through Shift_2 with the tensile value RbtT
        /// and the stirrups. Asw1 and its hottest-corner RswT serve Qz; Asw2 serves Qy.
        /// </summary>
        private void get_Q2(Reinforcement rf, Force f, Result rs)
        {
            if (f.My >= 0)
            {
                rs.kT_Q2z = strength_calculation.Shift_2(f.Qz, h - a1, b - 2.0 * at2, concrete.RbtT, Asw1.RswT, rf.Asw1S);
            }
            else
            {
                rs.kT_Q2z = strength_calculation.Shift_2(f.Qz, h - a2 - at1, b - 2.0 * at2, concrete.RbtT, Asw1.RswT, rf.Asw1S);
            }
            if (f.Mz >= 0)
            {
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, b - a3 - at2, h - at1, concrete.RbtT, Asw2.RswT, rf.Asw2S);
            }
            else
            {
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, b - a4 - at2, h - at1, concrete.RbtT, Asw2.RswT, rf.Asw2S);
            }
        }
        /// <summary>
        /// Calls Shift_3 per plane with the moment, the working depth, and the mean RsT and total
        /// area of the face group chosen by the moment's sign, plus the stirrups. Unlike get_M, the
        /// signed moment is passed as is, not its magnitude. A zero moment skips Shift_3 and only
        /// sets value to 0 on the Result member already in place.
        /// </summary>
        private void get_MQ(Reinforcement rf, Force f, Result rs)
        {
            double first_As_sum = rf.Au1S + rf.As1S + rf.Au2S;
            double second_As_sum = rf.Au3S + rf.As2S + rf.Au4S;
            double first_RsT_average = (Au1.RsT * rf.Au1S + As1.RsT * rf.As1S + Au2.RsT * rf.Au2S) / first_As_sum;
            double second_RsT_average = (Au3.RsT * rf.Au3S + As2.RsT * rf.As2S + Au4.RsT * rf.Au4S) / second_As_sum;
            if (f.My == 0)
            {
                rs.kT_MQz.value = 0;
            }
            else if (f.My > 0)
            {
                rs.kT_MQz = strength_calculation.Shift_3(f.My, h - a1, first_RsT_average, Asw1.RswT, first_As_sum, rf.Asw1S);
            }
            else
            {
                rs.kT_MQz = strength_calculation.Shift_3(f.My, h - a2 - at1, second_RsT_average, Asw1.RswT, second_As_sum, rf.Asw1S);
            }

            first_As_sum = rf.Au1S + rf.As3S + rf.Au3S;
            second_As_sum = rf.Au2S + rf.As4S + rf.Au4S;
            first_RsT_average = (Au1.RsT * rf.Au1S + As3.RsT * rf.As3S + Au3.RsT * rf.Au3S) / first_As_sum;
            second_RsT_average = (Au2.RsT * rf.Au2S + As4.RsT * rf.As4S + Au4.RsT * rf.Au4S) / second_As_sum;
            if (f.Mz == 0)
            {
                rs.kT_MQy.value = 0;
            }
            else if (f.Mz > 0)
            {
                rs.kT_MQy = strength_calculation.Shift_3(f.Mz, b - a3 - at2, first_RsT_average, Asw2.RswT, first_As_sum, rf.Asw2S);
            }
            else
            {
                rs.kT_MQy = strength_calculation.Shift_3(f.Mz, b - a4 - at2, second_RsT_average, Asw2.RswT, second_As_sum, rf.Asw2S);
            }            
        }

        /// <summary>
        /// The thermal step runs once for the whole beam, since geometry, REI and concrete are
        /// shared by all combinations. Each combination's steps then write only into that
        /// combination's own Parameter and Result.
        /// </summary>
        public void Compute()
        {
            get_thermal_calculation();

            foreach (var e in combinations)
            {
                get_stiffness(e.parameter, e.reinforcement);
                get_stiffness_T(e.parameter, e.reinforcement);
                get_M(e.reinforcement, e.force_norm_full, e.result);
                get_Q1(e.force_norm_full, e.result);
                get_Q2(e.reinforcement, e.force_norm_full, e.result);
                get_MQ(e.reinforcement, e.force_norm_full, e.result);
            }
        }
    }
}
