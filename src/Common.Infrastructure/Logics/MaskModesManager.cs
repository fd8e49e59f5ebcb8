namespace Common.Infrastructure.Logics
{
    using System;
    using Enums;
    using Events;
    using Prism.Events;

    /// <summary>
    /// Управление режимами масок
    /// </summary>
    public class MaskModesManager
    {
        private readonly IEventAggregator _eventAggregator;

        // Последний выбранный режим маски
        private NavigationToViewEnum? _previousMaskMode;

        /// <summary>
        /// Экземпляр диспетчера масок
        /// </summary>
        public static MaskModesManager Instance => _instance.Value;

        // Приватный конструктор
        private MaskModesManager()
        {
            // The aggregator is read once here, so a later SetEventAggregator does not reach this
            // instance.
            _eventAggregator = EventContainer.EventInstance.EventAggregator;
        }

        /// <summary>
        /// Переход на сохраненный последний режим маски
        /// </summary>
        public void NavigateToActualMode()
        {
            NavigationManager.Instance.NavigateToModule(GetActualMode());
        }

        /// <summary>
        /// Переход в указанный режим маски
        /// </summary>
        /// <param name="navigationToViewEnum">Режим перехода</param>
        public void NavigateToMode(NavigationToViewEnum navigationToViewEnum)
        {
            // Modes outside the mask set are ignored and not remembered.
            if (IsMaskMode(navigationToViewEnum))
            {
                // Remembered before navigating, so it is kept even when NavigationManager refuses
                // the switch because of the licence lock or a repeat.
                _previousMaskMode = navigationToViewEnum;
                NavigationManager.Instance.NavigateToModule(navigationToViewEnum);
            }
        }

        /// <summary>
        /// Проверка на режим маски
        /// </summary>
        /// <param name="mode">Режим</param>
        public bool IsMaskMode(NavigationToViewEnum mode)
        {
            switch (mode)
            {
                case NavigationToViewEnum.DodgeBurn:
                case NavigationToViewEnum.SunRays:
                case NavigationToViewEnum.SetOrientation:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Фаза при создании маски светимости
        /// </summary>
        /// <param name="layoutId">
        /// ИД текущего слоя
        /// </param>
        public void SetLuminosityMask(uint layoutId)
        {
            _eventAggregator.GetEvent<CreateLuminosityMaskEvent>().Publish(layoutId);
        }

        /// <summary>
        /// Получить последний режим маски
        /// </summary>
        /// <returns>Режим навигации</returns>
        public NavigationToViewEnum GetActualMode()
        {
            // Falls back to Brush until a mask mode has been chosen; Brush itself is not in the
            // mask set.
            return _previousMaskMode ?? NavigationToViewEnum.Brush;
        }

        /// <summary>
        /// Lazy with default settings builds the single instance once, even when first used from
        /// several threads.
        /// </summary>
        private static readonly Lazy<MaskModesManager> _instance = new Lazy<MaskModesManager>(() => new MaskModesManager());
    }
}
