/*
 * Wraps a BrushManager for brush and gradient masking on a layout, forwarding each painting call
 * and adding history and analytics around it. A session starts with CreateMiplBrushController,
 * which clears the stroke flag and stores the layout name. Stroke then sets the flag, and the Save
 * methods read the flag and the stored name to decide what to record. Gradient saves add a history
 * step whatever the flag says. Each analytics send is started and discarded without awaiting, so
 * its outcome never reaches the caller.
 */
using System;
using System.Threading;
using System.Windows;
using Common.Core.Interfaces;
using Common.Core.Managers;
using Common.Core.Models.History;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.Models.FlipRotate;
using Common.Localizer.Helpers;
using MiplWrapper;
using Common.Infrastructure.Logics.Special;
using Common.Licensing.Models;
using Common.Web.Interfaces;

namespace Common.Core.Services
{
    public class BrushService
    {
        #region Private Members
        private readonly HistoryService _historyService;
        private readonly BrushManager _brushManager;
        /// <summary>
        /// Layout name used in history step titles. Only CreateMiplBrushController sets it, so
        /// after CreateMiplBrushControllerWithoutName the saves reuse the last stored name, or null
        /// if none was ever stored.
        /// </summary>
        private string _layoutName;
        /// <summary>
        /// Becomes true once Stroke has run since the last controller creation. SaveBrush and
        /// IsBrushExist read it to tell an applied brush from an empty session.
        /// </summary>
        private bool _isStroke;
        private readonly IAnalyticsHelper _analyticsHelper;
        #endregion

        #region Public Members

        /// <summary>
        /// Read from the manager on every access, so it follows whatever controller the manager
        /// currently holds.
        /// </summary>
        public uint IDLayer => _brushManager.IDLayer;

        #endregion

        #region Constructor

        /// <summary>
        /// historyService and brushManager are required. analyticsHelper is stored without a check
        /// and is used by every Save method.
        /// </summary>
        public BrushService(HistoryService historyService, BrushManager brushManager, IAnalyticsHelper analyticsHelper)
        {
            if (historyService == null)
            {
                throw new ArgumentNullException(nameof(historyService));
            }

            if (brushManager == null)
            {
                throw new ArgumentNullException(nameof(brushManager));
            }

            _historyService = historyService;
            _brushManager = brushManager;
	        _analyticsHelper = analyticsHelper;
        }

        #endregion

        #region Public Methods

        public void BeginUpdate()
        {
            _brushManager.BeginUpdate();
        }

        public void EndUpdate()
        {
            _brushManager.EndUpdate();
        }

        /// <summary>
        /// The flag is cleared before the manager builds the controller, so a new session starts
        /// with no strokes recorded even if the manager call throws.
        /// </summary>
        public void CreateMiplBrushController(ILayout layout)
        {
            _isStroke = false;
            _layoutName = layout.Name;
            
            _brushManager.CreateMiplBrushController(layout);
        }

        /// <summary>
        /// Starts a session like CreateMiplBrushController but keeps the previously stored layout
        /// name for later history titles.
        /// </summary>
        public void CreateMiplBrushControllerWithoutName(ILayout layout)
        {
            _isStroke = false;
            _brushManager.CreateMiplBrushController(layout);
        }

        /// <summary> Установка параметров выделения инструмента Brush</summary>
        public void SetBrushSetting(BrushSettingWrapper brushSetting)
        {
            _brushManager.SetBrushSetting(brushSetting);
        }

        /// <summary> Установка режима применения инструмента Brush - Hide Brush или Reveal Brush</summary>
        public void SetBrushMode(BrushModeEnum brushMode)
        {
            _brushManager.SetBrushMode(brushMode);
        }

        /// <summary> Установка типа инструмента: Brush или Gradient... </summary>
        public void SetMaskSetting(MaskSettingWrapper maskSetting)
        {
            _brushManager.SetMaskSetting(maskSetting);
        }

        public void ForceDensityFeatherApplying()
        {
            _brushManager.ForceDensityFeatherApplying();
        }

        /// <summary> Инициализация начала работы с инструментом </summary>
        public void StartBrush()
        {
            _brushManager.StartBrush();
        }

        /// <summary> Получение результата работы инструмента - окончательный результат  </summary>
        public void FinishBrush()
        {
            _brushManager.FinishBrush();
        }
        
