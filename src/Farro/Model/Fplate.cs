/*
 * A ready-made plate case: the constructor fills Construction with fixed geometry, materials and
 * one load combination, and Compute runs the calculation under fire. Compute first sets at1 and
 * each bar's temperature through thermal_calculation, and each T assignment makes the Rebar
 * recompute its heated values. Then, for every Combination, it writes normal and heated stiffness
 * into its Parameter and the bending results into its Result. The x direction pairs As1/As2 with
 * a1/a2 and Asw1, the y direction As3/As4 with a3/a4 and Asw2. The sign of the moment decides
 * which bar of a pair is passed first.
 */
using System;

namespace Farro.Model
{
    class Fplate : Construction
    {
        public Fplate()
        {
            Name = "Плита в осях 1-2/А-Б на отм. 0.000 м";
            REI = 90;

            h = 0.200;
            b = 1.000;
            ht = 0.010;
            bt = 0.010;

            L = 1;
            kL = 1;

            // Materials come after geometry but before any temperature, since setting the rebar
            // classes resets every bar's T to 20.
            concrete.set("Бетон тяжелый на силикатном заполнителе", "B25");
            rebar_long_class = "A500";
            rebar_cross_class = "A240";

            a1 = 0.030;
            a2 = 0.040;
            a3 = 0.040;
            a4 = 0.030;

            // Index 0 is the combination just added; As2S–As4S copy the double value of As1S, so a
            // later edit to one area leaves the others unchanged.
            combinations.Add(new Combination());
            combinations[0].reinforcement.As1S = 0.000565;
            combinations[0].reinforcement.As2S = combinations[0].reinforcement.As1S;
            combinations[0].reinforcement.As3S = combinations[0].reinforcement.As1S;
            combinations[0].reinforcement.As4S = combinations[0].reinforcement.As1S;

            combinations[0].reinforcement.Asw1S = 0;
            combinations[0].reinforcement.Asw2S = combinations[0].reinforcement.Asw1S;



            combinations[0].force_norm_full.Mx = 0.02941995;
            combinations[0].force_norm_full.My = -0.019613300;
            combinations[0].force_norm_full.Qx = 0;
            combinations[0].force_norm_full.Qy = 0;
        }

        /// <summary>
        /// Must run before the stiffness and bending steps, which read at1 and the heated RsT,
        /// RscT, RswT and EsT that each T assignment recomputes. As2 and As4 are evaluated at h
        /// minus their offset, e.g. 0.200 − 0.040 = 0.160, while As1 and As3 use a1 and a3
        /// directly; the stirrups take the depths of As1 and As3.
        /// </summary>
        void get_thermal_calculation()
        {
            at1 = thermal_calculation.at("oneway", REI, h, concrete);
            at2 = 0;

            As1.T = thermal_calculation.temperature("oneway", REI, concrete, h, a1, 0, 0);
            As2.T = thermal_calculation.temperature("oneway", REI, concrete, h, h - a2, 0, 0);

            As3.T = thermal_calculation.temperature("oneway", REI, concrete, h, a3, 0, 0);
            As4.T = thermal_calculation.temperature("oneway", REI, concrete, h, h - a4, 0, 0);

            Asw1.T = thermal_calculation.temperature("oneway", REI, concrete, h, a1, 0, 0);
            Asw2.T = thermal_calculation.temperature("oneway", REI, concrete, h, a3, 0, 0);
        }

        /// <summary>
        /// Normal-temperature stiffness: EJx from the As1/As2 pair, EJy from As3/As4, using Eb and
        /// Es with 0 in the last four arguments.
        /// </summary>
        void get_stiffness(Parameter cp, Reinforcement rf)
        {
            cp.EJx = strength_calculation.Stiffness_Rectangular(h, b, concrete.Eb, As1.Es, As2.Es, rf.As1S, rf.As2S, a1, a2, 0, 0, 0, 0);
            cp.EJy = strength_calculation.Stiffness_Rectangular(h, b, concrete.Eb, As3.Es, As4.Es, rf.As3S, rf.As4S, a3, a4, 0, 0, 0, 0);
        }

        /// <summary>
        /// Same call as get_stiffness but with EbT and EsT, and with at1 where the normal version
        /// passes 0, so at1 must already be set.
        /// </summary>
        void get_stiffness_T(Parameter cp, Reinforcement rf)
        {
            cp.EJx_T = strength_calculation.Stiffness_Rectangular(h, b, concrete.EbT, As1.EsT, As2.EsT, rf.As1S, rf.As2S, a1, a2, at1, 0, 0, 0);
            cp.EJy_T = strength_calculation.Stiffness_Rectangular(h, b, concrete.EbT, As3.EsT, As4.EsT, rf.As3S, rf.As4S, a3, a4, at1, 0, 0, 0);
        }



