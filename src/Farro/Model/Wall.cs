/*
 * Computes fire-resistance checks for a wall over each load combination, following the same
 * pattern as TBeam: one thermal step, then per-combination steps that write into each
 * combination's parameter and result objects. Only the four As groups and the two Asw groups are
 * used, all heated with "twoway" across h, with at2 equal to at1. Within a combination, get_N
 * reads cp.EJy_T, so get_stiffness_T must run before it, as Compute does.
 */
namespace Farro.Model
{
    using System;

    class Wall : Construction
    {
        /// <summary>
        /// Sets up one sample wall with h = 0.2 and b = 1.00 and one combination. As2S copies As1S,
        /// As4S copies As3S, and the two stirrup areas are equal.
        /// </summary>
        public Wall()
        {
            Name = "Стена в осях 1-2/А на отм. 0.000 м";
            REI = 90;
            h = 0.2;
            b = 1.00;
            ht = 0.010;
            bt = 0.010;
            L = 2.50;
            kL = 1.00;
            concrete.set("Бетон тяжелый на силикатном заполнителе", "B25");
            rebar_long_class = "A500";
            rebar_cross_class = "A240";
            a1 = 0.03;
            a2 = 0.03;
            a3 = 0.05;
            a4 = 0.05;

            // Пример
            combinations.Add(new Combination());

            combinations[0].reinforcement.As1S = 0.000252;
            combinations[0].reinforcement.As2S = combinations[0].reinforcement.As1S;
            combinations[0].reinforcement.As3S = 0.000565;
            combinations[0].reinforcement.As4S = combinations[0].reinforcement.As3S;

            combinations[0].reinforcement.Asw1S = 0.000177;
            combinations[0].reinforcement.Asw2S = combinations[0].reinforcement.Asw1S;

            combinations[0].force_norm_full.Nx = 0;
            combinations[0].force_norm_full.Ny = -0.2941995;
            combinations[0].force_norm_full.Mx = 0;
            combinations[0].force_norm_full.My = 0.0196133;
            combinations[0].force_norm_full.Qx = 0;
            combinations[0].force_norm_full.Qy = 0;
        }

        private void get_thermal_calculation()
        {
            // at1 depends only on h, and setting at2 = at1 makes both faces equal. Each bar
            // temperature depends only on its own cover. With a1 = a2 = 0.03 and a3 = a4 = 0.05,
            // As1 and As2 share one temperature and As3 and As4 share another.
            at1 = thermal_calculation.at("twoway", REI, h, concrete);
            at2 = at1;

            As1.T = thermal_calculation.temperature("twoway", REI, concrete, h, a1, 0, 0);
            As2.T = thermal_calculation.temperature("twoway", REI, concrete, h, a2, 0, 0);
            As3.T = thermal_calculation.temperature("twoway", REI, concrete, h, a3, 0, 0);
            As4.T = thermal_calculation.temperature("twoway", REI, concrete, h, a4, 0, 0);

            // The stirrups take the hotter of As3 and As4 only; As1 and As2 do not count here.
            Asw1.T = Math.Max(As3.T, As4.T);
            Asw2.T = Asw1.T;
        }

        /// <summary>
        /// Both calls pass the same h and b; only the bar pair and covers differ. As1 and As2 with
        /// a1 and a2 give EJx, and As3 and As4 with a3 and a4 give EJy. The trailing zeros pass no
        /// thermal reduction.
        /// </summary>
        private void get_stiffness(Parameter cp, Reinforcement rf)
        {
            cp.EJx = strength_calculation.Stiffness_Rectangular(h, b, concrete.Eb, As1.Es, As2.Es, rf.As1S, rf.As2S, a1, a2, 0, 0, 0, 0);
            cp.EJy = strength_calculation.Stiffness_Rectangular(h, b, concrete.Eb, As3.Es, As4.Es, rf.As3S, rf.As4S, a3, a4, 0, 0, 0, 0);
        }

        /// <summary>
        /// Uses concrete.EbT and each bar's EsT, and passes at1 and at2 so both faces are reduced.
        /// </summary>
        private void get_stiffness_T(Parameter cp, Reinforcement rf)
        {
            cp.EJx_T = strength_calculation.Stiffness_Rectangular(h, b, concrete.EbT, As1.EsT, As2.EsT, rf.As1S, rf.As2S, a1, a2, at1, at2, 0, 0);
            cp.EJy_T = strength_calculation.Stiffness_Rectangular(h, b, concrete.EbT, As3.EsT, As4.EsT, rf.As3S, rf.As4S, a3, a4, at1, at2, 0, 0);
        }

