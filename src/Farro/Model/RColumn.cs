/*
 * Checks a rectangular reinforced concrete column for the fire rating in REI, reading and writing
 * the shared fields of Construction. Compute runs get_thermal_calculation once, heating all four
 * faces with "fourway" temperatures and "twoway" layers on both h and b. For each combination it
 * then fills stiffness, axial force with bending, shear, and moment with shear results. get_N
 * combines Nx with the moments and, under compression, reads the heated stiffness written by
 * get_stiffness_T, so that call must come first. Bar groups per face: Au1, As1, Au2 at a1; Au3,
 * As2, Au4 at h - a2; Au1, As3, Au3 at a3; Au2, As4, Au4 at b - a4.
 */
using System;

namespace Farro.Model
{
    class RColumn : Construction
    {
        /// <summary>
        /// Sets a sample square section 0.4 by 0.4 with covers of 0.05, and L = 3.0 and kL = 1.0,
        /// which get_N passes to the compression check.
        /// </summary>
        public RColumn()
        {
            Name = "Колонна в осях 1/А на отм. 0.000 м";
            REI = 90;
            h = 0.400;
            b = 0.400;
            ht = 0.010;
            bt = 0.010;
            L = 3.00;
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
            // Nx is negative, so get_N sends this combination to Eccentric_Compression with |Nx| =
            // 0.784532.
            combinations[0].force_norm_full.Nx = (-0.784532);
            combinations[0].force_norm_full.My = 0.02941995;
            combinations[0].force_norm_full.Mz = (-0.04903325);
            combinations[0].force_norm_full.Qy = 0;
            combinations[0].force_norm_full.Qz = 0;
        }

