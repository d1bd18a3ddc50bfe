using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Monitoring.Model.Interface;
using TallaRen.Vesta.VestaSdk.Elements.State;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace TallaRen.Vesta.Monitoring.Model.Base
{
    /// <summary>
    /// Узел Весты
    /// </summary>
    internal abstract class VestaElement : INotifyPropertyChanged, ISvgImageSourse, IStatus
    {
        /// <summary>
        /// Текст для загрузки
        /// </summary>
        private string textForLoaded = string.Empty;
        /// <summary>
        /// Derived Name getters read this value, yet changing it raises only TextForLoaded; call
        /// UpdateName so the caption refreshes.
        /// </summary>
        public string TextForLoaded { get => textForLoaded; set => SetProperty(ref textForLoaded, value); }

        /// <summary>
        /// Идентификатор
        /// </summary>
        public abstract string Id { get; }

        /// <summary>
        /// Идентификатор родителя
        /// </summary>
        public abstract string ParentId { get; }

        /// <summary>
        /// Адрес в строковом представлении панель.адрес
        /// </summary>
        public abstract string AddressString { get; }

        /// <summary>
        /// Заголовок
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Адрес на панели
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// СВГ иконка узла
        /// </summary>
        public abstract string SvgSourse { get; set; }

        /// <summary>
        /// Состояние устройства
        /// </summary>
        public abstract Color Status { get; }
        
        /// <summary>
        /// Состояния элемента
        /// </summary>
        public abstract EElementState ElementState { get; }

        /// <summary>
        /// Серийный номер
        /// </summary>
        public virtual string Serial { get; set; }

        /// <summary>
        /// Тип устройства на узле
        /// </summary>
        public abstract EPollerDeviceType? DeviceType { get; set; }

        /// <summary>
        /// Количество состояний (для Статуса)
        /// </summary>
        public abstract int StateCount { get; set; }

        /// <summary>
        /// Сгенерировать строку состояния
        /// </summary>
        /// <returns></returns>
        protected abstract string GetStateString();

        /// <summary>
        /// Starts empty so bindings show no text before the first UpdateStatus.
        /// </summary>
        private string stateString = string.Empty;
        /// <summary>
        /// Состояние
        /// </summary>
        public string StateString { get => stateString; set => SetProperty(ref stateString, value); }

        /// <summary>
        /// Приоритеты состояний
        /// </summary>
        public static readonly Dictionary<int, Color> StatusPriority = new()
        {
            { 0, Color.FromRgb(255, 255, 255) },
            { 1, Color.FromRgb(120, 120, 120) },
            { 2, Color.FromRgb(0, 255, 0) },
            { 3, Color.FromRgb(0, 150, 255) },
            { 4, Color.FromRgb(255, 255, 0) },
            { 5, Color.FromRgb(155, 120, 0) },
            { 6, Color.FromRgb(255, 140, 0) },
            { 7, Color.FromRgb(255, 0, 0) },
            { 8, Color.FromRgb(255, 0, 255) },
        };

        /// <summary>
        /// Raises PropertyChanged on change so the grid can filter rows out without a rebuild.
        /// </summary>
        private bool hide;
        /// <summary>
        /// Скрывать
        /// </summary>
        public bool Hide
        {
            get => hide;
            set => SetProperty(ref hide, value);
        }

        /// <summary>
        /// Текст действия
        /// </summary>
        public virtual string TurnOnText { get; set; } = string.Empty;

        /// <summary>
        /// Глиф вкл/выкл
        /// </summary>
        public virtual string TurnOnGlyph { get; set; } = Application.Current.FindResource("StartTestEntrySvg")?.ToString();

        /// <summary>
        /// Текст действия
        /// </summary>
        public virtual string GetDeviceTypeText { get; set; } = string.Empty;

        /// <summary>
        /// Глиф типа устройства
        /// </summary>
        public virtual string GetDeviceTypeGlyph { get; set; } = Application.Current.FindResource("GetDevicesTypeSvg")?.ToString();

        /// <summary>
        /// Событие обновления в GridControl
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Обновить заголовок
        /// </summary>
        public void UpdateName()
        {
            // Name is computed, so it has no setter to raise the notification; this triggers a
            // re-read after TextForLoaded or Type changes.
            RaisePropertyChanged(nameof(Name));
        }

        /// <summary>
        /// Обновить состояние в таблице
        /// </summary>
        public void UpdateStatus()
        {
            // StateString is set first so text and colour are consistent when the grid reacts to
            // the Status notification.
            StateString = GetStateString();
            RaisePropertyChanged(nameof(Status));
        }

        /// <summary>
        /// Обновить статус (если подходит по интерфейсу)
        /// </summary>
        public void RefreshStatus()
        {
            // Only elements that report several states need a colour refresh without a state
            // change; others are left alone to avoid extra redraws.
            if (this is IManyStatus manyStatus && manyStatus.IsManyStatus())
            {
                RaisePropertyChanged(nameof(Status));
            }
        }
        /// <summary>
        /// Вызов методв PropertyChanged с передачей имени изменившегося свойства.
        /// </summary>
        /// <param name="propertyName">Имя изменившегося свойства.</param>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied by the null-conditional call, so an unsubscribe between check
            // and invoke cannot throw.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Установить имя (для привязки в классе-наследнике)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values raise nothing and return false, which lets callers skip dependent work.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            // The field is assigned before notifying so handlers read the new value.
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
