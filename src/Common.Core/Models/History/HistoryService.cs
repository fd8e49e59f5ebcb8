using System.Collections.Generic;
using System.Threading;

namespace Common.Core.Models.History
{
    /// <summary>
    /// The edit history of the open document, oldest step first.
    /// </summary>
    public class HistoryService
    {
        private readonly List<HistoryStep> _steps = new List<HistoryStep>();

        public IReadOnlyList<HistoryStep> Steps => _steps;

        /// <summary>
        /// A cancelled operation records no step. There is no undo position in this part, so a step
        /// always goes after the last one, whatever addInLastStep says.
        /// </summary>
        public void AddStep(string name, CancellationToken cancellationToken, string detail = null, bool addInLastStep = false)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _steps.Add(new HistoryStep(name, detail));
        }
    }
}
