/*
 * Passes clone-and-stamp tool calls through to a CloneAndStampManager for one layer, with no
 * history or analytics of its own. A session begins with either create overload, which clears the
 * stroke flag and returns the manager's setup task; Stroke then sets that flag. Points, brush
 * settings and previews go straight to the manager, and FinishBrush passes the caller's bitmap
 * callback on to the manager.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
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
    public class CloneAndStampService
    {
        #region Private members
        
        private readonly HistoryService _historyService;
        private readonly CloneAndStampManager _manager;
        private string _layoutName;
        /// <summary>
        /// Cleared by both create overloads and set by Stroke.
        /// </summary>
        private bool _isStroke;
	    #endregion

		#region Public members
		public uint IDLayer => _manager.IDLayer;
		#endregion

		#region Constructor
		/// <summary>
		/// Both dependencies are required; a null one throws before any field is assigned.
		/// </summary>
		public CloneAndStampService(HistoryService historyService, CloneAndStampManager manager)
        {
            if (historyService == null)
            {
                throw new ArgumentNullException(nameof(historyService));
            }

            if (manager == null)
            {
                throw new ArgumentNullException(nameof(manager));
            }

            _historyService = historyService;
            _manager = manager;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Stores the layout name and clears the stroke flag before handing only the layout ID to
        /// the manager. The caller gets the manager's own task to await.
        /// </summary>
        public Task CreateMiplCloneAndStampControllerAsync(ILayout layout)
        {
            _isStroke = false;
            _layoutName = layout.Name;

            return _manager.CreateMiplCloneAndStampControllerAsync(layout.ID);
        }

        /// <summary>
        /// Unlike the layout overload, this leaves the stored layout name as it was.
        /// </summary>
        public Task CreateMiplCloneAndStampControllerAsync(uint layoutID)
        {
            _isStroke = false;
            return _manager.CreateMiplCloneAndStampControllerAsync(layoutID);
        }

        /// <summary> Установка размера выделения инструмента Brush</summary>
        public void SetBrushSetting(BrushSettingWrapper brushSetting)
        {
            _manager.SetBrushSetting(brushSetting);
        }

        /// <summary> Установка режима применения инструмента Brush</summary>
        public void SetBrushMode(BrushModeEnum brushMode)
        {
            _manager.SetBrushMode(brushMode);
        }

        public void SetClonePoint(Point point)
        {
            _manager.SetClonePoint(point);
        }

        public void SetStampPoint(Point point)
        {
            _manager.SetStampPoint(point);
        }

        /// <summary> Инициализация начала работы с инструментом </summary>
        public void StartBrush()
        {
            _manager.StartBrush();
        }

        /// <summary> Получение результата работы инструмента - окончательный результат  </summary>
        public void FinishBrush(Action<BitmapSource> action)
        {
            // The callback is handed to the manager unchanged; this class never reads the bitmap
            // itself.
            _manager.FinishBrush(action);
        }
        
        /// <summary> Отмена работы инструмента </summary>
        public void CancelBrush()
        {
            // The manager's cancel call is not awaited, so this returns before cancellation has
            // finished.
            _manager.CancelBrushAsync();
        }

        /// <summary> Прорисовка выделения инструмента </summary>
        public void Stroke(Point point)
        {            
            // The manager's stroke call is not awaited, so the flag is set as soon as the stroke
            // is issued, not when it completes.
            _manager.StrokeAsync(point);
            if (!_isStroke) _isStroke = true;
        }

		/// <summary> Предпросмотр результата работы инструмента </summary>
		/// <param name="point">Координаты выделения</param>
		public void Preview(Point point)
        {
	        // Not awaited either; a later CancelPreviewAsync may start while this preview is still
	        // running.
	        _manager.PreviewAsync(point);
        }

		/// <summary> Отмена просмотра результата работы инструмента</summary>
		public Task CancelPreviewAsync()
		{          
			// Returns the manager's task so the caller can wait for the preview to be cleared.
			return _manager.CancelPreviewAsync();
		}
		#endregion
    }
}
