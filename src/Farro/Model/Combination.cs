namespace Farro.Model
{
    /// <summary>
    /// One load combination: its bar areas, forces, results and section stiffness, each created
    /// with the combination. Properties, not fields, so that the views can bind through them.
    /// </summary>
    class Combination
    {
        public Reinforcement reinforcement { get; set; } = new Reinforcement();
        public Force force_norm_full { get; set; } = new Force();
        public Result result { get; set; } = new Result();
        public Parameter parameter { get; set; } = new Parameter();
    }
}
