using TallaRen.Vesta.Common;
using TallaRen.Vesta.Monitoring.Model.Base;
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using TallaRen.Vesta.VestaSdk;
using TallaRen.Vesta.VestaSdk.Elements.State;
using System;
using System.Collections.Generic;

namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Узел зона
    /// </summary>
    internal sealed class ZoneElement : VestaElement, IAutoToggle, IReset, IBlockToggle, IStartWithoutDelay, IDelayedStartToggle, IStartFireZone, IUpdateName
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        private string id;

        /// <summary>
        /// Идентификатор родителя
        /// </summary>
        private string parentId;

        /// <summary>
        /// Адрес в строковом представлении панель.адрес
        /// </summary>
        private string addressString;

        /// <summary>
        /// Адрес панели
        /// </summary>
        public int PanelAddress { get; set; }

        /// <summary>
        /// Состояние устройства
        /// </summary>
        public EZoneState? State { get; set; }


        /// <summary>
        /// Идентификатор
        /// </summary>
        public override string Id => id ??= $"Zone{PanelAddress}.{Address}";

        /// <summary>
        /// Идентификатор родителя
        /// </summary>
        public override string ParentId => parentId ??= $"Panel{PanelAddress}";

        /// <summary>
        /// Адрес в строковом представлении панель.адрес
        /// </summary>
        public override string AddressString => addressString ??= $"{PanelAddress}.{Address}";

        /// <summary>
        /// The key "ZoneSvg" is the icon shown until UpdateIco picks one from Type; it is also the
        /// fallback for Ray and None zones.
        /// </summary>
        private string svgSourse = "ZoneSvg";
        public override string SvgSourse
        {
            get => svgSourse;
            set => SetProperty(ref svgSourse, value);
        }

        /// <summary>
        /// Дефект узла
        /// </summary>
        public bool IsDefect { get; set; }

        /// <summary>
        /// Тип зоны: обычная, группа или ВКЛ ВЫКЛ
        /// </summary>
        public EZoneType Type { get; set; }

        /// <summary>
        /// Состояние узла
        /// </summary>
        public override System.Windows.Media.Color Status => StatusPriority[GetPriority(State, IsDefect)];

        /// <summary>
        /// Количество состояний (для Статуса)
        /// </summary>
        public override int StateCount { get; set; } = 1;

        /// <summary>
        /// Тип устройства на узле
        /// </summary>
        public override EPollerDeviceType? DeviceType { get; set; }

        /// <summary>
        /// Состояния элемента
        /// </summary>
        public override EElementState ElementState
        {
            get
            {
                // Only one zone state maps to a flag here; states not listed, such as Ok,
                // PauseCountdown or Activated, give None, so the element carries no flag apart
                // from a possible Defect.
                var state = EElementState.None |
                            State switch
                            {
                                EZoneState.Attention or
                                    EZoneState.Alarm => EElementState.Fire,
                                EZoneState.StartSuccess or
                                    EZoneState.StartSuccess2 => EElementState.Launch,
                                EZoneState.Blocked => EElementState.Disable,
                                EZoneState.AutoOff or
                                    EZoneState.AlarmAutoOff => EElementState.AutoOff,
                                EZoneState.DelayCountdown or
                                    EZoneState.DelayCountdown2 or
                                    EZoneState.StopStart or
                                    EZoneState.StopStart2 => EElementState.SuspendLaunch,
                                _ => EElementState.None,
                            };
                // Defect is OR-ed on top of the state flag, so a defective zone on fire reports
                // Fire | Defect (1 | 4 = 5).
                if (IsDefect)
                {
                    state |= EElementState.Defect;
                }
                return state;
            }
        }

        /// <summary>
        /// Приоритет состояния
        /// </summary>
        /// <param name="state">Состояние</param>
        /// <param name="isDefect">Дефект</param>
        /// <returns></returns>
        public static int GetPriority(EZoneState? state, bool isDefect)
        {
            // The result is a key into StatusPriority (0..8), so every value returned here must
            // exist in that dictionary or the Status getter throws KeyNotFoundException.
            var result = state switch
            {
                null or
                    EZoneState.Unknown or
                    EZoneState.Init or
                    EZoneState.NotUsed or
                    EZoneState.UnknownState => 0,
                EZoneState.Ok or
                    EZoneState.AutoOn or
                    EZoneState.NoActivated => 2,
                EZoneState.AutoOff or
                    EZoneState.Blocked => 3,
                EZoneState.Attention => 6,
                EZoneState.Alarm or
                    EZoneState.Activated => 7,
                EZoneState.StopStart or
                    EZoneState.StopStart2 or
                    EZoneState.AlarmAutoOff or
                    EZoneState.PauseCountdown or
                    EZoneState.DelayCountdown or
                    EZoneState.StartFail or
                    EZoneState.StartSuccess or
                    EZoneState.PauseCountdown2 or
                    EZoneState.DelayCountdown2 or
                    EZoneState.StartFail2 or
                    EZoneState.StartSuccess2 => 8,
                _ => throw new ArgumentOutOfRangeException(),
            };
            // A defect raises only the calm priorities (0, 2, 3) to yellow 4; Attention 6, Fire 7
            // and the start states 8 keep their colour, so an alarm is never hidden by a defect.
            if (isDefect && result < 5)
            {
                result = 4;
            }
            return result;
        }

        /// <summary>
        /// Сформировать отображаемую строку состояния
        /// </summary>
        /// <returns></returns>
        protected override string GetStateString()
        {
            // GetStatusString can return an empty string but never null from string.Join, so the
            // fallback only guards against overrides of the resource strings.
            var result = GetStatusString(State, IsDefect);
            return result ?? "";
        }

        /// <summary>
        /// Значения состояний зоны
        /// </summary>
        /// <param name="state">Состояние</param>
        /// <param name="isDefect">Дефект</param>
        /// <returns>Отображаемый текст</returns>
        public static string GetStatusString(EZoneState? state, bool isDefect)
        {
            // The defect text comes first, so a defective blocked zone reads "defect; blocked"
            // joined with "; ".
            var states = new List<string>();
            if (isDefect)
            {
                states.Add(ResManager.DefectState);
            }
            // Off and OnOff pick a different text when a defect is present, and Ok yields no text
            // at all when defective, leaving only the defect text.
            var result = state switch
            {
                EZoneState.AutoOff => isDefect ? ResManager.AutoOffPanelState : ResManager.AutoOffState,
                EZoneState.AutoOn => isDefect ? ResManager.AutoOnPanelState : ResManager.AutoOnState,
                EZoneState.Attention => ResManager.AttenState,
                EZoneState.Alarm => ResManager.FireState,
                EZoneState.AlarmAutoOff => ResManager.AlarmAutoOffState,
                EZoneState.PauseCountdown or
                    EZoneState.PauseCountdown2 => ResManager.PauseCountdownState,
                EZoneState.DelayCountdown or
                    EZoneState.DelayCountdown2 => ResManager.DelayCountdownState,
                EZoneState.StartFail or
                    EZoneState.StartFail2 => ResManager.StartFailState,
                EZoneState.StartSuccess or
                    EZoneState.StartSuccess2 => ResManager.StartSuccesState,
                EZoneState.Blocked => ResManager.BlockZoneState,
                EZoneState.Init => ResManager.InitState,
                EZoneState.Unknown => ResManager.UndefinedState,
                EZoneState.NotUsed => ResManager.NotPolledState,
                EZoneState.Activated => ResManager.ActivatedState,
                EZoneState.NoActivated => ResManager.NoActivatedState,
                EZoneState.StopStart or
                    EZoneState.StopStart2 => ResManager.StopStartState,
                EZoneState.Ok when !isDefect => ResManager.OkZoneState,
                // Белый флаг взамен VestaException
                EZoneState.UnknownState => ResManager.UnknownState,
                _ => string.Empty,
            };
            // Unlisted states give an empty string, which is skipped so no trailing separator
            // appears.
            if (!string.IsNullOrEmpty(result))
            {
                states.Add(result);
            }
            return string.Join("; ", states);
        }

        /// <summary>
        /// Заголовок
        /// </summary>
        public override string Name
        {
            get
            {
                // A name loaded from the panel wins; until one arrives the caption falls back to a
                // generic name chosen by Type.
                if (string.IsNullOrEmpty(TextForLoaded))
                {
                    return Type switch
                    {
                        EZoneType.Group => ResManager.Group,
                        EZoneType.OnOff => ResManager.ZoneOff,
                        _ => ResManager.FireControlZone,
                    };
                }
                return TextForLoaded;
            }
        }

        /// <summary>
        /// Вывести на паузу
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        public void SuspendLaunch(IPanelSdk sdk)
        {
            sdk.SuspendLaunchZone(PanelAddress, Address);
        }

        /// <summary>
        /// Показывать опцию вывода на паузу
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool VisibleSuspendLaunch()
        {
            return Type == EZoneType.Group;
        }

        /// <summary>
        /// Возможно ли вывести зону на паузу
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool CanSuspendLaunch()
        {
            // Suspend is offered only while the countdown before launch runs: PauseCountdown is
            // that countdown, DelayCountdown the launch already stopped. IsDelayed reuses this
            // same check.
            return State is EZoneState.PauseCountdown or
                            EZoneState.PauseCountdown2;
        }

        /// <summary>
        /// Проверка выведена ли зона на паузу или находится в отложенном старте
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool IsDelayed()
        {
            return CanSuspendLaunch();
        }

        /// <summary>
        /// Запустить отложенный старт
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        public void DelayedStart(IPanelSdk sdk)
        {
            sdk.DelayedStartZone(PanelAddress, Address);
        }

        /// <summary>
        /// Можно ли запустить отложенный старт
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool CanDelayedStart()
        {
            // Delayed start is allowed for any Group zone regardless of its current State.
            return Type == EZoneType.Group;
        }

        /// <summary>
        /// Немедленный старт
        /// </summary>
        /// <param name="sdk"></param>
        public void StartWithoutDelay(IPanelSdk sdk)
        {
            sdk.StartWithoutDelayZone(PanelAddress, Address);
        }

        /// <summary>
        /// Можно ли запустить немедленный старт
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool CanStartWithoutDelay()
        {
            return Type == EZoneType.Group;
        }

        /// <summary>
        /// Снятие блокировки
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        public void Unblock(IPanelSdk sdk)
        {
            sdk.UnblockZone(PanelAddress, Address);
        }

        /// <summary>
        /// Зона может быть разблокирована
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool CanUnblock()
        {
            return State == EZoneState.Blocked;
        }

        /// <summary>
        /// Зона заблокирована
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool IsBlocked()
        {
            return CanUnblock();
        }

        /// <summary>
        /// Сброс тревог
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        /// <returns></returns>
        public void Reset(IPanelSdk sdk)
        {
            sdk.ResetAlarmZone(PanelAddress, Address);
        }

        /// <summary>
        /// Установка блокировки
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        /// <returns></returns>
        public void Block(IPanelSdk sdk)
        {
            sdk.BlockZone(PanelAddress, Address);
        }

        /// <summary>
        /// Показывать функцию блокировки зоны
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool VisibleBlock()
        {
            return true;
        }

        /// <summary>
        /// Можно ли заблокировать зону
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool CanBlock()
        {
            // Blocking is allowed in every state other than Blocked, including Undefined and
            // Error.
            return State != EZoneState.Blocked;
        }

        /// <summary>
        /// ВЫКЛ
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        /// <returns></returns>
        public void AutoOn(IPanelSdk sdk)
        {
            sdk.AutoOnZone(PanelAddress, Address);
        }

        /// <summary>
        /// Показывать опцию ВЫКЛ группы
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool VisibleAutoOn()
        {
            return Type == EZoneType.Group;
        }

        /// <summary>
        /// Можно ли выключить группу
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool CanAutoOn()
        {
            // Despite the names, AutoOn is enabled only for a Group that is currently Off;
            // IsAutoOff reports the same condition.
            return Type == EZoneType.Group && State == EZoneState.AutoOff;
        }

        /// <summary>
        /// Выключена группа
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool IsAutoOff()
        {
            return CanAutoOn();
        }

        /// <summary>
        /// ВКЛ
        /// </summary>
        /// <param name="sdk">СДК панели</param>
        /// <returns></returns>
        public void AutoOff(IPanelSdk sdk)
        {
            sdk.AutoOffZone(PanelAddress, Address);
        }

        /// <summary>
        /// Показывать опцию ВКЛ/ВЫКЛ в контекстном меню
        /// </summary>
        public bool VisibleAuto()
        {
            return Type == EZoneType.Group;
        }

        /// <summary>
        /// Можно ли включить группу
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool CanAutoOff()
        {
            // Unlike CanAutoOn this ignores Type, so a non-group zone passes too; visibility is
            // governed by VisibleAuto.
            return State != EZoneState.AutoOff;
        }

        /// <summary>
        /// Обновить тип зоны
        /// </summary>
        /// <returns></returns>
        public void UpdateType(EZoneState? state)
        {
            // Type is inferred from the reported state: countdown and auto states mean Group,
            // Activated/NoActivated mean OnOff, Ok/Fire/Attention mean Ray. Any other state,
            // including Blocked, resets Type to None, so call UpdateIco afterwards to keep the
            // icon in step.
            Type = state switch
            {
                EZoneState.AutoOff or
                    EZoneState.AutoOn or
                    EZoneState.AlarmAutoOff or
                    EZoneState.PauseCountdown or
                    EZoneState.DelayCountdown or
                    EZoneState.StartFail or
                    EZoneState.StartSuccess or
                    EZoneState.PauseCountdown2 or
                    EZoneState.DelayCountdown2 or
                    EZoneState.StartFail2 or
                    EZoneState.StartSuccess2 or
                    EZoneState.StopStart or
                    EZoneState.StopStart2 => EZoneType.Group,
                EZoneState.Activated or
                    EZoneState.NoActivated => EZoneType.OnOff,
                EZoneState.Ok or
                    EZoneState.Alarm or
                    EZoneState.Attention => EZoneType.Ray,
                _ => EZoneType.None,
            };
        }

        /// <summary>
        /// Обновить СВГ иконку
        /// </summary>
        /// <returns></returns>
        public void UpdateIco()
        {
            SvgSourse = Type switch
            {
                EZoneType.Group => "GroupSvg",
                EZoneType.OnOff => "OnOffSvg",
                _ => "ZoneSvg",
            };
        }

        /// <summary>
        /// Запустить немедленный старт пожар-зоны
        /// </summary>
        /// <param name="sdk"></param>
        public void StartFireZone(IPanelSdk sdk)
        {
            // Sends the same panel command as StartWithoutDelay; the two differ only in which zone
            // Type enables them.
            sdk.StartWithoutDelayZone(PanelAddress, Address);
        }

        /// <summary>
        /// Можно ли запустить немедленный старт пожар-зоны
        /// </summary>
        /// <returns>Да/Нет</returns>
        public bool CanStartFireZone()
        {
            // Only Ray zones accept a fire-zone start; Group zones use StartWithoutDelay instead.
            return Type == EZoneType.Ray;
        }

        /// <summary>
        /// Обновить имя зоны из панели
        /// </summary>
        public void UpdateName(IPanelSdk sdk)
        {
            sdk.UpdateNameZone(PanelAddress, Address);
        }
    }
}