        /// <summary>
        /// A positive moment passes the first bar of the pair first, with 0 as last argument; zero
        /// or negative swaps bars, areas and offsets, passes the magnitude and passes at1. Fplate's
        /// My of -0.0196133 takes the swapped branch with As4 first and 0.0196133 as moment.
        /// </summary>
        void get_M(Reinforcement rf, Force f, Result rs)
        {
            if (f.Mx > 0)
            {
                rs.kT_Mx = strength_calculation.Bending(h, b, 0, f.Mx, concrete.RbT, As1.RsT, As2.RscT, As1.EsT, rf.As1S, rf.As2S, a1, a2 , 0);
            }
            else
            {
                rs.kT_Mx = strength_calculation.Bending(h, b, 0, Math.Abs(f.Mx), concrete.RbT, As2.RsT, As1.RscT, As2.EsT, rf.As2S, rf.As1S, a2, a1, at1);
            }
            if (f.My > 0)
            {
                rs.kT_My = strength_calculation.Bending(h, b, 0, f.My, concrete.RbT, As3.RsT, As4.RscT, As3.EsT, rf.As3S, rf.As4S, a3, a4, 0);
            }
            else
            {
                rs.kT_My = strength_calculation.Bending(h, b, 0, Math.Abs(f.My), concrete.RbT, As4.RsT, As3.RscT, As4.EsT, rf.As4S, rf.As3S, a4, a3, at1);
            }
        }

        /// <summary>
        /// Unlike get_M, a zero moment takes the first branch here; the depth passed is h − a1,
        /// e.g. 0.200 − 0.030 = 0.170, or h − a2 − at1 for a negative moment.
        /// </summary>
        void get_Q1(Force f, Result rs)
        {
            if (f.Mx >= 0)
            {
                rs.kT_Q1x = strength_calculation.Shift_1(f.Qx, h-a1, b, concrete.RbT);
            }
            else
            {
                rs.kT_Q1x = strength_calculation.Shift_1(f.Qx, h-a2-at1 , b, concrete.RbT);
            }
            if (f.My >= 0)
            {
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, h - a3, b, concrete.RbT);
            }
            else
            {
                rs.kT_Q1y = strength_calculation.Shift_1(f.Qy, h - a4 - at1, b, concrete.RbT);
            }
        }

        /// <summary>
        /// Same branching and depths as get_Q1, adding the stirrup strength RswT and area Asw1S for
        /// x, Asw2 and Asw2S for y.
        /// </summary>
        void get_Q2(Reinforcement rf, Force f, Result rs)
        {
            if (f.Mx >= 0)
            {
                rs.kT_Q2x = strength_calculation.Shift_2(f.Qx, h - a1, b, concrete.RbtT, Asw1.RswT, rf.Asw1S);
            }
            else
            {
                rs.kT_Q2x = strength_calculation.Shift_2(f.Qx, h -a2-at1 , b, concrete.RbtT, Asw1.RswT, rf.Asw1S);
            }
            if (f.My >= 0)
            {
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, h - a3, b, concrete.RbtT, Asw2.RswT, rf.Asw2S);
            }
            else
            {
                rs.kT_Q2y = strength_calculation.Shift_2(f.Qy, h - a4 - at1, b, concrete.RbtT, Asw2.RswT, rf.Asw2S);
            }
        }
        /// <summary>
        /// For a zero moment the existing item's value is set to 0 in place, which raises no
        /// PropertyChanged on Result; otherwise the moment goes in with its sign, and the sign
        /// picks bar and depth as in get_Q1.
        /// </summary>
        void get_MQ(Reinforcement rf, Force f, Result rs)
        {
            if (f.Mx == 0)
            {
                rs.kT_MQx.value = 0;
            }
            else
            {
                if (f.Mx > 0)
                {
                    rs.kT_MQx = strength_calculation.Shift_3(f.Mx, h - a1, As1.RsT, Asw1.RswT, rf.As1S, rf.Asw1S);
                }
                else
                {
                    rs.kT_MQx = strength_calculation.Shift_3(f.Mx, h - a2 - at1, As2.RsT, Asw1.RswT, rf.As2S, rf.Asw1S);
                }
            }
            if (f.My == 0)
            {
                rs.kT_MQy.value = 0;
            }
            else
            {
                if (f.My > 0)
                {
                    rs.kT_MQy = strength_calculation.Shift_3(f.My, h - a3, As3.RsT, Asw2.RswT, rf.As3S, rf.Asw2S);
                }
                else
                {
                    rs.kT_MQy = strength_calculation.Shift_3(f.My, h - a4 - at1, As4.RsT, Asw2.RswT, rf.As4S, rf.Asw2S);
                }
            }
        }

        /// <summary>
        /// Thermal values are computed once for the whole plate, then every combination uses its
        /// force_norm_full; get_stiffness_T and get_M depend on the thermal step having run first.
        /// </summary>
        public void Compute()
        {
            get_thermal_calculation();
            foreach (Combination item in combinations)
            {
                get_stiffness(item.parameter, item.reinforcement);
                get_stiffness_T(item.parameter, item.reinforcement);
                get_M(item.reinforcement, item.force_norm_full, item.result);
            }

        }
    }
}
