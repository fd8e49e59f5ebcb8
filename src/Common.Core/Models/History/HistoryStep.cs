/*
 * An unchangeable step of the edit history, holding a name and an optional detail.
 */
namespace Common.Core.Models.History
{
    public class HistoryStep
    {
        public HistoryStep(string name, string detail)
        {
            Name = name;
            Detail = detail;
        }

        public string Name { get; }
        public string Detail { get; }

        /// <summary>
        /// Name Rotate with detail 90 gives Rotate (90); a null detail gives just Rotate.
        /// </summary>
        public override string ToString() => Detail == null ? Name : $"{Name} ({Detail})";
    }
}
