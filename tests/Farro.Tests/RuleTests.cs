/*
 * Each test builds a model object directly, sets one input at a time and reads back the derived
 * values. This pins down both the tables and when a setter recomputes: assigning T on a Rebar or
 * Class on a Concrete changes the reduced values at once, without Compute. The static calculation
 * helpers take positional arguments. Many expected numbers are rebuilt from the formulas
 * themselves, so a changed coefficient shows up as a mismatch in the traced value.
 */
using System;
using Farro.Model;
using Xunit;

namespace Farro.Tests
{
    /// <summary>
    /// The material tables, the steel's heat reduction, the heating schemes and the validation
    /// rules that every construction rests on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void Rebar_heated_keeps_reduces_then_drops_to_one_at_the_class_limit()
        {
            // At 249° A500 keeps its normal Rs 500, Rsw 300 and Es 200000, so the reduction starts
            // somewhere from 250° on.
            var bar = new Rebar("A500");
            bar.T = 249;
            Assert.Equal(500, bar.RsT);
            Assert.Equal(300, bar.RswT);
            Assert.Equal(200000, bar.EsT);

            bar.T = 400;
            // At 400° the factor k1 is a sum of two sines. The same k1 scales Rs, Rsc and Rsw, and
            // each result is rounded to a whole number, e.g. round(k1·500).
            double k1 = 0.9349 * Math.Sin(0.002872 * 400 + 0.6785) + 0.3196 * Math.Sin(0.005587 * 400 + 1.589);
            Assert.Equal(Math.Round(k1 * 500), bar.RsT);
            Assert.Equal(bar.RsT, bar.RscT);
            Assert.Equal(Math.Round(k1 * 300), bar.RswT);
            // Es follows its own single-sine factor rather than k1.
            Assert.Equal(Math.Round(1.027 * Math.Sin(0.001059 * 400 + 1.78) * 200000), bar.EsT);

            // One degree decides: 519° still gives a reduced 230, while 520° sets all four values
            // to 1, not 0.
            bar.T = 519;
            Assert.Equal(230, bar.RsT);
            bar.T = 520;
            Assert.Equal(1, bar.RsT);
            Assert.Equal(1, bar.RscT);
            Assert.Equal(1, bar.RswT);
            Assert.Equal(1, bar.EsT);
            bar.T = 600;
            // Past the limit Es stays at 1 instead of following the sine curve.
            Assert.Equal(1, bar.EsT);

            // Cooling back below 250° restores the normal values.
            bar.T = 20;
            Assert.Equal(500, bar.RscT);
        }

        [Fact]
        public void Rebar_class_limits_differ()
        {
            var A240 = new Rebar("A240");
            var A400 = new Rebar("A400");
            var B500 = new Rebar("B500");
            // At 509° A240 and A400 are still reduced, to 140 and 233, while B500 already reads 1.
            A240.T = A400.T = B500.T = 509;
            Assert.Equal(140, A240.RsT);
            Assert.Equal(233, A400.RsT);
            Assert.Equal(1, B500.RsT);
            // At 510° A240 reaches its limit while A400 is still reduced; A400 reads 1 by 550°.
            A240.T = A400.T = 510;
            Assert.Equal(1, A240.RsT);
            Assert.Equal(232, A400.RsT);
            A400.T = 550;
            Assert.Equal(1, A400.RsT);
        }

