/*
 * Keeps the application's current and previous module in one lazily created shared instance and
 * decides whether a requested navigation is allowed. NavigateToModule and WaitNavigateToModule
 * both run the same Navigate check; the first announces an accepted change through the Prism
 * aggregator from EventContainer, the second through the plain ChangeModule event. The instance
 * starts locked by license, so until UnLockByLicense is called only Login navigation passes, and
 * going to Login locks it again. The remaining helpers read the current module or route view-mode
 * and tool-exit requests into NavigateToModule.
 */
namespace Common.Infrastructure.Logics
{
    using System;
    using Enums;
    using Events;
    using Events.Navigation;
    using Prism.Events;

    /// <summary>
    /// Навигация по модулям
    /// </summary>
    public class NavigationManager
    {
        private readonly IEventAggregator _eventAggregator;

        // Экземпляр менеджера навигации
        private static NavigationManager _instance;

        // Текущий модуль
        private NavigationToViewEnum _currentModule;

        // Предыдущий назначенный режим
        private NavigationToViewEnum _previousModule;

        /// <summary>
        /// Set after a None navigation or ResetNavigation; while true, Navigate accepts a request
        /// even for the module that is already current.
        /// </summary>
        private bool _noneModeOn;

        // Инстанс объекта для блокировки многопоточного доступа
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// Only stored and returned; no navigation logic reads it.
        /// </summary>
        private bool _isFullscreenMode;

        private bool _isLockedByLicense;

        private NavigationManager()
        {
            _eventAggregator = EventContainer.EventInstance.EventAggregator;
            // Starts locked, so every target other than Login is rejected until UnLockByLicense
            // runs.
            _isLockedByLicense = true;
        }

