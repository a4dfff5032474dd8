using Farro.Model;
using Xunit;

namespace Farro.Tests
{
    /// <summary>
    /// Each construction computed as its window does: the model's own example, Compute(), then
    /// the checks that the window reports.
    /// </summary>
    public class ConstructionTests
    {
        [Fact]
        public void Fplate_example_bends_with_the_heated_bottom_bars()
        {
            var plate = new Fplate();
            plate.Compute();
            var result = plate.combinations[0].result;

            Assert.Equal(0.0313, plate.at1, 6);
            // As1 at 30 mm from the heated face: 514° is below A500's limit of 520°.
            Assert.Equal(514, plate.As1.T);
            Assert.Equal(235, plate.As1.RsT);
            // Mx > 0 puts As1 in tension with h0 = h - a1 = 0.17 and no compression steel.
            Assert.Equal(235 * 0.000565 * 0.17, result.kT_Mx.Ms, 9);
            double x = 235 * 0.000565 / 18.5;
            Assert.Equal(x, result.kT_Mx.x, 9);
            Assert.Equal(18.5 * x * (0.17 - 0.5 * x), result.kT_Mx.Mb, 9);
            Assert.Equal(1.332, result.kT_Mx.value);
            Assert.Equal(0.53, result.kT_My.value);
        }

        [Fact]
        public void RBeam_example_loses_its_corner_bars_and_checks_shear_on_the_cold_core()
        {
            var beam = new RBeam();
            beam.Compute();
            var result = beam.combinations[0].result;

            Assert.Equal(0.0313, beam.at1, 6);
            Assert.Equal(0.0313, beam.at2, 6);
            // The corner bar is heated from three sides past A500's limit.
            Assert.Equal(554, beam.Au1.T);
            Assert.Equal(1, beam.Au1.RsT);
            Assert.Equal(beam.Au1.T, beam.Asw1.T);
            Assert.Equal(1.109, result.kT_Mz.value);
            Assert.Equal(0.1, result.kT_My.value);
            // 0.3·Rb·b·h0 with b = 0.4 - 2·at2 and h0 = h - a1.
            Assert.Equal(0.3 * 22 * (0.4 - 2 * 0.0313) * 0.55, result.kT_Q1z.Qult1, 9);
            // 0.5·Rbt·b·h0 plus Rsw·Asw·h0, with the stirrups at the hottest corner (RswT = 1).
            Assert.Equal(0.5 * 1.75 * (0.4 - 2 * 0.0313) * 0.55, result.kT_Q2z.Qb2, 9);
            Assert.Equal(1 * 0.000503 * 0.55, result.kT_Q2z.Qsw2, 9);
            Assert.Equal(0, result.kT_Q1z.value);
            // The moment on the inclined section is checked as well.
            Assert.Equal(1.218, result.kT_MQz.value);
        }

        [Fact]
        public void TBeam_example_keeps_the_flange_bars_cold_and_carries_its_shear()
        {
            var beam = new TBeam();
            beam.Compute();
            var result = beam.combinations[0].result;

            Assert.Equal(0.0313, beam.at3, 6);
            Assert.Equal(554, beam.Au1.T);
            Assert.Equal(27, beam.Au3.T);
            Assert.Equal(500, beam.Au3.RsT);
            Assert.Equal(1.349, result.kT_Mz.value);
            Assert.Equal(0, result.kT_My.value);
            double Qult1 = 0.3 * 22 * (0.4 - 2 * 0.0313) * 0.45;
            Assert.Equal(Qult1, result.kT_Q1z.Qult1, 9);
            Assert.Equal(System.Math.Round(0.00980665 / Qult1, 3), result.kT_Q1z.value);
            Assert.Equal(0.074, result.kT_Q2z.value);
            Assert.Equal(1.488, result.kT_MQz.value);
        }

        [Fact]
        public void RColumn_example_heats_all_four_faces()
        {
            var column = new RColumn();
            column.Compute();
            var result = column.combinations[0].result;

            Assert.Equal(0.0313, column.at1, 6);
            Assert.Equal(554, column.Au1.T);
            Assert.Equal(325, column.As1.T);
            // Both faces along h are heated, so h0 = h - a1 - at1.
            Assert.Equal(0.3 * 22 * (0.4 - 2 * 0.0313) * (0.4 - 0.05 - 0.0313), result.kT_Q1z.Qult1, 9);
            Assert.Equal(0.5 * 1.75 * (0.4 - 2 * 0.0313) * (0.4 - 0.05 - 0.0313), result.kT_Q2y.Qb2, 9);
            // The axial force widens the compressed zone of both eccentric compression checks.
            Assert.Equal(0.675, result.kT_Nz.value);
            Assert.Equal(0.767, result.kT_Ny.value);
            Assert.Equal(2.101, result.kT_MQz.value);
        }

        [Fact]
        public void RColumn_in_tension_keeps_each_moment_on_its_own_check()
        {
            var column = new RColumn();
            column.combinations[0].force_norm_full.Nx = 0.1;
            column.combinations[0].force_norm_full.My = 0.01;
            column.combinations[0].force_norm_full.Mz = 0;
            column.Compute();
            // As in compression, My goes to kT_Nz and Mz to kT_Ny.
            Assert.True(column.combinations[0].result.kT_Nz.value > column.combinations[0].result.kT_Ny.value);
        }

        [Fact]
        public void RColumn_without_axial_force_clears_both_N_checks()
        {
            var column = new RColumn();
            column.Compute();
            column.combinations[0].force_norm_full.Nx = 0;
            column.Compute();
            Assert.Equal(0, column.combinations[0].result.kT_Nz.value);
            Assert.Equal(0, column.combinations[0].result.kT_Ny.value);
        }

        [Fact]
        public void Wall_example_heats_both_faces_alike()
        {
            var wall = new Wall();
            wall.Compute();
            var result = wall.combinations[0].result;

            Assert.Equal(0.03157, wall.at1, 6);
            Assert.Equal(wall.at1, wall.at2);
            Assert.Equal(517, wall.As1.T);
            Assert.Equal(332, wall.As3.T);
            Assert.Equal(wall.As3.T, wall.Asw1.T);
            // Mx = 0 takes the heated As2 side; its heated layer passes the cover of the bars in
            // compression, so h0 ends at those bars.
            Assert.Equal(0, result.kT_Mx.value);
            Assert.Equal(0.2 - 0.03 - 0.03, result.kT_Mx.h0s, 9);
            Assert.Equal(0.631, result.kT_Ny.value);
        }
    }
}