        [Fact]
        public void Rebar_class_table_and_reset()
        {
            var bar = new Rebar("A240");
            // The constructor fills the strengths from the class table; the tuple is Rsn, Rsw,
            // Rscn, Es.
            Assert.Equal((240, 170, 240, 200000), (bar.Rsn, bar.Rsw, bar.Rscn, bar.Es));
            bar.set("A400");
            Assert.Equal((400, 280), (bar.Rsn, bar.Rsw));
            // The three-argument set takes the class, the area S and the temperature, so B500 at
            // 400° comes back already reduced to 323.
            bar.set("B500", 0.001, 400);
            Assert.Equal((500, 300, 0.001), (bar.Rsn, bar.Rsw, bar.S));
            Assert.Equal(323, bar.RsT);
            // Setting a class resets S to 0 and T to 20, dropping the reduction.
            bar.set("A500");
            Assert.Equal((500, 0, 20, 500), (bar.Rsn, bar.S, bar.T, bar.RsT));
            // An unknown class keeps the previous strengths.
            bar.Class = "A1000";
            Assert.Equal(500, bar.Rsn);
            // A class set on a heated bar is reduced for its temperature at once.
            var hot = new Rebar("A240");
            hot.T = 400;
            hot.Class = "A500";
            // A fresh bar built at 400° serves as the reference, so the class-then-temperature
            // order must give the same RsT as temperature-then-class.
            Assert.Equal(new Rebar("A500") { T = 400 }.RsT, hot.RsT);
        }

        [Fact]
        public void Construction_class_setters_reset_every_bar_of_their_kind()
        {
            var plate = new Fplate();
            // Compute heats the bars, so As1 enters the class change at a reduced 235.
            plate.Compute();
            Assert.Equal(235, plate.As1.RsT);
            // The longitudinal class reaches the bottom, corner and Asw1 bars alike and resets T
            // to 20. As a result RsT is back at the normal 240 until the next Compute.
            plate.rebar_long_class = "A240";
            Assert.Equal((240, 20, 240), (plate.As1.Rsn, plate.As1.T, plate.As1.RsT));
            Assert.Equal(240, plate.Au4.Rsn);
            Assert.Equal("A240", plate.Asw1.Class);
            // The cross class then changes Asw2, which takes A400's Rsw of 280, while As2 keeps
            // the longitudinal 240.
            plate.rebar_cross_class = "A400";
            Assert.Equal(280, plate.Asw2.Rsw);
            Assert.Equal(240, plate.As2.Rsn);
        }

        [Fact]
        public void Concrete_type_and_class_tables()
        {
            var concrete = new Concrete();
            // A new Concrete starts with the default type and class, whose row is checked here:
            // Tcr 500, p 2350, and the coefficients lambda and c.
            Assert.Equal((500, 2350, 1.0425, 1.0835), (concrete.Tcr, concrete.p, concrete.lambda, concrete.c));
            Assert.Equal((18.5, 1.55, 30000), (concrete.Rbn, concrete.Rbtn, concrete.Eb));

            // set takes the type, then the class. The type fixes Tcr, p, lambda and c, and the
            // class fixes Rbn, Rbtn and Eb, so both groups change.
            concrete.set("Бетон тяжелый на карбонатном заполнителе", "B20");
            Assert.Equal((600, 2350, 0.8925), (concrete.Tcr, concrete.p, concrete.lambda));
            Assert.Equal((15, 1.35, 27500), (concrete.Rbn, concrete.Rbtn, concrete.Eb));
            concrete.set("Конструкционный керамзитобетон", "B35");
            Assert.Equal((600, 1600, 0.306, 1.019), (concrete.Tcr, concrete.p, concrete.lambda, concrete.c));
            Assert.Equal((25.5, 1.95, 34500), (concrete.Rbn, concrete.Rbtn, concrete.Eb));
            // Assigning Class alone leaves the type's Tcr, p, lambda and c in place.
            concrete.Class = "B40";
            Assert.Equal((29, 2.1, 36000), (concrete.Rbn, concrete.Rbtn, concrete.Eb));

            // Setting the class resets the heated values to the normal ones.
            concrete.RbT = 1;
            // RbT was lowered to 1 just above; the class assignment brings RbT back to Rbn, and
            // RbtT and EbT back to their normal values.
            concrete.Class = "B30";
            Assert.Equal((22, 22, 1.75, 32500), (concrete.Rbn, concrete.RbT, concrete.RbtT, concrete.EbT));

            // Unknown names keep the previous values.
            concrete.set("Бетон", "B99");
            Assert.Equal((600, 22), (concrete.Tcr, concrete.Rbn));
        }