        /// <summary>
        /// Инстанс по шаблону синглтон
        /// </summary>
        public static NavigationManager Instance
        {
            // Double-checked locking: only creation takes the lock, while the navigation state
            // below is read and written without any locking.
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Publishes the reset first, then sets the flag so the next navigation is accepted even if
        /// it targets the current module; _currentModule itself is left unchanged.
        /// </summary>
        public void ResetNavigation()
        {
            _eventAggregator.GetEvent<ResetNavigationEvent>().Publish();
            _noneModeOn = true;
        }

        /// <summary>
        /// Обычна переход
        /// </summary>
        /// <param name="navigationToViewMode">
        /// Режим навигации
        /// </param>
        public void NavigateToModule(NavigationToViewEnum navigationToViewMode)
        {
            if (Navigate(navigationToViewMode))
            {
                _eventAggregator.GetEvent<NavigationToModuleEvent>().Publish(navigationToViewMode);
            }
        }

        /// <summary>
        /// Переход в режим навигации после того, как будет выполнено указанное событие
        /// </summary>
        /// <param name="navigationToViewMode">
        /// Режим навигации
        /// </param>
        public void WaitNavigateToModule(NavigationToViewEnum navigationToViewMode)
        {
            // Unlike NavigateToModule, nothing goes through the aggregator; only ChangeModule
            // subscribers learn of the change.
            if (Navigate(navigationToViewMode))
            {
                RaiseChangeModule(navigationToViewMode);
            }
        }

        public void LockByLicense()
        {
            _isLockedByLicense = true;
        }

        public void UnLockByLicense()
        {
            _isLockedByLicense = false;
        }

        /// <summary>
        /// Returns whether a request is accepted and, if so, updates state. Example: right after
        /// construction, Gallery is rejected by the license lock; Login passes, relocks and becomes
        /// current; after UnLockByLicense, Gallery passes with previous Login and current Gallery,
        /// and a second Gallery request is then rejected as a repeat.
        /// </summary>
        private bool Navigate(NavigationToViewEnum navigationToViewMode)
        {
            if (_currentModule == navigationToViewMode && !_noneModeOn)
            {
                return false;
            }

            // The license check comes after the repeat check, so a repeated Login request made
            // outside None mode is still rejected.
            if (_isLockedByLicense && navigationToViewMode != NavigationToViewEnum.Login)
            {
                return false;
            }
            if (navigationToViewMode == NavigationToViewEnum.Login)
            {
                LockByLicense();
            }
            // None never becomes current or previous; it only sets the flag, so callers still
            // publish None while the remembered modules stay as they were.
            if (navigationToViewMode != NavigationToViewEnum.None)
            {
                _previousModule = _currentModule;
                _currentModule = navigationToViewMode;
                _noneModeOn = false;
            }
            else
            {
                _noneModeOn = true;
            }

            return true;
        }

        public void NavigateToViewMode(ViewModesEnum viewMode)
        {
            if (viewMode == ViewModesEnum.Gallery)
            {
                NavigateToModule(NavigationToViewEnum.Gallery);
            }
            else if (viewMode == ViewModesEnum.SingleImage)
            {
                // A single-image request goes to Preview straight from Login and to Picker from
                // anywhere else; view modes other than Gallery and SingleImage do nothing.
                var navigationTo = _currentModule == NavigationToViewEnum.Login
                                       ? NavigationToViewEnum.Preview
                                       : NavigationToViewEnum.Picker;
                NavigateToModule(navigationTo);
            }
        }

        /// <summary>
        /// Поднимает событие смены режима.
        /// </summary>
        /// <param name="navigationToViewMode">Режим навигации</param>
        private void RaiseChangeModule(NavigationToViewEnum navigationToViewMode)
        {
            ChangeModule?.Invoke(navigationToViewMode);
        }

        /// <summary>
        /// Переход на предыдущий режим
        /// </summary>
        public void NavigateToPreviousModule()
        {
            // Bypasses Navigate: there is no license or repeat check, _previousModule is not
            // updated and _noneModeOn is untouched, so two calls in a row both publish the same
            // module.
            _eventAggregator.GetEvent<NavigationToModuleEvent>().Publish(_previousModule);
            _currentModule = _previousModule;
        }

        public void NavigateAfterDeleteFilter()
        {
            // From the four listed tools this falls back to Move, which still passes through
            // Navigate and can be rejected by the license lock.
            if (_currentModule == NavigationToViewEnum.DodgeBurn ||
                _currentModule == NavigationToViewEnum.SunRays ||
                _currentModule == NavigationToViewEnum.SetOrientation ||
                _currentModule == NavigationToViewEnum.PlaceCenter)
            {
                NavigateToModule(NavigationToViewEnum.Move);
            }
        }

        public void ExitBrushMode()
        {
            // The same fallback to Move for a wider set of tool modules; any other current module
            // is left as is.
            switch (_currentModule)
            {
                case NavigationToViewEnum.Brush:
                case NavigationToViewEnum.GradientMask:
                case NavigationToViewEnum.RadialMask:
                case NavigationToViewEnum.Clone:
                case NavigationToViewEnum.Erase:
                case NavigationToViewEnum.Denoise:
                case NavigationToViewEnum.LuminosityMask:
                case NavigationToViewEnum.DodgeBurn:
                case NavigationToViewEnum.SunRays:
                case NavigationToViewEnum.SetOrientation:
                case NavigationToViewEnum.PlaceCenter:
                    NavigateToModule(NavigationToViewEnum.Move);
                    break;
            }
        }

        /// <summary>
        /// Получить текущий режим
        /// </summary>
        /// <returns>Текущий режим</returns>
        public NavigationToViewEnum GetCurrentModule()
        {
            return _currentModule;
        }

        /// <summary>
        /// Опеределяет, что нужный режим навигации активен в данный момент
        /// </summary>
        /// <param name="neededModule">
        /// Режим навигации
        /// </param>
        /// <returns>
        /// Возвращает true, если это так, и false - в противном случае.
        /// </returns>
        public bool IsCurrentModule(NavigationToViewEnum neededModule)
        {
            return _currentModule == neededModule;
        }

        /// <summary>
        /// Получить предыдущий режим
        /// </summary>
        /// <returns>Предыдущий режим</returns>
        public NavigationToViewEnum GetPreviousModule()
        {
            return _previousModule;
        }

        /// <summary>
        /// Событие передачи модуля в обработчик, реализующий интерфейс IModule
        /// </summary>
        public event Action<NavigationToViewEnum> ChangeModule;

        /// <summary>
        /// Установка полноэкранного режима в Aurora
        /// </summary>
        public void SetFullscreenModeAurora(bool isFullscreen)
        {
            _isFullscreenMode = isFullscreen;
        }

        /// <summary>
        /// Проверка на подключение к инструментам ретуши   
        /// </summary>
        public bool IsInToolsMode()
        {
            var result = false;
            // Crop counts as a tool here but Denoise does not, unlike the list in ExitBrushMode.
            switch (_currentModule)
            {
                case NavigationToViewEnum.Brush:
                case NavigationToViewEnum.GradientMask:
                case NavigationToViewEnum.RadialMask:
                case NavigationToViewEnum.Clone:
                case NavigationToViewEnum.Erase:
                case NavigationToViewEnum.Crop:
                case NavigationToViewEnum.LuminosityMask:
                case NavigationToViewEnum.DodgeBurn:
                case NavigationToViewEnum.SunRays:
                case NavigationToViewEnum.SetOrientation:
                case NavigationToViewEnum.PlaceCenter:
                    result = true;
                    break;
            }
            return result;
        }

        public bool IsFullscreenModeAurora()
        {
            return _isFullscreenMode;
        }

        public bool IsOnboardingMode()
        {
            return _currentModule == NavigationToViewEnum.Onboarding;
        }
    }
}
