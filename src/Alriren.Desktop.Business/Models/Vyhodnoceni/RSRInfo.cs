/*
 * Holds an overall Min to Max int range plus a sequence of named, colored sub-ranges in RSRState;
 * States, Color and Name start null.
 */
namespace Alriren.Desktop.Business.Models.Vyhodnoceni
{
    public class RSRInfo
    {
        public int Max { get; set; }
        public int Min { get; set; }
        public IEnumerable<RSRState> States { get; set; } = default!;
    }

    public class RSRState
    {
        public int Min { get; set; }
        public int Max { get; set; }
        public string Color { get; set; } = default!;
        public string Name { get; set; } = default!;
    }
}