        /// <summary>
        /// The template is translated first and then filled with the stored layout name, so layout
        /// "Sky" gives the translated "Sky: Gradient Mask Applied". The step is added, then the
        /// linear-gradient analytics event is fired without awaiting.
        /// </summary>
        public void SaveLinearGradient(CancellationToken cancellationToken)
        {
            string name = TranslatorExtension.Translate("{0}: Gradient Mask Applied").FormatWith(_layoutName);

            _historyService.AddStep(name, cancellationToken, addInLastStep: true);
            _ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.CreateLinearGradientMask, LicenseChecker.Instance.IsTrial);
        }

        /// <summary>
        /// Same history title as the linear case; only the analytics event differs.
        /// </summary>
        public void SaveRadialGradient(CancellationToken cancellationToken)
        {
            string name = TranslatorExtension.Translate("{0}: Gradient Mask Applied").FormatWith(_layoutName);

            _historyService.AddStep(name, cancellationToken, addInLastStep: true);
            _ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.CreateRadialGradientMask, LicenseChecker.Instance.IsTrial);
        }

        /// <summary>
        /// With no stroke since the last controller creation, nothing goes into history and only
        /// the cancel event is sent. Otherwise a "Strokes Finished" step is added under the stored
        /// layout name and the apply event is sent.
        /// </summary>
        public void SaveBrush(CancellationToken cancellationToken)
        {
            if (!_isStroke)
            {
                _= _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.FinishBrushAndRevealAllCancel, LicenseChecker.Instance.IsTrial);
                return;
            }

            string name = TranslatorExtension.Translate("{0}: Strokes Finished").FormatWith(_layoutName);
            _historyService.AddStep(name, cancellationToken, addInLastStep: true);
            _ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.FinishBrushAndRevealAllApply, LicenseChecker.Instance.IsTrial);
        }

        /// <summary> Сохраняет созданную маску в истории редактирования и отсылает статистику.</summary>
        /// <param name="customLayoutName">Название слоя под которое будет сохранена маска в истории редактирования.</param>
        /// <param name="cancellationToken">Токен отмены.</param>
        public void SaveBrush(string customLayoutName, CancellationToken cancellationToken)
        {
            // Same flow as the other overload, but the title uses customLayoutName instead of the
            // stored name, which stays unchanged.
            if (!_isStroke)
            {
                _ = _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.FinishBrushAndRevealAllCancel, 
                    LicenseChecker.Instance.IsTrial);
                return;
            }

            string name = TranslatorExtension.Translate("{0}: Strokes Finished").FormatWith(customLayoutName);
            _historyService.AddStep(name, cancellationToken, addInLastStep: true);
            _= _analyticsHelper.SendAnalyticsAsync(AnalyticsEventsEnum.FinishBrushAndRevealAllApply, LicenseChecker.Instance.IsTrial);
        }

        public void CancelBrush()
        {
            _brushManager.CancelBrush();
        }

        /// <summary> Устанавливает в Miplcore настройки градиентной маски и обновляет результирующее изображение </summary>
        public void ApplyLinearGradient(LinearGradientSettingWrapper setting, bool isPreview)
        {
            _brushManager.ApplyLinearGradient(setting, isPreview);
        }

        /// <summary> Устанавливает в Miplcore настройки градиентной маски и обновляет результирующее изображение </summary>
        public void ApplyRadialGradient(RadialGradientSettingWrapper setting, bool isPreview)
        {
            _brushManager.ApplyRadialGradient(setting, isPreview);
        }


        /// <summary> Прорисовка выделения инструмента </summary>
        public void Stroke(Point point)
        {
            // The flag is set only after the manager call returns, so a stroke that throws does
            // not count toward SaveBrush.
            _brushManager.Stroke(point);
            if (!_isStroke) _isStroke = true;
        }

        public void StartReceiveMask()
        {
            _brushManager.StartReceiveMask();
        }

        public void StopReceiveMask()
        {
            _brushManager.StopReceiveMask();
        }

        public void FreeResources()
        {
            _brushManager.FreeResources();
        }

        public void SetImageOrientation(FlipRotateInfo flipRotateInfo)
        {
            _brushManager.SetBrushImageOrientation(flipRotateInfo);
        }

        /// <summary>
        /// Reports whether Stroke ran in this session, not whether the manager holds any mask data.
        /// </summary>
        public bool IsBrushExist()
        {
            return _isStroke;
        }      
        #endregion
    }
}