        private void get_thermal_calculation() 
        {
            // Both layers use twoway, so the widths passed to later checks lose 2 * at1 or 2 *
            // at2, and working depths lose one layer.
            at1 = thermal_calculation.at("twoway", REI, h, concrete);
            at2 = thermal_calculation.at("twoway", REI, b, concrete);

            // Positions are passed as (distance along h, distance along b). With h = b = 0.4 and
            // every cover 0.05, each corner bar sits at 0.05 or 0.35 on both axes, and each side
            // bar at 0.2 on one of them.
            Au1.T = thermal_calculation.temperature("fourway", REI, concrete, h, a1, b, a3);
            Au2.T = thermal_calculation.temperature("fourway", REI, concrete, h, a1, b, b - a4);
            Au3.T = thermal_calculation.temperature("fourway", REI, concrete, h, h - a2, b, a3);
            Au4.T = thermal_calculation.temperature("fourway", REI, concrete, h, h - a2, b, b - a4);
            As1.T = thermal_calculation.temperature("fourway", REI, concrete, h , a1, b, b / 2);
            As2.T = thermal_calculation.temperature("fourway", REI, concrete, h , h - a2, b, b / 2);
            As3.T = thermal_calculation.temperature("fourway", REI, concrete, h, h / 2, b, a3);
            As4.T = thermal_calculation.temperature("fourway", REI, concrete, h, h / 2, b, b - a4);

            // Both stirrup groups take the hottest of the four corner-bar temperatures.
            Asw1.T = Math.Max(Math.Max(Au1.T, Au2.T), Math.Max(Au3.T, Au4.T));
            Asw2.T = Asw1.T;
        }
        /// <summary>
        /// For each axis, the three bars on a face are lumped into one layer: area summed, Es
        /// averaged by area. With the defaults, each face sums to 0.000623, and equal Es values
        /// average to that Es. A face with zero total area gives 0/0, so its mean becomes NaN.
        /// </summary>
        private void get_stiffness(Parameter cp, Reinforcement rf)
        {
            double first_As_sum = rf.Au1S + rf.As1S + rf.Au2S;
            double second_As_sum = rf.Au3S + rf.As2S + rf.Au4S;
            double first_RsE_average = (Au1.Es * rf.Au1S + As1.Es * rf.As1S + Au2.Es * rf.Au2S) / first_As_sum;
            double second_RsE_average = (Au3.Es * rf.Au3S + As2.Es * rf.As2S + Au4.Es * rf.Au4S) / second_As_sum;
            // Zeros in the last four slots mean no heated layer is removed from the cold section.
            cp.EJz = strength_calculation.Stiffness_Rectangular(h, b, concrete.Eb, first_RsE_average, second_RsE_average, first_As_sum, second_As_sum, a1, a2, 0.0, 0.0, 0.0, 0.0);

            first_As_sum = rf.Au1S + rf.As3S + rf.Au3S;
            second_As_sum = rf.Au2S + rf.As4S + rf.Au4S;
            first_RsE_average = (Au1.Es * rf.Au1S + As3.Es * rf.As3S + Au3.Es * rf.Au3S) / first_As_sum;
            second_RsE_average = (Au2.Es * rf.Au2S + As4.Es * rf.As4S + Au4.Es * rf.Au4S) / second_As_sum;
            cp.EJy = strength_calculation.Stiffness_Rectangular(b, h, concrete.Eb, first_RsE_average, second_RsE_average, first_As_sum, second_As_sum, a3, a4, 0.0, 0.0, 0.0, 0.0);
        }
        /// <summary>
        /// Heated stiffness with EsT. All four layer slots get a thickness, since every face is
        /// heated: at1 twice and at2 twice. get_N reads EJz_T and EJy_T from here.
        /// </summary>
        private void get_stiffness_T(Parameter cp, Reinforcement rf)
        {
            double first_As_sum = rf.Au1S + rf.As1S + rf.Au2S;
            double second_As_sum = rf.Au3S + rf.As2S + rf.Au4S;
            double first_RsE_average = (Au1.EsT * rf.Au1S + As1.EsT * rf.As1S + Au2.EsT * rf.Au2S) / first_As_sum;
            double second_RsE_average = (Au3.EsT * rf.Au3S + As2.EsT * rf.As2S + Au4.EsT * rf.Au4S) / second_As_sum;
            cp.EJz_T = strength_calculation.Stiffness_Rectangular(h, b, concrete.Eb, first_RsE_average, second_RsE_average, first_As_sum, second_As_sum, a1, a2, at1, at1, at2, at2);

            first_As_sum = rf.Au1S + rf.As3S + rf.Au3S;
            second_As_sum = rf.Au2S + rf.As4S + rf.Au4S;
            first_RsE_average = (Au1.EsT * rf.Au1S + As3.EsT * rf.As3S + Au3.EsT * rf.Au3S) / first_As_sum;
            second_RsE_average = (Au2.EsT * rf.Au2S + As4.EsT * rf.As4S + Au4.EsT * rf.Au4S) / second_As_sum;
            cp.EJy_T = strength_calculation.Stiffness_Rectangular(b, h, concrete.Eb, first_RsE_average, second_RsE_average, first_As_sum, second_As_sum, a3, a4, at2, at2, at1, at1);
        }
        /// <summary>
        /// A positive Nx goes to Eccentric_Stretching and a negative Nx to Eccentric_Compression,
        /// which receives the magnitude. With Nx equal to zero, both kT_Ny.value and kT_Nz.value
        /// are set to 0.
        /// </summary>
        private void get_N(Parameter cp, Reinforcement rf, Force f, Result rs)
        {
            if (f.Nx == 0)
            {
                rs.kT_Ny.value = 0;
                rs.kT_Nz.value = 0;
            }
            else if (f.Nx > 0)
            {
                // Stretching branch. Face groups and heated averages are built as in
                // get_stiffness_T, with RsT added. A non-negative My keeps the a1 face first; a
                // negative one swaps groups, averages and covers and passes |My|. Only the leading
                // face's EsT average goes in.
                double first_As_sum = rf.Au1S + rf.As1S + rf.Au2S;
                double second_As_sum = rf.Au3S + rf.As2S + rf.Au4S;
                double first_RsT_average = (Au1.RsT * rf.Au1S + As1.RsT * rf.As1S + Au2.RsT * rf.Au2S) / first_As_sum;
                double second_RsT_average = (Au3.RsT * rf.Au3S + As2.RsT * rf.As2S + Au4.RsT * rf.Au4S) / second_As_sum;
                double first_RsE_average = (Au1.EsT * rf.Au1S + As1.EsT * rf.As1S + Au2.EsT * rf.Au2S) / first_As_sum;
                double second_RsE_average = (Au3.EsT * rf.Au3S + As2.EsT * rf.As2S + Au4.EsT * rf.Au4S) / second_As_sum;
                if (f.My >= 0)
                {
                    // The section passed is h deep and b - 2 * at2 wide, with the length L and the
                    // signed Nx, which is positive here.
                    rs.kT_Nz = strength_calculation.Eccentric_Stretching(h, b - 2.0 * at2, L, f.Nx, f.My, concrete.RbT, first_RsT_average, second_RsT_average, first_RsE_average, first_As_sum, second_As_sum, a1, a2, at1);
                }
                else
                {
                    rs.kT_Nz = strength_calculation.Eccentric_Stretching(h, b - 2.0 * at2, L, f.Nx, Math.Abs(f.My), concrete.RbT, second_RsT_average, first_RsT_average, second_RsE_average, second_As_sum, first_As_sum, a2, a1, at1);
                }

                first_As_sum = rf.Au1S + rf.As3S + rf.Au3S;
                second_As_sum = rf.Au2S + rf.As4S + rf.Au4S;
                first_RsT_average = (Au1.RsT * rf.Au1S + As3.RsT * rf.As3S + Au3.RsT * rf.Au3S) / first_As_sum;
                second_RsT_average = (Au2.RsT * rf.Au2S + As4.RsT * rf.As4S + Au4.RsT * rf.Au4S) / second_As_sum;
                first_RsE_average = (Au1.EsT * rf.Au1S + As3.EsT * rf.As3S + Au3.EsT * rf.Au3S) / first_As_sum;
                second_RsE_average = (Au2.EsT * rf.Au2S + As4.EsT * rf.As4S + Au4.EsT * rf.Au4S) / second_As_sum;
                if (f.Mz >= 0)
                {
                    // About the other axis the roles swap: b is the depth, h - 2 * at1 the width,
                    // and at2 the last argument.
                    rs.kT_Ny = strength_calculation.Eccentric_Stretching(b, h - 2.0 * at1, L, f.Nx, f.Mz, concrete.RbT, first_RsT_average, second_RsT_average, first_RsE_average, first_As_sum, second_As_sum, a3, a4, at2);
                }
                else
                {
                    rs.kT_Ny = strength_calculation.Eccentric_Stretching(b, h - 2.0 * at1, L, f.Nx, Math.Abs(f.Mz), concrete.RbT, second_RsT_average, first_RsT_average, second_RsE_average, second_As_sum, first_As_sum, a4, a3, at2);
                }
            }
            else
            {
                // Compression branch. It uses the same grouping as the stretching branch, but the
                // check also takes kL, the heated stiffness from cp and the heated concrete
                // modulus EbT, and receives |Nx|.
                double first_As_sum = rf.Au1S + rf.As1S + rf.Au2S;
                double second_As_sum = rf.Au3S + rf.As2S + rf.Au4S;
                double first_RsT_average = (Au1.RsT * rf.Au1S + As1.RsT * rf.As1S + Au2.RsT * rf.Au2S) / first_As_sum;
                double second_RsT_average = (Au3.RsT * rf.Au3S + As2.RsT * rf.As2S + Au4.RsT * rf.Au4S) / second_As_sum;
                double first_RsE_average = (Au1.EsT * rf.Au1S + As1.EsT * rf.As1S + Au2.EsT * rf.Au2S) / first_As_sum;
                double second_RsE_average = (Au3.EsT * rf.Au3S + As2.EsT * rf.As2S + Au4.EsT * rf.Au4S) / second_As_sum;
                // As in the stretching branch, the My check writes kT_Nz and the Mz check writes
                // kT_Ny.
                if (f.My >= 0)
                {
                    // cp.EJz_T is read here, so get_stiffness_T has to have run for this
                    // combination first.
                    rs.kT_Nz = strength_calculation.Eccentric_Compression(h, b - 2.0 * at2, L, kL, cp.EJz_T, Math.Abs(f.Nx), f.My, concrete.RbT, first_RsT_average, second_RsT_average, concrete.EbT, first_RsE_average, first_As_sum, second_As_sum, a1, a2, at1);
                }
                else
                {
                    rs.kT_Nz = strength_calculation.Eccentric_Compression(h, b - 2.0 * at2, L, kL, cp.EJz_T, Math.Abs(f.Nx), Math.Abs(f.My), concrete.RbT, second_RsT_average, first_RsT_average, concrete.EbT, second_RsE_average, second_As_sum, first_As_sum, a2, a1, at1);
                }

                first_As_sum = rf.Au1S + rf.As3S + rf.Au3S;
                second_As_sum = rf.Au2S + rf.As4S + rf.Au4S;
                first_RsT_average = (Au1.RsT * rf.Au1S + As3.RsT * rf.As3S + Au3.RsT * rf.Au3S) / first_As_sum;
                second_RsT_average = (Au2.RsT * rf.Au2S + As4.RsT * rf.As4S + Au4.RsT * rf.Au4S) / second_As_sum;
                first_RsE_average = (Au1.EsT * rf.Au1S + As3.EsT * rf.As3S + Au3.EsT * rf.Au3S) / first_As_sum;
                second_RsE_average = (Au2.EsT * rf.Au2S + As4.EsT * rf.As4S + Au4.EsT * rf.Au4S) / second_As_sum;
                if (f.Mz >= 0)
                {
                    // EJy_T pairs with the Mz check, which writes kT_Ny.
                    rs.kT_Ny = strength_calculation.Eccentric_Compression(b, h - 2.0 * at1, L, kL, cp.EJy_T, Math.Abs(f.Nx), f.Mz, concrete.RbT, first_RsT_average, second_RsT_average, concrete.EbT, first_RsE_average, first_As_sum, second_As_sum, a3, a4, at2);
                }
                else
                {
                    rs.kT_Ny = strength_calculation.Eccentric_Compression(b, h - 2.0 * at1, L, kL, cp.EJy_T, Math.Abs(f.Nx), Math.Abs(f.Mz), concrete.RbT, second_RsT_average, first_RsT_average, concrete.EbT, second_RsE_average, second_As_sum, first_As_sum, a4, a3, at2);
                }
            }
        }
        /// <summary>
        /// Checks shear per plane with Shift_1 and RbT. Each working depth subtracts one heated
        /// layer (at1 for Qz, at2 for Qy) and each width subtracts two, since all faces are heated.
        /// The moment's sign only picks the cover: a1 or a2 for Qz, a3 or a4 for Qy. With the
        /// defaults and My &gt; 0, the Qz depth is 0.4 - 0.05 - at1 = 0.35 - at1.
        /// </summary>
        private void get_Q1(Force f, Result rs)
        {
            if (f.My >= 0)
            {
                rs.kT_Q1z = strength_calculation.Shift_1(f.Qz, h - a1 - at1, b - 2.0 * at2, concrete.RbT);
            }
            else
            {
                rs.kT_Q1z = strength_calculation.Shift_1(f.Qz, h - a2 - at1, b - 2.0 * at2, concrete.RbT);
            }
            if (f.Mz >= 0)
            {
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, b - a3 - at2, h - 2.0 * at1, concrete.RbT);
            }
            else
            {
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, b - a4 - at2, h - 2.0 * at1, concrete.RbT);
            }
        }
        /// <summary>
        /// Same depth and width choices as get_Q1, but through Shift_2 with the tensile value RbtT
        /// and the stirrups. Asw1 and its RswT serve Qz; Asw2 serves Qy.
        /// </summary>
        private void get_Q2(Reinforcement rf, Force f, Result rs)
        {
            if (f.My >= 0)
            {
                rs.kT_Q2z = strength_calculation.Shift_2(f.Qz, h - a1 - at1, b - 2.0 * at2, concrete.RbtT, Asw1.RswT, rf.Asw1S);
            }
            else
            {
                rs.kT_Q2z = strength_calculation.Shift_2(f.Qz, h - a2 - at1, b - 2.0 * at2, concrete.RbtT, Asw1.RswT, rf.Asw1S);
            }
            if (f.Mz >= 0)
            {
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, b - a3 - at2, h - 2.0 * at1, concrete.RbtT, Asw2.RswT, rf.Asw2S);
            }
            else
            {
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, b - a4 - at2, h - 2.0 * at1, concrete.RbtT, Asw2.RswT, rf.Asw2S);
            }
        }
        /// <summary>
        /// Calls Shift_3 with the signed moment, the working depth, and the mean RsT and total area
        /// of the face chosen by the sign. A zero moment skips Shift_3 and sets value to 0 on the
        /// existing Result member. With the defaults, My = 0.02941995 uses h - a1 - at1 and the a1
        /// face. Mz = -0.04903325 uses b - a4 - at2 and the group Au2, As4, Au4.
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
                rs.kT_MQz = strength_calculation.Shift_3(f.My, h - a1 - at1, first_RsT_average, Asw1.RswT, first_As_sum, rf.Asw1S);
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
        /// Inside the loop, get_stiffness_T writes EJz_T and EJy_T into e.parameter before get_N
        /// reads them. The thermal step runs once before the loop because REI, geometry and
        /// concrete are shared across combinations.
        /// </summary>
        public void Compute()
        {
            get_thermal_calculation();

            foreach (var e in combinations)
            {
                get_stiffness(e.parameter, e.reinforcement);
                get_stiffness_T(e.parameter, e.reinforcement);
                get_N(e.parameter, e.reinforcement, e.force_norm_full, e.result);
                get_Q1(e.force_norm_full, e.result);
                get_Q2(e.reinforcement, e.force_norm_full, e.result);
                get_MQ(e.reinforcement, e.force_norm_full, e.result);
            }
        }
    }
}