        [Fact]
        public void Thermal_schemes_combine_the_faces()
        {
            var concrete = new Concrete();
            // One face: hot at the face, cold far from it.
            Assert.Equal(902, thermal_calculation.temperature("oneway", 90, concrete, 0.4, 0));
            Assert.Equal(324, thermal_calculation.temperature("oneway", 90, concrete, 0.4, 0.05));
            Assert.Equal(20, thermal_calculation.temperature("oneway", 90, concrete, 0.4, 0.35));
            // Two faces: symmetric about mid-depth.
            Assert.Equal(324, thermal_calculation.temperature("twoway", 90, concrete, 0.4, 0.35));
            // Three and four faces: 1250 - (1250 - T1)(1250 - T2) / 1230.
            Assert.Equal(554, thermal_calculation.temperature("threeway", 90, concrete, 0.4, 0.05, 0.4, 0.05));
            // Here the result equals the first pair's two-face value, since the second pair at
            // 0.35 from its face stays at 20° and 1250 − (1250 − T1)·1230/1230 = T1. This is
            // consistent with the first pair being heated from both faces and the second from one.
            Assert.Equal(324, thermal_calculation.temperature("threeway", 90, concrete, 0.4, 0.35, 0.4, 0.35));
            // With four faces both pairs are two-sided, so 0.35 in a 0.4 section acts like 0.05
            // and the corner value 554 returns.
            Assert.Equal(554, thermal_calculation.temperature("fourway", 90, concrete, 0.4, 0.35, 0.4, 0.35));
            // An unknown scheme leaves the initial 20°.
            Assert.Equal(20, thermal_calculation.temperature("none", 90, concrete, 0.4, 0.05, 0.4, 0.05));
        }

        [Fact]
        public void Thermal_heated_layer_grows_with_time_and_shrinks_with_a_hotter_critical_temperature()
        {
            var concrete = new Concrete();
            // at takes the scheme, the fire time, the thickness and the concrete. For one face it
            // gives 21.37 mm at 60 min and 31.3 mm at 90 min.
            Assert.Equal(0.02137, thermal_calculation.at("oneway", 60, 0.2, concrete), 6);
            Assert.Equal(0.0313, thermal_calculation.at("oneway", 90, 0.2, concrete), 6);
            // Two faces on 0.2 m give a slightly deeper layer than one face at the same time.
            Assert.Equal(0.03157, thermal_calculation.at("twoway", 90, 0.2, concrete), 6);
            // An unknown scheme returns 0 rather than throwing.
            Assert.Equal(0, thermal_calculation.at("none", 90, 0.2, concrete));
            // A thin section hotter than Tcr throughout is lost down to mid-depth.
            var thin = System.Threading.Tasks.Task.Run(() => thermal_calculation.at("twoway", 240, 0.05, concrete));
            // The call runs on a task with a ten-second wait, so a computation that never returns
            // fails the test instead of hanging it.
            Assert.True(thin.Wait(10000));
            // 0.025 is half of the 0.05 thickness.
            Assert.Equal(0.025, thin.Result, 9);
            // The carbonate aggregate's Tcr is 600° instead of 500°.
            concrete.Type = "Бетон тяжелый на карбонатном заполнителе";
            // Changing Type alone raises Tcr, so the same 90 min leaves a thinner layer, 20.85 mm
            // against 31.3.
            Assert.Equal(0.02085, thermal_calculation.at("oneway", 90, 0.2, concrete), 6);
        }

