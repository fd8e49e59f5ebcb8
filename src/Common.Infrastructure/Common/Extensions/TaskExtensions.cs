using System.Threading.Tasks;

namespace Common.Infrastructure.Common.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets the task run on without waiting for it; its failure is not observed.
        /// </summary>
        public static void DontAwait(this Task task)
        {
        }
    }
}