        /// <summary>
        /// Chooses by the sign of Ny. Zero writes 0 into the existing result's value. Positive Ny
        /// goes to Eccentric_Stretching. Negative Ny goes to Eccentric_Compression with |Ny|, L, kL
        /// and EJy_T. In the nonzero branches, a negative My swaps the roles and covers of As3 and
        /// As4 and passes |My|. Example: the sample Ny = -0.2941995 and My = 0.0196133 select
        /// compression with As3 first and a3 before a4.
        /// </summary>
        private void get_N(Parameter cp, Reinforcement rf, Force f, Result rs)
        {
            if (f.Ny == 0)
                rs.kT_Ny.value = 0;
            else if (f.Ny > 0)
                if(f.My >= 0)
                    rs.kT_Ny = strength_calculation.Eccentric_Stretching(h, b, L, f.Ny, f.My, concrete.RbT, As3.RsT, As4.RscT, As3.EsT, rf.As3S, rf.As4S, a3, a4, at1);
                else
                    rs.kT_Ny = strength_calculation.Eccentric_Stretching(h, b, L, f.Ny, Math.Abs(f.My), concrete.RbT, As4.RsT, As3.RscT, As4.EsT, rf.As4S, rf.As3S, a4, a3, at1);
            else
                if(f.My >= 0)
                    rs.kT_Ny = strength_calculation.Eccentric_Compression(h, b, L, kL, cp.EJy_T, Math.Abs(f.Ny), f.My, concrete.RbT, As3.RsT, As4.RscT, concrete.EbT, As3.EsT, rf.As3S, rf.As4S, a3, a4, at1);
                else
                    rs.kT_Ny = strength_calculation.Eccentric_Compression(h, b, L, kL, cp.EJy_T, Math.Abs(f.Ny), Math.Abs(f.My), concrete.RbT, As4.RsT, As3.RscT, concrete.EbT, As4.EsT, rf.As4S, rf.As3S, a4, a3, at1);
        }

        /// <summary>
        /// Mx = 0 takes the else branch, which swaps the sides, passes 0 and uses at2 instead of
        /// at1; the sample force has Mx = 0.
        /// </summary>
        private void get_M(Reinforcement rf, Force f, Result rs)
        {
            if (f.Mx > 0)
                rs.kT_Mx = strength_calculation.Bending(h, b, 0, f.Mx, concrete.RbT, As1.RsT, As2.RscT, As1.EsT, rf.As1S, rf.As2S, a1, a2, at1);
            else
                rs.kT_Mx = strength_calculation.Bending(h, b, 0, Math.Abs(f.Mx), concrete.RbT, As2.RsT, As1.RscT, As2.EsT, rf.As2S, rf.As1S, a2, a1, at2);
        }
        
        /// <summary>
        /// Depth is h less the cover chosen by the moment's sign, less at2 when the moment is
        /// non-negative and at1 when it is negative; zero counts as positive. Example: h = 0.2 and
        /// a1 = 0.03 give 0.17 - at2. The width b is not reduced.
        /// </summary>
        private void get_Q1(Force f, Result rs)
        {
            if (f.Mx >= 0)
                rs.kT_Q1x = strength_calculation.Shift_1(f.Qx, h - a1 - at2, b, concrete.RbT);
            else
                rs.kT_Q1x = strength_calculation.Shift_1(f.Qx, h - a2 - at1, b, concrete.RbT);

            if (f.My >= 0)
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, h - a3 - at2, b, concrete.RbT);
            else
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, h - a4 - at1, b, concrete.RbT);
        }

        /// <summary>
        /// Uses the same depth choice as get_Q1, plus RbtT and the stirrup group's RswT and area.
        /// Asw1 serves Qx and Asw2 serves Qy.
        /// </summary>
        private void get_Q2(Reinforcement rf, Force f, Result rs)
        {
            if (f.Mx >= 0)
                rs.kT_Q2x = strength_calculation.Shift_2(f.Qx, h - a1 - at2, b, concrete.RbtT, Asw1.RswT, rf.Asw1S);
            else
                rs.kT_Q2x = strength_calculation.Shift_2(f.Qx, h - a2 - at1, b, concrete.RbtT, Asw1.RswT, rf.Asw1S);

            if (f.My >= 0)
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, h - a3 - at2, b, concrete.RbtT, Asw2.RswT, rf.Asw2S);
            else
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, h - a4 - at1, b, concrete.RbtT, Asw2.RswT, rf.Asw2S);

        }

        /// <summary>
        /// Zero writes only value on the existing result, and nonzero moments are passed with their
        /// sign. Each side uses a single bar group's RsT and area: As1 or As2 for Mx, and As3 or
        /// As4 for My.
        /// </summary>
        private void get_MQ(Reinforcement rf, Force f, Result rs)
        {
            if (f.Mx == 0)
                rs.kT_MQx.value = 0;
            else if (f.Mx > 0)
                rs.kT_MQx = strength_calculation.Shift_3(f.Mx, h - a1 - at2, As1.RsT, Asw1.RswT, rf.As1S, rf.Asw1S);
            else
                rs.kT_MQx = strength_calculation.Shift_3(f.Mx, h - a2 - at1, As2.RsT, Asw1.RswT, rf.As2S, rf.Asw1S);

            if (f.My == 0)
                rs.kT_MQy.value = 0;
            else if (f.My > 0)
                rs.kT_MQy = strength_calculation.Shift_3(f.My, h - a3 - at2, As3.RsT, Asw2.RswT, rf.As3S, rf.Asw2S);
            else
                rs.kT_MQy = strength_calculation.Shift_3(f.My, h - a4 - at1, As4.RsT, Asw2.RswT, rf.As4S, rf.Asw2S);
        }
        /// <summary>
        /// The thermal step uses only the wall's own fields, not any combination, so it runs once
        /// before the loop.
        /// </summary>
        public void Compute()
        {
            get_thermal_calculation();
            foreach (var combination in combinations)
            {
                get_stiffness(combination.parameter, combination.reinforcement);
                get_stiffness_T(combination.parameter, combination.reinforcement);
                get_N(combination.parameter, combination.reinforcement, combination.force_norm_full, combination.result);
                get_M(combination.reinforcement, combination.force_norm_full, combination.result);
            }
        }
    }
}
