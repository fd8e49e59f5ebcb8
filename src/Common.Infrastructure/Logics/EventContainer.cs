namespace Common.Infrastructure.Logics
{
    using Prism.Events;

    /// <summary>
    /// Контейнер событий
    /// </summary>
    public class EventContainer
    {
        // Объект для публикации событий
        private static IEventAggregator _eventAggregator;

        // Единственный экземпляр контейнера событий
        private static readonly EventContainer _eventInstance = new EventContainer();

        /// <summary>
        /// Получение экземпляра контейнера событий
        /// </summary>
        public static EventContainer EventInstance => _eventInstance;

        /// <summary>
        /// Получить экзэмпляр агрегатора событий
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get
            {
                // Created on first read if nothing was set, so a default aggregator exists even
                // when SetEventAggregator is never called.
                if (_eventAggregator == null)
                {
                    _eventAggregator = new EventAggregator();
                }

                return _eventAggregator;
            }
        }

        /// <summary>
        /// Установка экземпляра агрегатора событий
        /// </summary>
        public static void SetEventAggregator(IEventAggregator eventAggregator)
        {
            // Replaces the shared aggregator. Objects that already read it keep the old one. Null
            // makes the next read create a new default.
            _eventAggregator = eventAggregator;
        }
    }
}