        [Fact]
        public void Bending_takes_the_axial_force_into_the_compressed_zone()
        {
            // Rs·As = 400·0.001 = 0.4 MN against Rb·b = 20·0.3 = 6 MN/m; no compression steel is needed.
            var plain = strength_calculation.Bending(0.4, 0.3, 0, 0.05, 20, 400, 400, 200000, 0.001, 0.0002, 0.05, 0.05);
            // The third argument is the axial force, with compression positive: x = (Rs·As +
            // N)/(Rb·b), so N = 0.3 gives 0.7/6 and N = −0.2 gives 0.2/6.
            var compressed = strength_calculation.Bending(0.4, 0.3, 0.3, 0.05, 20, 400, 400, 200000, 0.001, 0.0002, 0.05, 0.05);
            var stretched = strength_calculation.Bending(0.4, 0.3, -0.2, 0.05, 20, 400, 400, 200000, 0.001, 0.0002, 0.05, 0.05);
            // A tension of 0.5 exceeds Rs·As = 0.4, so x stops at 0 instead of turning negative.
            var torn = strength_calculation.Bending(0.4, 0.3, -0.5, 0.05, 20, 400, 400, 200000, 0.001, 0.0002, 0.05, 0.05);
            Assert.Equal(0.4 / 6, plain.x, 9);
            Assert.Equal(0.7 / 6, compressed.x, 9);
            Assert.Equal(0.2 / 6, stretched.x, 9);
            Assert.Equal(0, torn.x);
            // Mb = Rb·b·x·(h0 − x/2), with h0 = 0.4 − 0.05 = 0.35.
            Assert.Equal(20 * 0.3 * compressed.x * (0.35 - 0.5 * compressed.x), compressed.Mb, 9);

            // αR = ξR·(1 - 0.5·ξR) ≈ 0.38: a moment of 0.4 over Rb·b·h0² = 0.735 needs the
            // compression steel.
            var strong = strength_calculation.Bending(0.4, 0.3, 0, 0.4, 20, 400, 400, 200000, 0.001, 0.0002, 0.05, 0.05);
            // The fourth argument is the moment. Msc is Rsc·Asc times the lever h0 − a' = 0.35 −
            // 0.05 = 0.3.
            Assert.Equal(strong.ksi_r * (1 - 0.5 * strong.ksi_r), strong.ar, 9);
            Assert.Equal(400 * 0.0002 * 0.3, strong.Msc, 9);
            // In the web of a T the same limit decides: αm = 0.5 needs the compression steel.
            var web = strength_calculation.Bending_Tavr(0.6, 0.2, 0.05, 0.4, 0, 0.71, 20, 400, 400, 200000, 0.004, 0.0002, 0.05, 0.05);
            Assert.Equal(0.5, web.am, 9);
            Assert.Equal(0.0002, web.Asc);
        }

        [Fact]
        public void Stiffness_adds_the_bars_with_their_own_modulus_at_their_distance_from_the_centroid()
        {
            // Each bar layer adds 0.7·Es·As·d², with d = 0.4/2 − 0.05 = 0.15 from the centroid.
            double bars = 0.7 * 200000 * 0.001 * (0.15 * 0.15 + 0.15 * 0.15);
            // The concrete part is Eb·b·h³/12.
            Assert.Equal(30000 * 0.3 * Math.Pow(0.4, 3) / 12 + bars, strength_calculation.Stiffness_Rectangular(0.4, 0.3, 30000, 200000, 200000, 0.001, 0.001, 0.05, 0.05), 6);
            // A flange 1.0 × 0.1 over a web 0.2 × 0.5 puts the centroid 0.2 below the flange face.
            double bare = strength_calculation.Stiffness_Tavr(0.6, 0.2, 0.1, 1.0, 30000, 200000, 200000, 0, 0, 0.05, 0.05);
            // Measured from that centroid, the bottom bars at 0.55 lie 0.35 away and the top bars
            // at 0.05 lie 0.15 away.
            Assert.Equal(bare + 0.7 * 200000 * 0.001 * (0.35 * 0.35 + 0.15 * 0.15), strength_calculation.Stiffness_Tavr(0.6, 0.2, 0.1, 1.0, 30000, 200000, 200000, 0.001, 0.001, 0.05, 0.05), 6);
            // A T whose flange is as wide as its web is a rectangle, heated layers included.
            Assert.Equal(strength_calculation.Stiffness_Rectangular(0.6, 0.2, 30000, 200000, 200000, 0.001, 0.001, 0.05, 0.05, 0.03, 0.02),
                strength_calculation.Stiffness_Tavr(0.6, 0.2, 0.1, 0.2, 30000, 200000, 200000, 0.001, 0.001, 0.05, 0.05, 0.03, 0.02), 6);
        }

        [Fact]
        public void Construction_validation()
        {
            var wall = new Wall();
            // The indexer returns null when a value passes, and also for names it does not check.
            Assert.Null(wall["h"]);
            Assert.Null(wall["kL"]);
            Assert.Null(wall["a1"]);
            Assert.Null(wall["Name"]);
            // h = 0 fails, and so does a1, although a1 itself is unchanged.
            wall.h = 0;
            Assert.Equal("error", wall["h"]);
            // The covers are read against the current h.
            Assert.Equal("error", wall["a1"]);
            wall.h = 0.2;
            // A cover must stay below h/2: 0.1 of 0.2 fails, while 0.099 passes.
            wall.a4 = 0.1;
            Assert.Equal("error", wall["a4"]);
            wall.a4 = 0.099;
            Assert.Null(wall["a4"]);
            // A zero cover is rejected as well.
            wall.a2 = 0;
            Assert.Equal("error", wall["a2"]);
            // kL passes from 0.5 to 2, both ends included, while 0.49 and 3 fail.
            wall.kL = 0.5;
            Assert.Null(wall["kL"]);
            wall.kL = 2;
            Assert.Null(wall["kL"]);
            wall.kL = 3;
            Assert.Equal("error", wall["kL"]);
            wall.kL = 0.49;
            Assert.Equal("error", wall["kL"]);
            wall.L = 0;
            wall.bt = -1;
            Assert.Equal("error", wall["L"]);
            Assert.Equal("error", wall["bt"]);
            // Error stays null even while several properties fail.
            Assert.Null(wall.Error);
        }

        [Fact]
        public void Force_validation_accepts_only_compression()
        {
            // Zero and negative N pass, and moments and shears pass with either sign.
            var force = new Force { Nx = 0, Ny = -1, Mx = 5, Qy = -5 };
            Assert.Null(force["Nx"]);
            Assert.Null(force["Ny"]);
            Assert.Null(force["Mx"]);
            Assert.Null(force["Qy"]);
            // A positive Nx or Nz is rejected.
            force.Nx = 0.1;
            force.Nz = 0.1;
            Assert.Equal("error", force["Nx"]);
            Assert.Equal("error", force["Nz"]);
        }

        [Fact]
        public void Material_validation_rejects_zero_and_below()
        {
            var concrete = new Concrete();
            Assert.Null(concrete["Tcr"]);
            Assert.Null(concrete["Eb"]);
            // Tcr and lambda fail at 0 or below, but RbT accepts 0.
            concrete.Tcr = 0;
            concrete.lambda = -1;
            concrete.RbT = 0;
            Assert.Equal("error", concrete["Tcr"]);
            Assert.Equal("error", concrete["lambda"]);
            Assert.Null(concrete["RbT"]);

            // A default Rebar has S = 0, which fails, while its Rsn passes.
            var bar = new Rebar();
            Assert.Equal("error", bar["S"]);
            Assert.Null(bar["Rsn"]);
            bar.S = 0.0001;
            // Once S = 0.0001 it passes, and Es = 0 fails.
            bar.Es = 0;
            Assert.Null(bar["S"]);
            Assert.Equal("error", bar["Es"]);
        }
    }
}
