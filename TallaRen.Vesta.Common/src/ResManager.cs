/*
 * Holds the Russian wording for the program's user interface: captions, field labels, option texts
 * and their explanations, device model names with their full designations, device, zone and
 * central-unit state words, event texts and message templates. Nothing is computed here, and there
 * are no methods or mutable state. Other code reads a member by name, and the runtime assigns all
 * values before the first member is read, so no call order is needed. Texts with {n} placeholders
 * become finished messages only when a caller passes them to string.Format with enough arguments.
 * Numbered list items carry their display order inside the text itself.
 */
namespace TallaRen.Vesta.Common
{
	/// <summary>
	/// Fixed Russian interface texts. Every member is a get-only auto-property set once when the
	/// type is initialised, so a value cannot change while the program runs. Several members hold
	/// the same text under different names, so editing one leaves the others as they are.
	/// </summary>
	public static class ResManager
	{
		#region Постоянные ресурсы

		/// <summary>
		/// From here to the end of the region the texts take no format arguments, apart from the
		/// numbered list items further down, which carry their number inside the text.
		/// </summary>
		public static string Devices { get; } = "Устройства";

		/// <summary>
		/// "ЦБ" here and in many later texts is the short form of the central unit, as the long
		/// plural in Panels ("Центральные блоки") shows. "БИ" is the display unit, as Keyboard and
		/// DisplayUnits show. Other texts compare with or quote these abbreviations, so keep them
		/// as they are when rewording.
		/// </summary>
		public static string SystemDevices { get; } = "Состав системы";

		/// <summary>
		/// The per-central-unit counterpart of SystemDevices. It uses the abbreviation "ЦБ", which
		/// Panel also holds as a standalone word.
		/// </summary>
		public static string PanelDevices { get; } = "Состав по ЦБ";

		public static string Configurator { get; } = "Конфигуратор";

		/// <summary>
		/// "Зоны ПС" is the short label for fire-alarm zones, which are named "Ray" in this class.
		/// "Зоны защиты" (protection zones) are named "Group", so member names and texts do not
		/// match word for word.
		/// </summary>
		public static string Rays { get; } = "Зоны ПС";

		public static string Navigate { get; } = "Навигация";

		/// <summary>
		/// The second word is capitalised here, but it is lower-case in Group, AddGroup and
		/// NameGroup. Each text is shown exactly as stored, so changing the casing here leaves the
		/// others unchanged.
		/// </summary>
		public static string Groups { get; } = "Зоны Защиты";

		public static string Tactics { get; } = "Тактики";

		/// <summary>
		/// The name is singular, but the text is the plural "Входы". The singular "Вход" is stored
		/// in Input further down, and Exits and Output split the same way.
		/// </summary>
		public static string Entry { get; } = "Входы";

		public static string Exits { get; } = "Выходы";

		public static string DisplayUnits { get; } = "Блоки индикации";

		public static string ExternalRelations { get; } = "Внешние связи";

		public static string General { get; } = "Общее";

		public static string Element { get; } = "Элемент";

		public static string Add { get; } = "Добавить";

		public static string AddNewDevices { get; } = "Добавить новые устройства";

		public static string Remove { get; } = "Удалить";

		/// <summary>
		/// Labels only the field. The validation messages for it are separate members:
		/// InvalidSerialNumber for a malformed value, SerialNumberIsAlreadyTaken for a duplicate,
		/// and the format text RangeSerial for the allowed bounds. They have to be kept consistent
		/// by hand.
		/// </summary>
		public static string SerialNumber { get; } = "Серийный номер";

		/// <summary>
		/// An option label about setting the explosion-proof device type during recognition. The
		/// explosion-proof models further down carry "-Ex" or "-Ех" in their short names, for
		/// example FDMSHAExName and IO102ExName.
		/// </summary>
		public static string UseExDevices { get; } = "При распознавании устанавливать взрывозащищенный тип устройств";

		public static string Address { get; } = "Адрес";

		/// <summary>
		/// Same text as Devices even though the member is named Type. Callers pick it by name, so
		/// changing it here does not change Devices.
		/// </summary>
		public static string Type { get; } = "Устройства";

		public static string IsAdded { get; } = "Добавить в конфигурацию";

		/// <summary>
		/// Room number and room name are the two fields that the zone-forming options refer to.
		/// FormZoneByNumberRoom says "по номеру пом." and FormZoneByName says "по названию". The
		/// options repeat the wording only loosely, so editing one text does not change the other.
		/// </summary>
		public static string NumberRoom { get; } = "Номер помещения";

		public static string NameRoom { get; } = "Название помещения";

		public static string Notation { get; } = "Комментарий";

		public static string Settings { get; } = "Настройки";

		/// <summary>
		/// The three report titles follow. FireZoneReports covers fire-alarm zones (the Ray texts),
		/// ProtectedZoneReports covers protection zones (the Group texts), and TacticsReports
		/// covers relations. TacticsReports reads "Взаимосвязи", not the word "Тактики" that
		/// Tactics uses.
		/// </summary>
		public static string Reports { get; } = "Отчёты";

		public static string FireZoneReports { get; } = "Перечень и состав Зон ПС";

		public static string ProtectedZoneReports { get; } = "Перечень и состав Зон защиты";

		public static string TacticsReports { get; } = "Взаимосвязи";

		/// <summary>
		/// Despite the name, this is not a device or zone state. The text means loading into the
		/// central unit. The state words are the members ending in "State" further down, such as
		/// OkState and FireState.
		/// </summary>
		public static string State { get; } = "Загрузка в ЦБ";

		public static string AddDevice { get; } = "Добавить устройство";

		public static string TypeDevice { get; } = "Тип устройства";

		public static string System { get; } = "Система";

		public static string Save { get; } = "Сохранить";

		public static string InvalidValue { get; } = "Некорректное значение";

		/// <summary>
		/// InvalidSerialNumber and SerialNumberIsAlreadyTaken are complete sentences with no
		/// placeholder. The offending serial number is therefore never part of the message and has
		/// to be shown next to it if needed.
		/// </summary>
		public static string InvalidSerialNumber { get; } = "Некорректный серийный номер";

		public static string SerialNumberIsAlreadyTaken { get; } = "Этот серийный номер уже занят";

		public static string Main { get; } = "Главная";

		public static string RemoveDevice { get; } = "Удалить устройство";

		/// <summary>
		/// A fixed sentence with no placeholder. The limit that leads to it is not part of the
		/// text, so the user is not told the maximum count from this member.
		/// </summary>
		public static string NoMoreDevicesCanBeAdded { get; } = "Больше устройств добавить нельзя";

		/// <summary>
		/// A generic confirmation. The AreYouSureDelete… members further down name the kind of item
		/// being deleted. They use bracketed plural endings such as "данное(ые) устройство(а)" so
		/// that one text fits one item or many.
		/// </summary>
		public static string AreYouSure { get; } = "Вы уверены?";

		public static string FormationDescription { get; } = "Формирование примечания";

		public static string Abbreviation { get; } = "Аббревиатура";

		public static string Description { get; } = "Примечание";

		/// <summary>
		/// The floor-generation labels. MinFloor and MaxFloor bound the range, ZeroFloor and
		/// Basement name the special levels, and AdditionalFloor appears later. None of them
		/// contains a number, so the actual range comes entirely from the values entered against
		/// them.
		/// </summary>
		public static string FormationFloors { get; } = "Формирование этажей";

		public static string Floor { get; } = "Этаж";

		public static string Basement { get; } = "Подвал";

		public static string MinFloor { get; } = "Минимальный этаж";

		public static string MaxFloor { get; } = "Максимальный этаж";

		public static string ZeroFloor { get; } = "Нулевой этаж";

		public static string TextForLoading { get; } = "Описание";

		/// <summary>
		/// Same text as TextForLoading. These are two separate properties, so each can be edited
		/// without affecting the other.
		/// </summary>
		public static string TextForLoaded { get; } = "Описание";

		public static string FormationTextForLoading { get; } = "Формирование описание";

		/// <summary>
		/// Unlike the later delay labels such as AlarmDelay or StartDelayGroup, this text has no ",
		/// с" suffix. The unit is therefore not shown with this label.
		/// </summary>
		public static string StartDelay { get; } = "Задержка на старт";

		public static string DurationOfOn { get; } = "Продолжительность включенного состояния";

		public static string ShutdownOnReset { get; } = "Выключение по команде СБРОС";

		/// <summary>
		/// The short option label for automatic switch-off. ReturnStateDevice further down holds
		/// the full sentence explaining it. Inversion, Flashing and DisableControl are paired the
		/// same way with InversionTurnOn, FlashingTurnOn and DisableControlTurnOn.
		/// </summary>
		public static string ReturnState { get; } = "Автовыключение";

		public static string Inversion { get; } = "Инверсия";

		public static string Flashing { get; } = "Мигание";

		public static string DisableControl { get; } = "Отключение контроля";

		public static string DelayBeforeTurnOn { get; } = "Задержка перед включением";

		/// <summary>
		/// The text itself states that 0 means unlimited. Any control bound to this label has to
		/// treat zero that way.
		/// </summary>
		public static string WorkingHours { get; } = "Время работы. 0 – неограниченно";

		/// <summary>
		/// Same text as ShutdownOnReset. Identical string literals in one assembly share one string
		/// instance, so even a reference comparison of the two succeeds. They are still separate
		/// properties, and an edit to one leaves the other unchanged.
		/// </summary>
		public static string TurnOffDeviceByReset { get; } = "Выключение по команде СБРОС";

		/// <summary>
		/// The long explanation paired with the ReturnState label. It says the device returns to
		/// its initial state once the conditions that activated it are gone.
		/// </summary>
		public static string ReturnStateDevice { get; } = "При установке этого параметра устройство будет возвращено в исходное состояние, если пропали условия для его активации";

		public static string InversionTurnOn { get; } = "При возникновении условий включения, устройство будет отключено, при пропадании условий включения, устройство будет включено";

		public static string FlashingTurnOn { get; } = "Если данный параметр установлен, то при включенном состоянии устройства оно будет включаться и выключаться";

		public static string DisableControlTurnOn { get; } = "Отключение функции контроля неисправности данной линии";

		/// <summary>
		/// Callers get the text stored under the name they use, and the names and texts pair
		/// crosswise here. The two Button names hold the position-sensor wording ("датчика
		/// открытого/закрытого состояния"). The two CircuitSensor names hold the button wording
		/// ("кнопки \"Открыть\"/\"Закрыть\"").
		/// </summary>
		public static string TurnOffButtonCircuitClose { get; } = "Откл. контроля цепи датчика открытого состояния";

		public static string TurnOffButtonCircuitOpen { get; } = "Откл. контроля цепи датчика закрытого состояния";

		public static string TurnOffCircuitCloseSensor { get; } = "Откл. Контроль цепи кнопки \"Открыть\"";

		public static string TurnOffCircuitOpenSensor { get; } = "Откл. Контроль цепи кнопки \"Закрыть\"";

		/// <summary>
		/// Outputs 1 and 2 each get one text for the off state, marked as standby ("дежурный
		/// режим"), and one for the on state. The later NetCheckMode1Off to NetCheckMode2On texts
		/// cover the same four cases and add the contact numbers: 1 and 2 for output 1, 3 and 4 for
		/// output 2.
		/// </summary>
		public static string TurnOffOutput1CircuitDeviceOff { get; } = "Откл. Контроль цепи выхода 1 при отключенном состоянии устройства (дежурный режим)";

		public static string TurnOffOutput2CircuitDeviceOff { get; } = "Откл. Контроль цепи выхода 2 при отключенном состоянии устройства (дежурный режим)";

		public static string TurnOffOutput1CircuitDeviceOn { get; } = "Откл. Контроль цепи выхода 1 при включенном состоянии устройства";

		public static string TurnOffOutput2CircuitDeviceOn { get; } = "Откл. Контроль цепи выхода 2 при включенном состоянии устройства";

		/// <summary>
		/// IsSwitchingTime names monitoring of the switching time, and SwitchingTime names the time
		/// itself. Neither text has a ", с" suffix, so the unit does not appear with either label.
		/// </summary>
		public static string IsSwitchingTime { get; } = "Контроль Времени переключения";

		public static string SwitchingTime { get; } = "Время переключения";

		public static string EditExit { get; } = "Редактировать выход";

		public static string Detectors { get; } = "Извещатели";

		/// <summary>
		/// The label for the state taken when the link to the central unit is lost.
		/// AlarmModeAndPowerOnSettingsDoNotMatch quotes these exact words as a separate literal, so
		/// rewording this label leaves the old wording inside that message.
		/// </summary>
		public static string EditOnPowerOff { get; } = "Состояние при потере связи с ЦБ";

		public static string FoundDevices { get; } = "Найденные устройства";

		public static string AdditionalFloor { get; } = "Дополнительный этаж";

		public static string Panels { get; } = "Центральные блоки";

		public static string TypeEntry { get; } = "Тип входа";

		public static string ReRequest { get; } = "Перезапрос";

		public static string OnPowerUnchange { get; } = "Сохранять текущее";

		/// <summary>
		/// The escaped "\\" gives one backslash in the displayed text, between "тревоге" and
		/// "пожаре".
		/// </summary>
		public static string ShutdownAlarm { get; } = "Отключение при тревоге\\пожаре";

		/// <summary>
		/// The guillemets «» are literal characters in the text, not escapes. They are kept as they
		/// are so the wording matches the other prompt texts.
		/// </summary>
		public static string ShutdownAlarmPrompt { get; } = "Для уменьшения тока, потребляемого от безадресного шлейфа модулем, находящимся в сработавшем состоянии, прибор запоминает состояние шлейфа и отключает его. Для восстановления шлейфа необходимо произвести «СБРОС»";

		public static string CancellationDisconnect { get; } = "Отмена права отключения";

		public static string AutoReGrasping { get; } = "Автоперевзятие";

		/// <summary>
		/// The …Prompt members in this block each explain the short label just before them. The
		/// pairs are ShutdownAlarm, AutoReGrasping, ContactBounce, RoundClock, SilentAlarm,
		/// EntryDelay, ExitDelay, LoopBypass, ControlRemovedLoop and MultipleAlarms. CheckpointZone
		/// sits among them without a Prompt of its own.
		/// </summary>
		public static string AutoReGraspingPrompt { get; } = "Если состояние линии связи перешло в состояние «Норма», то прибор переходит в дежурный режим со снятием соответствующего извещения";

		public static string ContactBounce { get; } = "Дребезг контактов";

		public static string ContactBouncePrompt { get; } = "Задержка определения состояния шлейфа для устранения явления «Дребезг контактов»";

		public static string RoundClock { get; } = "Круглосуточный";

		public static string RoundClockPrompt { get; } = "При снятии ШС с охраны, он автоматически становится под охрану (Не снимаемый)";

		public static string SilentAlarm { get; } = "Тихая тревога";

		public static string SilentAlarmPrompt { get; } = "При сработке ШС в режиме «тихая тревога» на индикаторе и дисплее прибора отобразится извещение «Тревога», при этом звуковая сигнализация (внешняя и собственная) не будет включена. Этот параметр может применяться для подачи сигнала «Тревога» с помощью тревожной кнопки";

		public static string EntryDelay { get; } = "Задержка на вход";

		public static string EntryDelayPrompt { get; } = "При нарушении ШС запускается отсчет времени задержки на вход, в течение которого ШС необходимо снять с охраны. Если снятие с охраны не произошло, то по истечении времени задержки на вход выдается извещение ТРЕВОГА";

		public static string ExitDelay { get; } = "Задержка на выход";

		public static string ExitDelayPrompt { get; } = "При постановке ШС на охрану запускается отсчет времени задержки на выход, в течение которой нарушения ШС не будут фиксироваться. По истечении времени задержки на выход ШС будет поставлен на охрану";

		public static string LoopBypass { get; } = "Обход шлейфа";

		public static string LoopBypassPrompt { get; } = "Разрешение на обход данного шлейфа";

		public static string CheckpointZone { get; } = "Проходная зона";

		public static string ControlRemovedLoop { get; } = "Контроль снятого шлейфа";

		public static string ControlRemovedLoopPrompt { get; } = "Сохранение сообщений о состоянии снятого шлейфа";

		public static string MultipleAlarms { get; } = "Множественные тревоги";

		public static string MultipleAlarmsPrompt { get; } = "Повторное формирование звукового сигнала на приборе по истечении времени звукового сигнала после первой сработке ШС";

		/// <summary>
		/// Despite the name, the text is the activation-condition label "Условие активации". The
		/// fire-zone algorithm names are the separate members AlgorithmA, AlgorithmB and
		/// AlgorithmC. ExitValidationForZone refers back to this condition as "выбранным условием
		/// активации".
		/// </summary>
		public static string Algorithm { get; } = "Условие активации";

		/// <summary>
		/// The trailing ", с" marks the value as seconds. The other delay labels ending in ", с"
		/// follow the same convention, so values entered against them are in seconds.
		/// </summary>
		public static string ReRequestTime { get; } = "Время перезапроса, с";

		public static string TypeSignal { get; } = "Тип сигнала";

		/// <summary>
		/// The value label for the debounce time in seconds. ContactBounce is the short name of the
		/// same setting, and ContactBouncePrompt holds its explanation.
		/// </summary>
		public static string ContactBounceValue { get; } = "Дребезг контактов значение, с";

		/// <summary>
		/// Despite the Prompt suffix, it does not restate InversionTurnOn. It says the signal is
		/// formed after the re-request procedure, which ReRequest and ReRequestTime name.
		/// </summary>
		public static string InversionPrompt { get; } = "Соответствующий сигнал будет сформирован после процедуры перезапроса";

		public static string View { get; } = "Вид";

		public static string Themes { get; } = "Темы";

		public static string NameZone { get; } = "Название зоны";

		public static string NameZoneRay { get; } = "Название зоны ПС";

		/// <summary>
		/// NameZoneGroup and NameGroup hold identical text. Either can be reworded without touching
		/// the other, while NameZone stays the neutral form for both zone kinds.
		/// </summary>
		public static string NameZoneGroup { get; } = "Название зоны защиты";

		public static string AddZone { get; } = "Добавить зону ПС";

		/// <summary>
		/// The number 32 is part of the wording. It matches the limit stated in
		/// DetectorInRayMessage and RayDetectorWarning, so all three must be changed together.
		/// </summary>
		public static string AutoCreateZoneMore32 { get; } = "Автоматически создавать зоны ПС если больше 32 извещателей";

		public static string AutoCreateZone { get; } = "Автоматическое формирования зон";

		/// <summary>
		/// Partitions come in two kinds, named by LocalPartition and GlobalPartition. Their full
		/// definitions are LocalPartitionDescription and GlobalPartitionDescription.
		/// PartitionIncludeZone and PartitionIncludeZoneOnePanel are the messages for a partition
		/// with fewer than two fire-alarm zones, and for one whose zones all come from a single
		/// central unit.
		/// </summary>
		public static string Partition { get; } = "Раздел";

		public static string PartitionType { get; } = "Тип раздела";

		public static string LocalPartition { get; } = "Локальный";

		public static string GlobalPartition { get; } = "Глобальный";

		public static string AddPartition { get; } = "Добавить раздел";

		/// <summary>
		/// RayContDevice, GroupContDevice and LogicalElementContDevice are labels for how many
		/// fire-alarm zones, protection zones and zones of either kind a device belongs to. They
		/// share the "Количество зон" opening and differ only in the qualifier.
		/// </summary>
		public static string RayContDevice { get; } = "Количество зон ПС у устройства";

		public static string FormZoneByName { get; } = "Формировать зоны по названию";

		public static string TypeZone { get; } = "Тип зоны";

		public static string GroupContDevice { get; } = "Количество зон защиты у устройства";

		public static string LogicalElementContDevice { get; } = "Количество зон у устройства";

		public static string NameGroup { get; } = "Название зоны защиты";

		public static string AutoCreateGroup { get; } = "Автоматическое формирование зон";

		public static string AddGroup { get; } = "Добавить зону защиты";

		public static string DeviceCount { get; } = "Количество устройств";

		public static string Input { get; } = "Вход";

		public static string Output { get; } = "Выход";

		public static string Config { get; } = "Конфигурация";

		public static string Export { get; } = "Экспорт";

		public static string Import { get; } = "Импорт";

		public static string WriteDevice { get; } = "Запись";

		public static string ReadDevice { get; } = "Чтение";

		public static string ComPort { get; } = "COM-порт";

		public static string Progress { get; } = "Прогресс";

		/// <summary>
		/// Short headings for the two sides of a comparison. OldConfig and NewConfig give the long
		/// form: the configuration held in the program against the one held in the unit.
		/// </summary>
		public static string Old { get; } = "Старый";

		public static string New { get; } = "Новый";

		/// <summary>
		/// The inner quotes are escaped \" and appear as plain double quotes in the output.
		/// </summary>
		public static string AlarmDelay { get; } = "Задержка перехода в \"Срабатывание\", с";

		public static string AlarmOffDelay { get; } = "Задержка выхода из \"Срабатывания\", с";

		/// <summary>
		/// Named as a delay, but the text is "Переход в Пожар-1" and has no ", с" suffix. "Пожар-1"
		/// is the same state that AttenFire1 puts next to "Внимание".
		/// </summary>
		public static string AttenDelay { get; } = "Переход в Пожар-1";

		public static string FailureDelay { get; } = "Задержка перехода в \"Неисправность\", с";

		public static string FailureOffDelay { get; } = "Задержка выхода из \"Неисправности\", с";

		public static string NoAnswerDelay { get; } = "Задержка перехода в \"Потерю связи\", с";

		public static string EnableAlarmAfterBad { get; } = "Разрешить сработку после неисправности";

		/// <summary>
		/// Same text as AutoReGrasping, held in a separate property. Either can be edited alone.
		/// </summary>
		public static string EnableAutoRearm { get; } = "Автоперевзятие";

		/// <summary>
		/// Break, Short and Alarm end in "это" ("is"), so each reads as the start of a phrase that
		/// the chosen value completes. EBreak, EShort and Triggering further down hold the bare
		/// words without that ending.
		/// </summary>
		public static string Break { get; } = "Обрыв это";

		public static string Short { get; } = "Короткое замыкание это";

		public static string Alarm { get; } = "Срабатывание это";

		public static string Atten { get; } = "Внимание";

		public static string EnableResetShl { get; } = "Применять команду \"Сброс\"";

		public static string NoBadIfZoneAlarm { get; } = "Неисправность считать нормой при тревоге в зоне";

		public static string NoBadToZone { get; } = "Не формировать сигнал \"Неисправность\" для зон";

		public static string ActiveTime { get; } = "Время работы в тревожном режиме, с";

		public static string StartStage { get; } = "Этап пуска";

		/// <summary>
		/// The quoted words match StateOff ("Выкл.") and StateOn ("Вкл."), but here they are
		/// literal text. Changing those state members does not update these two labels.
		/// </summary>
		public static string NoFailureIfOff { get; } = "Отключение контроля в состоянии \"Выкл.\"";

		public static string NoFailureIfOn { get; } = "Отключение контроля в состоянии \"Вкл.\"";

		public static string NoFailureIfZoneAlarm { get; } = "Отключение контроля при тревоге в зоне";

		/// <summary>
		/// Four labels for a state in standby, in alarm, at power-up and at power-down. The Active
		/// text is also quoted inside AlarmModeAndPowerOnSettingsDoNotMatch as its own literal.
		/// </summary>
		public static string Passive { get; } = "Состояние в дежурном режиме";

		public static string Active { get; } = "Состояние в тревожном режиме";

		public static string PowerOn { get; } = "Состояние при включении питания";

		public static string PowerOff { get; } = "Состояние при выключении питания";

		public static string NoBadToGroup { get; } = "Не формировать сигнал \"Неисправность\" для зоны защиты";

		public static string CheckConnectRs1 { get; } = "Контроль линии \"RS-485 (линия 1)\"";

		/// <summary>
		/// Unlike CheckConnectRs1, this text has only an opening inner quote, so it displays
		/// exactly as written.
		/// </summary>
		public static string CheckConnectRs2 { get; } = "Контроль линии \"RS-485 (линия 2)";

		public static string CheckLoopRs { get; } = "Контроль исправности кольцевого соединения линии \"RS-485\"";

		/// <summary>
		/// The two access-level password labels. Password2NoCompare and Password3NoCompare report a
		/// mismatch for each level. EqualPassword reports both levels using the same password, and
		/// PasswordValidation and PasswordValidationWarning state the four-digit format.
		/// </summary>
		public static string Password2 { get; } = "Пароль для уровня доступа 2";

		public static string Password3 { get; } = "Пароль для уровня доступа 3";

		/// <summary>
		/// The label for the date the configuration was last written, despite "Version" in the
		/// name.
		/// </summary>
		public static string DataVersion { get; } = "Дата записи последний конфигурации";

		public static string CheckPower { get; } = "Контроль наличия электропитания";

		public static string CheckLoopDev { get; } = "Контроль целостности линии \"ША\"";

		public static string CheckLeakage { get; } = "Контроль наличия утечки на землю линий \"ША\" и \"RS-485 (линия 1)\"";

		public static string ShowMsg { get; } = "Сохранять и сообщать о событиях в указанных центральных устройствах";

		/// <summary>
		/// These three texts use typographic quotes “ “ rather than escaped double quotes, so they
		/// need no escaping.
		/// </summary>
		public static string StartDelayGroup { get; } = "Временная задержка пуска от сигнала “Пожар“, с";

		public static string StartDelay2Group { get; } = "Временная задержка пуска от сигнала “Пуск“, с";

		public static string StartDelay3Group { get; } = "Временная задержка пуска от кнопок БИ (ключей), с";

		public static string Blocked { get; } = "Блокирована";

		/// <summary>
		/// The two protection-zone type flags. SoundAndSmoke joins their texts with "и".
		/// DisableNotificationDescription and DisableSmokeDescription describe the commands that
		/// act on zones of each of these types.
		/// </summary>
		public static string IsSoundZone { get; } = "Оповещение";

		public static string IsSmokeZone { get; } = "Дымоудаление";

		/// <summary>
		/// StartStepCount labels the number of stages in a staged start, and StartStepTime the
		/// interval between stages in seconds. StartStage names a single stage.
		/// </summary>
		public static string StartStepTime { get; } = "Временной интервал поэтапного пуска, с";

		public static string StartStepCount { get; } = "Количество этапов пуска";

		/// <summary>
		/// The wait time, in seconds, for a successful-start signal. The devices sending that
		/// signal are labelled by DoneOkDevice, the matching input signal is SuccessStartSignal,
		/// and StartReserveIfSuccessOff starts the reserve zone when the signal disappears.
		/// </summary>
		public static string StartSuccessTime { get; } = "Время ожидания сигнала об успешном пуске, с";

		/// <summary>
		/// The member names suggest two choices for this setting: OffAutoOnInit ("Автоматика
		/// отключена") and OnAutoOnInit ("Автоматика включена"). AutoOffPanelState and
		/// AutoOnPanelState hold the same two texts separately.
		/// </summary>
		public static string AutoOnInit { get; } = "Исходное состояние зоны защиты после инициализации";

		public static string SkipStartMsg { get; } = "Не отображать информацию на ЦБ и БИ о пуске зоны защиты";

		public static string StopIfStartReserve { get; } = "Отключение основной зоны защиты при пуске резервной зоны защиты";

		public static string StartReserveIfSuccessOff { get; } = "Пуск резервной зоны защиты при пропадании сигнала об успешном пуске";

		public static string RestoreAutoOnDoor { get; } = "Восстановление режима \"Автоматика включена\" после закрытия дверей";

		public static string FailureIfReserveFailure { get; } = "Неисправность резервной зоны защиты считать неисправностью основной зоны защиты";

		public static string FailureIfAuxFailure { get; } = "Неисправность дополнительной зоны защиты считать неисправностью основной зоны защиты";

		/// <summary>
		/// The limit of four zones appears only in this wording. Nothing in this class enforces it.
		/// </summary>
		public static string AdditionalGroups { get; } = "Дополнительные зоны защиты, указанные в списке (не более 4-х зон)";

		/// <summary>
		/// Reserve and additional protection zones are picked from other zones.
		/// LoopingReservGroupMsg and LoopingAdditionalGroupMsg are the texts for a choice that
		/// would close a cycle. ReservGroupsToolTip names the input that has to exist before the
		/// reserve list makes sense.
		/// </summary>
		public static string ReservGroups { get; } = "Резервные зоны защиты, указанные в списке (не более 4-х зон)";

		public static string StateWhileReask { get; } = "Состояние во время перезапроса";

		/// <summary>
		/// Same text as ReRequestTime, including the ", с" seconds suffix, but a separate property.
		/// ReaskTimePartition is the partition variant with different wording.
		/// </summary>
		public static string ReaskTime { get; } = "Время перезапроса, с";

		public static string Open { get; } = "Открыть";

		public static string SaveAs { get; } = "Сохранить как";

		public static string Group { get; } = "Зона защиты";

		/// <summary>
		/// The four "Список …" labels name a device or zone list by the signal its members produce:
		/// fire, leakage or loss of mass, an open door, and a successful start or reaching
		/// operating mode.
		/// </summary>
		public static string FireZone { get; } = "Список зон ПС, формирующих сигнал \"Пожар\"";

		public static string LeakageDevice { get; } = "Список устройств, формирующих сигнал утечка/потеря массы и т.д.";

		public static string DoorDevice { get; } = "Список устройств, формирующих сигнал открытого положения двери";

		public static string DoneOkDevice { get; } = "Список устройств, формирующих сигнал об успешном пуске/выходе на режим";

		public static string Sound { get; } = "Включать звуковое оповещение о событии";

		/// <summary>
		/// Mode labels the purpose of an indicator, and its options are the numbered …Mode texts
		/// below. Action labels the purpose of a button, with the numbered …Action texts as
		/// options. Both start with "Назначение".
		/// </summary>
		public static string Mode { get; } = "Назначение светового индикатора";

		public static string Action { get; } = "Назначение кнопки";

		public static string Use { get; } = "Применение";

		public static string IsUniqTextForLoading { get; } = "Пользовательское описание";

		public static string Path { get; } = "Путь";

		public static string ImportToXML { get; } = "Импорт из XML";

		public static string ExportToXML { get; } = "Экспорт в XML";

		/// <summary>
		/// Abbreviated to fit a short caption: the text means searching devices connected to the
		/// central unit.
		/// </summary>
		public static string SearchDevice { get; } = "Поиск устр. подкл. к ЦБ";

		public static string ExportToCSV { get; } = "Экспорт в CSV";

		/// <summary>
		/// The label for the tactic type. The two unnumbered values are FirefighterTactic
		/// ("Пожарная") and TechnologicalTactic ("Технологическая").
		/// </summary>
		public static string TypeTactic { get; } = "Тип тактики";

		public static string Tactic { get; } = "Тактика";

		/// <summary>
		/// The leading "1." to "16." numbers are part of each indicator-mode text, so the list
		/// order shown to the user comes from these prefixes. Reordering the properties does not
		/// renumber them.
		/// </summary>
		public static string StartAnyMode { get; } = "1. Обобщенный индикатор режима \"Пуск\"";

		public static string FireAnyMode { get; } = "2. Обобщенный индикатор режима \"Пожар\"";

		public static string BadAnyMode { get; } = "3. Обобщенный индикатор режима \"Неисправность\"";

		public static string AutoOffAnyMode { get; } = "4. Обобщенный индикатор режима \"Автоматика отключена\"";

		public static string StopAnyMode { get; } = "5. Обобщенный индикатор режима \"Останов пуска\"";

		public static string OpenedAnyMode { get; } = "6. Обобщенный индикатор \"Вскрытие корпуса\"";

		public static string FireZoneMode { get; } = "7. Индикатор состояния зон ПС, указанных в списке";

		public static string AlarmDeviceMode { get; } = "8. Индикатор состояния устройств, указанных в списке";
		
		/// <summary>
		/// The Cyrillic and Latin forms of the module name are mixed inside the parentheses. They
		/// are kept as written because the text is compared or shown exactly.
		/// </summary>
		public static string ValveStateMode { get; } = "9. Индикатор состояния модулей АМК (АМK-DC), указанных в списке";

		public static string StartZoneMode { get; } = "10. Индикатор состояния зон защиты, указанных в списке";

		public static string BlockZoneMode { get; } = "11. Индикатор отключения зон ПС и/или зон защиты, указанных(го) в списке";

		/// <summary>
		/// The Green and Red in these names match the colours stated in
		/// NotActiveDeviceGreenModeDescription and ActiveDeviceRedModeDescription, which call for
		/// steady green and steady red light.
		/// </summary>
		public static string NotActiveDeviceGreenMode { get; } = "12. Индикатор не активированного состояния исполнительных(го) устройств(а), указанных в списке";

		public static string ActiveDeviceRedMode { get; } = "13. Индикатор активированного состояния исполнительных(го) устройств(а), указанных(го) в списке";

		public static string BlockDeviceMode { get; } = "14. Индикатор отключенного состояния устройств, указанных в списке";

		public static string BadNetDeviceMode { get; } = "15. Индикатор состояния неисправности выходной линии связи устройств, указанных в списке";

		public static string PowerDeviceMode { get; } = "16. Индикатор состояния ввода электропитания";

		/// <summary>
		/// An unnumbered entry, so it does not take part in the 1 to 10 sequence of the button
		/// actions that follow.
		/// </summary>
		public static string NoneAction { get; } = "Не используется";

		/// <summary>
		/// The numbers of the button actions run 1 to 10 but are declared out of order: 3 and 4
		/// come before 1 and 2. The displayed order depends on the prefixes, not on declaration
		/// order.
		/// </summary>
		public static string StartZoneNowAction { get; } = "3. Пуск зон защиты без учета временной задержки, указанных в списке";

		public static string StartZoneDelayAction { get; } = "4. Пуск зон защиты с учетом временной задержки, указанных в списке";

		public static string ResetZoneAllAction { get; } = "1. Обобщенный сигнал \"Сброс\"";

		public static string ResetZoneAction { get; } = "2. Сброс зон защиты и/или зон ПС, указанных в списке";

		public static string BlockZoneOnAction { get; } = "5. Отключение зон ПС и/или зон защиты, указанных в списке";

		public static string BlockZoneOffAction { get; } = "6. Включение отключенных зон ПС и/или зон защиты, указанных в списке";

		public static string BlockZoneSwitchAction { get; } = "7. Переключение между отключением и включением зон ПС и/или зон защиты, указанных в списке";

		public static string BlockDeviceOnAction { get; } = "8. Отключение устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string BlockDeviceOffAction { get; } = "9. Включение отключенных устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string BlockDeviceSwitchAction { get; } = "10. Переключение между отключением и включением устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string ConstructionName { get; } = "Название объекта";

		public static string ConstructionDescription { get; } = "Описание объекта";

		public static string PathFile { get; } = "Путь к файлу";
		
		public static string CountNoAddressDevice { get; } = "Кол-во подкл-ых безадр. устройств";

		/// <summary>
		/// The numbered input-type list, 1 to 4. Like the other lists, the shown order comes from
		/// the prefixes, and Defect keeps its extra space after "3.".
		/// </summary>
		public static string Firefighter { get; } = "1. Пожарный";

		public static string Starting { get; } = "2. Пусковой";

		/// <summary>
		/// Two spaces follow "3." in this item, unlike its siblings. The text is shown verbatim.
		/// </summary>
		public static string Defect { get; } = "3.  Неисправность";

		public static string Technological { get; } = "4. Технологический";

		/// <summary>
		/// The signal-type lists restart at "1." for each input type. For example, FireSignal and
		/// FireIprSignal form one list (1, 2), and StartNowSignal and StartDelaySignal form
		/// another.
		/// </summary>
		public static string FireSignal { get; } = "1. Сигнал сформированный автоматическими устройствами";

		public static string FireIprSignal { get; } = "2. Сигнал сформированный ручными устройствами";

		/// <summary>
		/// StartDelaySignal ("2.") is declared before StartNowSignal ("1."). Only the prefix fixes
		/// the order the user sees.
		/// </summary>
		public static string StartDelaySignal { get; } = "2. Сигнал с учетом временной задержки";

		public static string StartNowSignal { get; } = "1. Сигнал без учета временной задержки";

		/// <summary>
		/// The numbers continue across these members: AutoOffStopSignal carries 1, AutoOffSignal 2,
		/// AutoOnSignal 3, DoorOpenSignal 4, SuccessStartSignal 5, and PauseStartSignal further
		/// down 6. The failure signals between them start again at 1.
		/// </summary>
		public static string AutoOffSignal { get; } = "2. Сигнал отключения автоматического режима / Сигнал отключения вспомогательного устройства";

		public static string AutoOffStopSignal { get; } = "1. Сигнал переключения режимов \"Автоматика включена\" и \"Автоматика отключена\" с автоматическим включением состояния \"Останов\"";

		public static string AutoOnSignal { get; } = "3. Сигнал включения автоматического режима";

		public static string DoorOpenSignal { get; } = "4. Сигнал открытости дверей (алгоритм обработки как у газового ПТ)";

		public static string SuccessStartSignal { get; } = "5. Сигнал об успешном запуске, выходе на режим и т.п.";

		public static string FailureSignal { get; } = "1. Сигнал \"Неисправность\"";

		/// <summary>
		/// FailureStopSignal and FailureGermSignal share their wording up to the end. The first is
		/// analysed continuously, the second only after the time delay has run out.
		/// </summary>
		public static string FailureStopSignal { get; } = "2. Сигнал \"Неисправность\" препятствующий пуску и останавливающий пуск зоны защиты, анализируемый постоянно";

		public static string FailureGermSignal { get; } = "3. Сигнал \"Неисправность\" препятствующий пуску и останавливающий пуск зоны защиты, анализируемый после окончания временной задержки";

		public static string PauseStartSignal { get; } = "6. Сигнал о приостановке пуска";

		public static string EntryDevices { get; } = "Входные устройства";

		public static string ExitDevices { get; } = "Выходные устройства";

		public static string LocalTactics { get; } = "Локальные тактики";

		/// <summary>
		/// LocalTacticName holds the same text as TacticName further down. GlobalTacticName holds
		/// "Глобальная тактика", a heading rather than a "name" label.
		/// </summary>
		public static string LocalTacticName { get; } = "Название тактики";

		public static string GlobalTactics { get; } = "Глобальные тактики";

		public static string GlobalTacticName { get; } = "Глобальная тактика";

		/// <summary>
		/// Device model names and their long descriptions come in Name/Description pairs. Name is
		/// the short label and Description the full product designation.
		/// </summary>
		public static string FP01DName { get; } = "FP-01-D";

		public static string FP01Name { get; } = "FP-01";

		public static string FP01DDescription { get; } = "Центральные блоки серии FP моделей FP-01 с ЖК-дисплеем и органами управления";

		public static string FP01Description { get; } = "Центральные блоки серии FP моделей FP-01 без ЖК-дисплея и органов управления";

		public static string VestaTName { get; } = "ИПТ";

		public static string VestaTDescription { get; } = "Извещатель пожарный тепловой адресный ИП101-1SF-А1R (Vesta-T)";

		/// <summary>
		/// VestaFDMName and FDMSHAIridanName both hold "ИПР". A list showing only short names
		/// cannot tell them apart, and their Description members carry the distinguishing
		/// designation.
		/// </summary>
		public static string VestaFDMName { get; } = "ИПР";

		public static string VestaFDMDescription { get; } = "Извещатель пожарный ручной адресный ИП535-1SF";

		public static string VestaSTName { get; } = "ИПК";

		public static string VestaSTDescription { get; } = "Извещатель пожарный комбинированный адресный ИП212/101-1SF-А1R (Vesta-ST)";

		public static string VestaSName { get; } = "ИПД";

		public static string VestaSDescription { get; } = "Извещатель пожарный дымовой адресный ИП212-1SF (Vesta-S)";

		public static string PSName { get; } = "PS-24";

		public static string PSDescription { get; } = "Источник бесперебойного электропитания серии PS-24";

		/// <summary>
		/// The short name "МС" of this interface module also appears in DetectorProgressText
		/// ("Извещателей в МС") and inside IPMCName ("ИП МС"). These are separate literals, so
		/// renaming the module here does not update them.
		/// </summary>
		public static string CM1Name { get; } = "МС";

		public static string CM1Description { get; } = "Модуль сопряжения адресных пожарных извещателей серии МС";

		public static string AMNCName { get; } = "AM-NC";

		public static string AMNCDescription { get; } = "Адресная метка серии AM-NC (НЗ контакты)";

		public static string AMNOName { get; } = "AM-NO";

		public static string AMNODescription { get; } = "Адресная метка серии AM-NО (НО контакты)";

		public static string AMZ1NCName { get; } = "AMZ-NC";

		public static string AMZ1NCDescription { get; } = "Модуль подключения неадресной линии серии AMZ-NC (НЗ контакты)";

		public static string AMZ1NOName { get; } = "AMZ-NO";

		public static string AMZ1NODescription { get; } = "Модуль подключения неадресной линии серии AMZ-NO (НО контакты)";

		public static string AMR1Name { get; } = "AMR";

		public static string AMR1Description { get; } = "Релейный модуль серии AMR (1 реле)";

		public static string AMS1Name { get; } = "AMS";

		public static string AMS1Description { get; } = "Модуль пуска серии AMS (1 пусковая цепь)";

		/// <summary>
		/// The member names use AMC22A and AMC113, while the texts read "AMK" and "AMC". Callers
		/// select by member name, so the shown text is whatever is stored under that name.
		/// </summary>
		public static string AMC22AName { get; } = "AMK";

		public static string AMC22ADescription { get; } = "Модуль управления клапаном серии АМК";

		public static string AMC113Name { get; } = "AMC";

		public static string AMC113Description { get; } = "Модуль управления серии АМС (1 контролируемый выход)";

		public static string AVOName { get; } = "AVO";

		public static string AVODescription { get; } = "Световой оповещатель адресный серии AVO";

		public static string AMZ180Name { get; } = "AMZ-8";

		public static string AMZ180Description { get; } = "Модуль подключения датчиков (не токопотребляющих) серии AMZ - 8 (8 входных линий связи)";

		public static string AMR104Name { get; } = "AMR-4";

		public static string AMR104Description { get; } = "Релейный модуль серии AMR-4 (4 реле)";

		public static string AMC142Name { get; } = "AMC-42";

		public static string AMC142Description { get; } = "Модуль ввода-вывода серии АМС-42 (4 входа; 2 выхода)";

		public static string AMZ144Name { get; } = "AMC-44";

		public static string AMZ144Description { get; } = "Модуль ввода-вывода серии АМС-44 (4 входа; 4 выхода)";

		/// <summary>
		/// The per-channel names of the multi-channel modules carry the channel number in
		/// parentheses: "Вх." is input and "Вых." is output. For example, the AMZ-8 module has
		/// channels 1 to 8.
		/// </summary>
		public static string AMZ1801Name { get; } = "AMZ-8(Вх.1)";

		public static string AMZ1802Name { get; } = "AMZ-8(Вх.2)";

		public static string AMZ1803Name { get; } = "AMZ-8(Вх.3)";

		public static string AMZ1804Name { get; } = "AMZ-8(Вх.4)";

		public static string AMZ1805Name { get; } = "AMZ-8(Вх.5)";

		public static string AMZ1806Name { get; } = "AMZ-8(Вх.6)";

		public static string AMZ1807Name { get; } = "AMZ-8(Вх.7)";

		public static string AMZ1808Name { get; } = "AMZ-8(Вх.8)";

		public static string AMR1041Name { get; } = "AMR-4(Вых.1)";

		public static string AMR1042Name { get; } = "AMR-4(Вых.2)";

		public static string AMR1043Name { get; } = "AMR-4(Вых.3)";

		public static string AMR1044Name { get; } = "AMR-4(Вых.4)";
		
		/// <summary>
		/// AMC42EntryName and AMC42ExitName name the module's input and output sides as a whole.
		/// AMC1421Name to AMC1426Name name single channels: 1 to 4 are inputs 1 to 4, and 5 and 6
		/// are outputs 1 and 2.
		/// </summary>
		public static string AMC42EntryName { get; } = "AMC-42 Шлейф";

		public static string AMC42ExitName { get; } = "AMC-42 Выход";

		public static string AMC1421Name { get; } = "AMC-42(Вх.1)";

		public static string AMC1422Name { get; } = "AMC-42(Вх.2)";

		public static string AMC1423Name { get; } = "AMC-42(Вх.3)";

		public static string AMC1424Name { get; } = "AMC-42(Вх.4)";

		public static string AMC1425Name { get; } = "AMC-42(Вых.1)";

		public static string AMC1426Name { get; } = "AMC-42(Вых.2)";

		/// <summary>
		/// The same scheme for the four-output module. AMZ1441Name to AMZ1444Name are inputs 1 to
		/// 4, and AMZ1445Name to AMZ1448Name are outputs 1 to 4. Output n is therefore member
		/// 144(4+n); for example, output 3 is AMZ1447Name, "AMC-44(Вых.3)".
		/// </summary>
		public static string AMC44EntryName { get; } = "AMC-44 Шлейф";

		public static string AMC44ExitName { get; } = "AMC-44 Выход";

		/// <summary>
		/// These properties are named AMZ144x, but their texts read "AMC-44", matching AMZ144Name.
		/// Callers look them up by name.
		/// </summary>
		public static string AMZ1441Name { get; } = "AMC-44(Вх.1)";

		public static string AMZ1442Name { get; } = "AMC-44(Вх.2)";

		public static string AMZ1443Name { get; } = "AMC-44(Вх.3)";

		public static string AMZ1444Name { get; } = "AMC-44(Вх.4)";

		public static string AMZ1445Name { get; } = "AMC-44(Вых.1)";

		public static string AMZ1446Name { get; } = "AMC-44(Вых.2)";

		public static string AMZ1447Name { get; } = "AMC-44(Вых.3)";

		public static string AMZ1448Name { get; } = "AMC-44(Вых.4)";

		public static string IPDAName { get; } = "ИПДА";

		public static string IPDADescription { get; } = "Извещатель пожарный дымовой аспирационный";

		public static string LPDIName { get; } = "ЛПДИ";

		public static string LPDIDescription { get; } = "Линейный пожарный дымовой извещатель";

		public static string SHUKName { get; } = "ШУК";

		public static string SHUKDescription { get; } = "Шкаф управления и контроля";

		/// <summary>
		/// Four display and control unit models, each with a short name and a full designation.
		/// They are the kind grouped under the Keyboards heading ("Блоки индикации и управления").
		/// </summary>
		public static string DC3232Name { get; } = "DC3232";

		public static string DC3232Description { get; } = "Блок индикации и управления серии DC-3232";

		public static string D64Name { get; } = "D64";

		public static string D64Description { get; } = "Блок индикации и управления серии D64";

		public static string DCFName { get; } = "DC-F";

		public static string DCFDescription { get; } = "Блок индикации и управления серии DC-F";

		public static string DCWFName { get; } = "DC-WF";

		public static string DCWFDescription { get; } = "Блок индикации и управления серии DC-WF";

		/// <summary>
		/// The "(ША)" suffix ties these models to the addressed line that ShortCircuitLine1State
		/// and BreakLineState call "адресная линия ША". IPDName, IPDLName and IPTName use the same
		/// suffix.
		/// </summary>
		public static string FDMSHAName { get; } = "ИПР (ША)";

		public static string FDMSHADescription { get; } = "Извещатель пожарный ручной адресный ИП535-2SF-A (3SF-A)";

		public static string RSDSHAName { get; } = "УДП (ША)";

		public static string RSDSHADescription { get; } = "Устройство дистанционного пуска адресное УДП-2SF-A (3SF-A)";

		public static string IPMCName { get; } = "ИП МС";
		#endregion

		/// <summary>
		/// The region's no-argument rule ends here. From this point on, many texts contain {n}
		/// placeholders and only make sense after string.Format. Any literal brace added to such a
		/// text has to be doubled ("{{" or "}}"), or formatting throws FormatException.
		/// </summary>
		public static string Edit { get; } = "Редактировать";

		/// <summary>
		/// Read and Write hold the same texts as ReadDevice and WriteDevice. They are independent
		/// properties, so a caption can be changed in one place without affecting the other.
		/// </summary>
		public static string Read { get; } = "Чтение";

		public static string Write { get; } = "Запись";

		/// <summary>
		/// The trailing colon is part of the text. Whatever follows it on screen has to be appended
		/// by the caller.
		/// </summary>
		public static string GeneralGroup { get; } = "Общее в системе:";

		/// <summary>
		/// Three access choices for a button: not used, available and unprotected, or needing a
		/// key. AlwaysSectionAccess, NeedKeySectionAccess and BlockedSectionAccess are the section
		/// counterparts, and BlockedSectionAccess reads "Не используется" rather than "Не
		/// применяется".
		/// </summary>
		public static string BlockAccess { get; } = "Не применяется";

		public static string AvailableAccess { get; } = "Кнопка применяется и не защищена";

		public static string NeedKeyAccess { get; } = "Для доступа и применения кнопки надо приложить ключ";

		public static string Access { get; } = "Доступ";

		public static string List { get; } = "Список";

		/// <summary>
		/// Format text. {0} is the central unit's address and {1} is the list of unbound device
		/// addresses, both supplied through string.Format. Fewer arguments than placeholders throws
		/// FormatException.
		/// </summary>
		public static string ErrorConfig { get; } = "В конфигурации ЦБ с адресом {0} присутствуют устройства которые не привязаны к зоне, адреса устройств: {1}";

		public static string Error { get; } = "Ошибка";

		public static string ExitDevicesFire { get; } = "Исполнительные устр-ва передающие сигнал \"Пожар\"";

		public static string AddressDevice { get; } = "Адрес устройства";

		public static string AddressRay { get; } = "Адрес зоны ПС";

		public static string AddressGroup { get; } = "Адрес зоны защиты";

		public static string NameColumnRay { get; } = "Название и состав зоны ПС";

		/// <summary>
		/// Uses "Наименование" where most other name labels, such as NameZone and NameAccessKeys,
		/// use "Название".
		/// </summary>
		public static string SubareaNameChangeLabel { get; } = "Наименование раздела";

		public static string NameColumnGroup { get; } = "Название и состав зоны защиты";

		/// <summary>
		/// {0} is filled with the zone identifier. For example, an argument of 5 yields "Настройки
		/// зоны пожарной сигнализации 5".
		/// </summary>
		public static string SettingsRay { get; } = "Настройки зоны пожарной сигнализации {0}";

		/// <summary>
		/// Follows the same one-argument pattern as SettingsRay. For example,
		/// string.Format(SettingsPartition, 2) gives "Настройки раздела 2". A null argument is
		/// formatted as an empty string, which leaves a trailing space.
		/// </summary>
		public static string SettingsPartition { get; } = "Настройки раздела {0}";

		/// <summary>
		/// Protection-zone variant of the same pattern: string.Format(SettingsGroup, 12) gives
		/// "Настройки зоны защиты 12". Passing no argument at all throws FormatException.
		/// </summary>
		public static string SettingsGroup { get; } = "Настройки зоны защиты {0}";

		/// <summary>
		/// Category names for grouping settings, with AllCategory as the full list.
		/// StateExitCategory and StateEntryCategory further down are the output and input variants
		/// of StateCategory.
		/// </summary>
		public static string AllCategory { get; } = "Весь перечень";

		public static string TimeCategory { get; } = "Временные настройки";

		public static string DisabledCategory { get; } = "Отключаемые функции";

		public static string StateCategory { get; } = "Состояния устройства";

		public static string AlwaysSectionAccess { get; } = "Кнопка доступна всегда";

		public static string NeedKeySectionAccess { get; } = "Для доступа к кнопке надо приложить ключ";

		public static string BlockedSectionAccess { get; } = "Не используется";

		/// <summary>
		/// Fixed captions of the common indicators. LedFail holds the same word as Fault, BadState
		/// and DefectState. LedLineFail1 and LedLineFail2 are abbreviated to fit a short caption.
		/// </summary>
		public static string LedFire { get; } = "Пожар";

		public static string LedFail { get; } = "Неисправность";

		public static string LedStart { get; } = "Пуск";

		public static string LedAutoOff { get; } = "Автоматика отключена";

		public static string LedBlock { get; } = "Отключение";

		public static string LedLineFail1 { get; } = "Неиспр. лин. 1";

		public static string LedLineFail2 { get; } = "Неиспр. лин. 2";

		public static string LedPowerAll { get; } = "Питание";

		public static string LedPowerOwnFail { get; } = "Неиспр. ИБП";

		/// <summary>
		/// string.Format(SettingsEntry, 4) gives "Настройки входа 4", and SettingsExit works the
		/// same way for outputs.
		/// </summary>
		public static string SettingsEntry { get; } = "Настройки входа {0}";

		public static string SettingsExit { get; } = "Настройки выхода {0}";

		public static string CopyDevice { get; } = "Копировать";

		public static string CutDevice { get; } = "Вырезать";

		/// <summary>
		/// Same text as Undo, but used for cancelling a pending copy or cut. Editing either caption
		/// leaves the other as it is.
		/// </summary>
		public static string CancelCopyDevice { get; } = "Отменить";

		public static string PasteDevice { get; } = "Вставить";

		public static string PartitionIncludeZone { get; } = "Некорректно сформирован раздел. В разделе учитывается менее двух зон ПС";

		public static string PartitionIncludeZoneOnePanel { get; } = "Некорректно сформирован раздел. В разделе учитвуют зоны только из одного ЦБ";

		/// <summary>
		/// Reports a single device without a zone. ErrorConfig lists the addresses of all such
		/// devices for a whole central unit.
		/// </summary>
		public static string DeviceAssignedZone { get; } = "Устройство не привязано к зоне!";

		/// <summary>
		/// The indicator-mode explanations start here. Each describes the colour and the steady or
		/// flashing behaviour of the mode whose name it extends; for example,
		/// StartAnyModeDescription belongs to StartAnyMode (mode 1). None carries a number prefix,
		/// and ValveStateDescription drops the "Mode" part of its partner's name.
		/// </summary>
		public static string StartAnyModeDescription { get; } = "Непрерывное свечение красным цветом при пуске любой зоны защиты в системе";

		public static string FireAnyModeDescription { get; } = "\"Пожар\"-режим непрерывного свечения красным цветом; \"Внимание\"-режим мигания красным цветом";

		public static string BadAnyModeDescription { get; } = "Непрерывное свечение желтым цветом при наличии любой неисправности в системе";

		public static string AutoOffAnyModeDescription { get; } = "Непрерывное свечение желтым цветом при нахождении любой зоны защиты в состоянии \"Автоматика отключена\"";

		public static string StopAnyModeDescription { get; } = "Непрерывное свечение желтым цветом при нахождении любой зоны защиты в состоянии \"Остановка пуска\"";

		public static string OpenedAnyModeDescription { get; } = "Непрерывное свечение желтым цветом, если у любого устройства (при наличии данной функции) в системе вскрыт корпус";

		public static string FireZoneModeDescription { get; } = "\"Пожар\"-режим непрерывного свечения красным цветом; \"Внимание\"-режим мигания красным цветом; \"Неисправность\"-режим мигания желтым цветом; \"Норма\"-режим непрерывного свечения зеленым цветом";

		public static string AlarmDeviceModeDescription { get; } = "\"Пожар\"-режим непрерывного свечения красным цветом; \"Неисправность\"-режим мигания желтым цветом; \"Норма\"-режим непрерывного свечения зеленым цветом";

		/// <summary>
		/// Same text as FireZoneModeDescription, held in a separate property, so the two modes can
		/// be reworded independently.
		/// </summary>
		public static string ValveStateDescription { get; } = "\"Пожар\"-режим непрерывного свечения красным цветом; \"Внимание\"-режим мигания красным цветом; \"Неисправность\"-режим мигания желтым цветом; \"Норма\"-режим непрерывного свечения зеленым цветом";

		public static string StartZoneModeDescription { get; } = "\"Пуск\"-режим непрерывного свечения красным цветом; \"Временная задержка\"-режим мигания красным цветом; \"Останов\"-режим непрерывного свечения желтым цветом; \"Неисправность\"-режим мигания желтым цветом; \"Норма\"-режим непрерывного свечения зеленым цветом";

		public static string BlockZoneModeDescription { get; } = "Непрерывное свечение желтым цветом при отключенных зонах ПС и/или зонах защиты, указанных в списке";

		public static string ActiveDeviceRedModeDescription { get; } = "Непрерывное свечение красным цветом при активированном состоянии устройств(а), указанных(го) в списке";

		public static string NotActiveDeviceGreenModeDescription { get; } = "Непрерывное свечение зеленым цветом при нахождении устройств(а) в не активированном состоянии, указанных(го) в списке";

		public static string BlockDeviceModeDescription { get; } = "Непрерывное свечение желтым цветом при нахождении устройств из списка в отключенном состоянии";

		public static string BadNetDeviceModeDescription { get; } = "Непрерывное свечение желтым цветом при наличии неисправности внешней цепи у любого устройства из списка";

		/// <summary>
		/// The output-activation conditions begin here with 1 to 4. The later members with
		/// "General" in their names (10 to 13) react to a signal anywhere in the system rather than
		/// in the bound zones.
		/// </summary>
		public static string OnStartDelaySignal { get; } = "1. Активироваться на период задержки перед пуском в любых(ой) из привязанных(ой) зон(е) защиты";

		public static string OnStartDoneSignal { get; } = "2. Активироваться на период пуска, т.е. после окончания временной задержки, в любых(ой) из привязанных(ой) зон(ы) защиты";

		public static string OnStartSignal { get; } = "3. Активироваться на период выполнения всего алгоритма пуска в любых(ой) из привязанных(ой) зон(ы) защиты";

		public static string OnAttentionSignal { get; } = "4. Активироваться на период нахождения любых(ой) из привязанных(ой) зон(ы) ПС в режиме «Внимание»";

		/// <summary>
		/// The output-activation conditions are numbered 1 to 13, but they are declared in mixed
		/// order (10 comes between 4 and 5). The displayed order comes from the prefixes.
		/// </summary>
		public static string OnStartGeneralSignal { get; } = "10. Активироваться при наличии сигнала \"Пуск\" в системе";

		public static string OnFireSignal { get; } = "5. Активироваться на период нахождения любых(ой) из привязанных(ой) зон(ы) ПС в режиме \"Пожар\"";

		public static string OnFireGeneralSignal { get; } = "11. Активироваться при наличии сигнала «Пожар» в системе";

		public static string OnFireStartSignal { get; } = "6. Активироваться на период нахождения любых(ой) из привязанных(ой) зон(ы) ПС и зон(ы) защиты в режимах \"Пожар\" или \"Пуск\"";

		public static string OnFireStartGeneralSignal { get; } = "12. Активироваться при наличии сигналов \"Пуск\" или \"Пожар\" в системе";

		public static string OnAutoOnSignal { get; } = "7. Активироваться на период нахождения любой(ых) из привязанных(ой) зон(ы) защиты в режиме \"Автоматика включена\"";

		public static string OnAutoOffSignal { get; } = "8. Активироваться на период нахождения любой(ых) из привязанных(ой) зон(ы) защиты в режиме \"Автоматика отключена\"";

		public static string OnFailureSignal { get; } = "9. Активироваться на период наличия неисправности в любых(ой) из привязанных(ой) зон(ы) защиты или зонах(ы) ПС";

		public static string OnFailureGeneralSignal { get; } = "13. Активироваться при наличии сигнала «Неисправность» в системе";

		public static string Undo { get; } = "Отменить";

		public static string Redo { get; } = "Вернуть";

		/// <summary>
		/// The tooltip names the shortcut; the main window binds Ctrl+Z to the Undo command.
		/// </summary>
		public static string UndoToolTip { get; } = "Отменить(Ctrl+Z)";

		/// <summary>
		/// The shortcut in parentheses is display text only. Nothing in this class binds a key from
		/// it, so changing the binding means changing this text separately.
		/// </summary>
		public static string RedoToolTip { get; } = "Вернуть(Ctrl+Y)";

		/// <summary>
		/// The "‑" here is a non-breaking hyphen character rather than an ASCII hyphen, so the dash
		/// does not break across lines.
		/// </summary>
		public static string RayDescription { get; } = "Зона контроля пожарной сигнализации ‑ это перечень входов и технических устройств в рамках одного центрального блока, формирующих сигнал \"Пожар\" по единому алгоритму.";

		public static string PartitionDescription { get; } = "Пояснение типа раздела";

		/// <summary>
		/// The global and local partition definitions differ in whether the zones come from several
		/// central units or from one. Both end with the "С" algorithm condition, which
		/// RayCNotWorking and AlgorithmCWarning also refer to.
		/// </summary>
		public static string GlobalPartitionDescription { get; } = "Глобальный раздел ‑ это перечень зон контроля пожарной сигнализации, созданных в рамках нескольких центральных блоков и предназначенных для защиты единого пространства (помещения) с условием формирования сигнала \"Пожар\" по алгоритму \"С\".";

		public static string LocalPartitionDescription { get; } = "Локальный раздел ‑ это перечень зон контроля пожарной сигнализации, созданных в рамках одного центрального блока и предназначенных для защиты единого пространства (помещения) с условием формирования сигнала \"Пожар\" по алгоритму \"С\".";
		
		/// <summary>
		/// The digits are kept as strings so they can be offered as choices next to OneAddressPS,
		/// ThreeAddressPS and FourAddressPS, which explain what 1, 3 and 4 addresses mean.
		/// </summary>
		public static string One { get; } = "1";

		public static string Three { get; } = "3";

		public static string Four { get; } = "4";

		public static string PSCaseOpening { get; } = "Передача сигнала о вскрытии корпуса ИБЭ";

		public static string AddressCount { get; } = "Количество адресов";

		/// <summary>
		/// The per-address names of the power source. With four addresses they follow the order in
		/// FourAddressPS: 220 V input, battery, output, general fault. PS_VzlomName ("Вскрыт корп")
		/// is the case-opening signal that PSCaseOpening names.
		/// </summary>
		public static string PS_220Name { get; } = "ИБЭ Нспр 220В";

		public static string PS_AKBName { get; } = "ИБЭ Нспр АКБ";

		public static string PS_OutName { get; } = "ИБЭ Нспр Выход";

		public static string PS_VzlomName { get; } = "ИБЭ Вскрыт корп";

		public static string PS_GeneralName { get; } = "ИБЭ Нспр Общая";

		/// <summary>
		/// With one address only the general fault is reported, matching the text of
		/// PS_GeneralName.
		/// </summary>
		public static string OneAddressPS { get; } = "1-й адрес обобщенная неисправность ИБЭ";

		/// <summary>
		/// Describes the three-address layout: address 1 is mains input, 2 is battery, 3 is output.
		/// FourAddressPS adds a general fault as address 4.
		/// </summary>
		public static string ThreeAddressPS { get; } = "1-й адрес неисправность ввода 220V; 2-й адрес неисправность АКБ; 3-й адрес неисправность выхода";

		public static string FourAddressPS { get; } = "1-й адрес неисправность ввода 220V; 2-й адрес неисправность АКБ; 3-й адрес неисправность выхода; 4-й адрес обобщенная неисправность ИБЭ";

		public static string AccessKeys { get; } = "Ключи";

		public static string CodeAccessKeys { get; } = "Код ключа";

		public static string CopySettings { get; } = "Копировать настройки";

		public static string PasteSettings { get; } = "Вставить настройки";

		/// <summary>
		/// Two arguments: current and total. For example, 3 and 10 give "3 из 10".
		/// </summary>
		public static string ProgressBarText { get; } = "{0} из {1}";

		public static string Zones { get; } = "Зоны";

		public static string StateExitCategory { get; } = "Состояния выхода";

		public static string StateEntryCategory { get; } = "Состояния входа";

		public static string AddressZone { get; } = "Адрес зоны";

		public static string PowerSupplies { get; } = "Блоки питания";

		public static string Counters { get; } = "Счетчики";

		/// <summary>
		/// Each tooltip names an input that has to be created first. ReservGroupsToolTip names the
		/// successful-start signal input, and RestoreAutoOnDoorToolTip names the door-position
		/// input.
		/// </summary>
		public static string ReservGroupsToolTip { get; } = "Создайте вход: \"Сигнал об успешном пуске\"";

		public static string RestoreAutoOnDoorToolTip { get; } = "Создайте вход: \"Контроль положения двери\"";

		public static string Name { get; } = "Название";

		/// <summary>
		/// {0} is the indicator number. SettingsPublicLed below wraps its argument in escaped
		/// quotes, so passing LedFire's text puts "Пожар" in quotes in the result.
		/// </summary>
		public static string SettingsLed { get; } = "Настройки cветодиода {0}";

		public static string SettingsKey { get; } = "Настройки кнопки {0}";

		public static string SettingsPublicLed { get; } = "Настройки cветодиода \"{0}\"";

		/// <summary>
		/// string.Format(SettingsSection, 2) puts the section number after "направления".
		/// SettingsKey does the same for a button number.
		/// </summary>
		public static string SettingsSection { get; } = "Настройки направления {0}";

		public static string Apply { get; } = "Применить";

		public static string Cancel { get; } = "Отмена";

		public static string RelayFire { get; } = "Сигнал \"Пожар\"";

		public static string RelayAttention { get; } = "Сигнал \"Внимание\"";

		public static string RelayDefect { get; } = "Сигнал \"Неисправность\"";

		public static string InitialStateRay { get; } = "Исходное состояние после записи конфигурации";

		public static string Off { get; } = "Отключено";

		public static string On { get; } = "Включено";

		/// <summary>
		/// Despite "None" in its name, the text is the first real access-key action, unlocking the
		/// controls. The key action list continues with AccessPassword2KeyAction as item 2.
		/// </summary>
		public static string NoneAccessKeyAction { get; } = "1. Разблокировка органов управления";

		public static string AddAccessKey { get; } = "Добавить ключ";

		public static string AddDescription { get; } = "Добавить описание";

		public static string AddTactic { get; } = "Добавить тактику";

		public static string Yes { get; } = "Да";

		public static string No { get; } = "Нет";

		/// <summary>
		/// Short captions for two progress counters. They contain "FP-01" (FP01Name's text) and
		/// "МС" (CM1Name's text) as separate literals, so renaming a model leaves these captions
		/// unchanged.
		/// </summary>
		public static string PanelProgressText { get; } = "Устройств в FP-01";

		public static string DetectorProgressText { get; } = "Извещателей в МС";

		/// <summary>
		/// EBreak and EShort are the bare forms of the words that Break and Short put before "это".
		/// Triggering is the bare form for Alarm, and Norm, DoubleTriggering and Fault complete the
		/// set of words.
		/// </summary>
		public static string EBreak { get; } = "Обрыв";

		public static string Triggering { get; } = "Срабатывание";

		public static string Norm { get; } = "Норма";
		
		public static string DoubleTriggering { get; } = "Двойное срабатывание";

		public static string Fault { get; } = "Неисправность";
		
		public static string EShort { get; } = "Короткое замыкание";

		public static string AccessButton { get; } = "Доступ и применение";

		public static string InitialStateGroup { get; } = "Исходное состояние зоны защиты после записи конфигурации";

		public static string GroupType { get; } = "Тип зоны защиты";

		public static string SoundAndSmoke { get; } = "Оповещение и дымоудаление";

		public static string LoopingAdditionalGroupMsg { get; } = "Данная зона не может быть дополнительной т.к. это образует замкнутый цикл";

		public static string LoopingReservGroupMsg { get; } = "Данная зона не может быть резервной т.к. это образует замкнутый цикл";

		public static string OffAutoOnInit { get; } = "Автоматика отключена";

		public static string OnAutoOnInit { get; } = "Автоматика включена";

		public static string PanelAddress { get; } = "Адрес ЦБ";

		public static string TacticName { get; } = "Название тактики";

		public static string RayStartSignal { get; } = "Зоны ПС, формирующие стартовый сигнал";

		public static string ActivateGroup { get; } = "Активируемые зоны защиты";

		public static string ZoneStartSignal { get; } = "Зоны формирующие стартовый сигнал";

		public static string ZoneAddress { get; } = "Адрес зоны";

		public static string BlockedGroup { get; } = "Блокируемые зоны защиты";

		public static string InvalidAddress { get; } = "Этот адрес уже занят";

		/// <summary>
		/// The access-key action list starts at "2." (NoneAccessKeyAction is "1."), so its numbers
		/// run one higher than the matching entries in the button action list.
		/// </summary>
		public static string AccessKeyStartZoneNowAction { get; } = "4. Пуск зон защиты без учета временной задержки, указанных в списке";

		public static string AccessKeyStartZoneDelayAction { get; } = "5. Пуск зон защиты с учетом временной задержки, указанных в списке";

		public static string AccessKeyResetZoneAllAction { get; } = "2. Обобщенный сигнал \"Сброс\"";

		public static string AccessKeyResetZoneAction { get; } = "3. Сброс зон защиты и/или зон ПС, указанных в списке";

		public static string AccessKeyBlockZoneOnAction { get; } = "4. Отключение зон ПС и/или зон защиты, указанных в списке";

		public static string AccessKeyBlockZoneOffAction { get; } = "5. Включение отключенных зон ПС и/или зон защиты, указанных в списке";

		public static string AccessKeyBlockZoneSwitchAction { get; } = "6. Переключение между отключением и включением зон ПС и/или зон защиты, указанных в списке";

		public static string AccessKeyBlockDeviceOnAction { get; } = "7. Отключение устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string AccessKeyBlockDeviceOffAction { get; } = "8. Включение отключенных устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string AccessKeyBlockDeviceSwitchAction { get; } = "9. Переключение между отключением и включением устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string NotLimited { get; } = "Не ограничено";

		public static string TurningOnZones { get; } = "I. ПУСКОВЫЕ";

		public static string TechnologicalZones { get; } = "II. ТЕХНОЛОГИЧЕСКИЕ";

		public static string GroupsDescription { get; } = "Пояснение типа зоны защиты";

		public static string ZonesDescription { get; } = "Пояснение типа зоны ПС";

		/// <summary>
		/// The partition counterparts of StateWhileReask and ReaskTime. Here the wait is for a
		/// second detector ("второго ИП") to trigger, and ReaskTimePartition keeps the ", с"
		/// seconds suffix.
		/// </summary>
		public static string StateWhileReaskPartition { get; } = "Состояние во время ожидания срабатывания второго ИП";

		public static string ReaskTimePartition { get; } = "Время ожидания, с";

		public static string IncorrectAddress { get; } = "Некорректный адрес";

		/// <summary>
		/// The bracketed endings "(ые)" and "(а)" let one text serve a single device or several.
		/// AreYouSureDeleteZone, AreYouSureDeleteTactic, AreYouSureDeleteAccessKey and
		/// AreYouSureDeleteDescription use the same device.
		/// </summary>
		public static string AreYouSureDeleteDevice { get; } = "Вы действительно хотите удалить данное(ые) устройство(а)?";

		public static string IncorrectPassword { get; } = "Некорректный пароль!";

		public static string EqualPassword { get; } = "Пароль совпадает с паролем другого уровня!";

		public static string NoPassword { get; } = "Нет пароля";

		public static string InvalidAccessKey { get; } = "Невалидный код ключа";

		public static string ResetButton { get; } = "Кнопка \"СБРОС\"";

		public static string TestButton { get; } = "Кнопка \"ТЕСТ\"";
		
		/// <summary>
		/// {0} is the display unit's address and {1} lists the elements left without a zone or
		/// device.
		/// </summary>
		public static string ErrorKeyboardConfig { get; } = "В конфигурации БИ с адресом {0} не привязаны зоны или устроства к элементам: {1}";

		/// <summary>
		/// For example, string.Format(KeyboardButton, 7) gives "Кнопка 7". KeyboardLed and
		/// KeyboardSection follow the same one-argument pattern.
		/// </summary>
		public static string KeyboardButton { get; } = "Кнопка {0}";

		public static string KeyboardLed { get; } = "Индикатор {0}";

		public static string KeyboardSection { get; } = "Секция {0}";

		public static string AreYouSureDeleteZone { get; } = "Вы действительно хотите удалить данную(ые) зону(ы)?";

		public static string AreYouSureDeleteTactic { get; } = "Вы действительно хотите удалить данную(ые) тактику(и)?";

		public static string WriteProgressDevice { get; } = "Запись конфигурации";

		public static string ReadProgressDevice { get; } = "Чтение конфигурации";

		public static string ConfigDevice { get; } = "Конфигурация устройств";

		public static string OldConfig { get; } = "Конфигурация, хранящиеся в программе";

		public static string NewConfig { get; } = "Конфигурация, хранящиеся в блоке";

		public static string AreYouSureDeleteAccessKey { get; } = "Вы действительно хотите удалить данный(ые) ключ(и)?";

		public static string AreYouSureDeleteDescription { get; } = "Вы действительно хотите удалить данное(ые) описание(ия)?";

		public static string ShowDevice { get; } = "Показать неактивные";

		public static string HideDevice { get; } = "Cкрыть неактивные";

		public static string Buttons { get; } = "Кнопки";

		public static string SettingsDevice { get; } = "Настройки устройства";

		public static string LeakageSound { get; } = "Звук светодиода \"утечка/уровень\"";

		public static string DetectorInRayMessage { get; } = "Нельзя больше 32 извещателей";
		
		/// <summary>
		/// Three arguments in the order name, value, compared object, with ": " after the first.
		/// </summary>
		public static string NoCompareMessage { get; } = "{0}: {1} у сравниемоего {2}";
		
		/// <summary>
		/// The four button labels quote the uppercase captions that Start, Stop, AutoOff and AutoOn
		/// hold further down. These are separate literals, so a change to a caption is not carried
		/// into these labels.
		/// </summary>
		public static string StartButton { get; } = "Кнопка \"ПУСК\"";

		public static string StopButton { get; } = "Кнопка \"ОСТАНОВ ПУСКА\"";

		public static string AutoOffButton { get; } = "Кнопка \"ОТКЛЮЧИТЬ АВТОМАТИКУ\"";

		public static string AutoOnButton { get; } = "Кнопка \"ВКЛЮЧИТЬ АВТОМАТИКУ\"";

		public static string LightOff { get; } = "Убрать маркер объекта";

		public static string LightOn { get; } = "Маркер объекта";

		public static string StopDelayGroup { get; } = "Временная задержка останова, с";

		public static string InitOn { get; } = "Исходное состояние после включения или сброса";

		public static string StopIfNoStart { get; } = "Отключать при отсутствии сигнала включения";

		public static string FirefighterTactic { get; } = "Пожарная";

		public static string TechnologicalTactic { get; } = "Технологическая";

		/// <summary>
		/// The local-tactic lists state their limit of four in the text. ActivateGroup and
		/// ZoneStartSignal above are the same labels without the limit, and LocalZoneStartSignal
		/// also adds a comma that ZoneStartSignal lacks.
		/// </summary>
		public static string LocalActivateGroup { get; } = "Активируемые зоны защиты (макс. 4)";

		public static string LocalZoneStartSignal { get; } = "Зоны, формирующие стартовый сигнал (макс. 4)";

		public static string TechnologicalZone { get; } = "Активируемые технологические зоны";

		public static string LocalZoneStopSignal { get; } = "Зоны, формирующие сигнал останова (макс. 4)";

		public static string DevicesRay { get; } = "Устройства для зон пожарной сигнализации";

		public static string DevicesGroup { get; } = "Устройства для зон защиты";
		
		public static string CreatedRay { get; } = "Созданные зоны пожарной сигнализации";
		
		public static string CreatedGroup { get; } = "Созданные зоны защиты";

		/// <summary>
		/// AMKDefect1 to AMKDefect4 further down report faults on the same four lines whose
		/// monitoring these NetCheckMode texts switch off, in the same order: sensor "Закр.",
		/// sensor "Откр.", button "Кн.Зак", button "Кн.Отк".
		/// </summary>
		public static string NetCheckModeOff { get; } = "Отключение контроля линии связи с датчиком положения, контакты «Закр.»";

		public static string NetCheckModeOn { get; } = "Отключение контроля линии связи с датчиком положения, контакты «Откр.»";

		public static string NetCheckModeButtonOff { get; } = "Отключение контроля  линии связи с кнопкой, контакты «Кн.Зак»";

		public static string NetCheckModeButtonOn { get; } = "Отключение контроля линии связи с кнопкой, контакты «Кн.Отк»";

		public static string NetCheckMode1Off { get; } = "Отключение контроля линии управления «Выход 1» в состоянии «Выкл.», контакты «1» и «2»";

		public static string NetCheckMode2Off { get; } = "Отключение контроля линии управления «Выход 2» в состоянии «Выкл.», контакты «3» и «4»";

		public static string NetCheckMode1On { get; } = "Отключение контроля линии управления «Выход 1» в состоянии «Вкл.», контакты «1» и «2»";

		public static string NetCheckMode2On { get; } = "Отключение контроля линии управления «Выход 2» в состоянии «Вкл.», контакты «3» и «4»";

		/// <summary>
		/// One-argument form like SettingsGroup, for an auxiliary-automation zone; {0} is placed at
		/// the end after "автоматики".
		/// </summary>
		public static string SettingsZoneOff { get; } = "Настройки зоны вспомогательной автоматики {0}";

		/// <summary>
		/// Items 11 to 15 continue the button action list after BlockDeviceSwitchAction (10). The
		/// key action list further down repeats the same actions three places higher, so
		/// ZoneAutoOnAction 11 becomes ZoneAutoOnKeyAction 14.
		/// </summary>
		public static string ZoneAutoOnAction { get; } = "11. Включение автоматического режима зон защиты, указанных в списке";

		public static string ZoneAutoOffAction { get; } = "12. Отключение автоматического режима зон защиты, указанных в списке";

		public static string ZoneAutoSwitchAction { get; } = "13. Переключение режимов \"Автоматика включена\" и \"Автоматика отключена\" зон защиты, указанных в списке";

		public static string StopSoundAction { get; } = "14. Приостановка системы оповещения";

		public static string StopSmokeAction { get; } = "15. Сброс всех зон дымоудаления";

		/// <summary>
		/// The AM-PC channel names reuse the PS_ naming scheme (_220, _Out, _General), but their
		/// texts are input voltage, control circuit and output voltage, not power-source faults.
		/// AMPCDescription and VoltageModule further down describe the module.
		/// </summary>
		public static string AM_PCName { get; } = "AM-PC";

		public static string AM_PC_220Name { get; } = "Напр вход";

		public static string AM_PC_OutName { get; } = "Цепь управ";

		public static string AM_PC_GeneralName { get; } = "Напр выход";

		/// <summary>
		/// The AMK-DC module is the one named in parentheses in ValveStateMode (mode 9). AMC22AName
		/// and AMC22ADescription cover the plain AMK model.
		/// </summary>
		public static string AMK_DCName { get; } = "AMK-DC";

		public static string AMK_DCDescription { get; } = "Модуль управления клапаном серии АМК-DC";

		/// <summary>
		/// Completion and failure texts for reading and writing. WriteFailEEPROM tells the user to
		/// switch to the slow speed, which SwitchSlowSpeed names as an action.
		/// </summary>
		public static string ReadSuccess { get; } = "Чтение завершено!";

		public static string ReadFail { get; } = "Ошибка чтения";

		public static string WriteSuccess { get; } = "Запись завершена!";

		public static string WriteFail { get; } = "Ошибка записи";

		public static string WriteFailEEPROM { get; } = "Ошибка записи. Перейдите на медленную скорость";

		/// <summary>
		/// Same text as Inversion, in its own property, so the alarm-inversion label can diverge
		/// from the output-inversion label.
		/// </summary>
		public static string InvertAlarm { get; } = "Инверсия";

		public static string InitOff { get; } = "Выключено";

		/// <summary>
		/// Zone template names. ZoneStarting, ZoneStartingTrimmed and ZoneNotification pair with
		/// the descriptions that begin with the same words. ZoneOffDescription opens with
		/// "Технологическая", the word in TechnologicalZones, rather than ZoneOff's
		/// "Многофункциональная".
		/// </summary>
		public static string ZoneStarting { get; } = "Универсальная";

		/// <summary>
		/// The short names "Тип 1" and "Тип 2" correspond to the long explanations in
		/// ZoneStartingTrimmedDescription and ZoneNotificationDescription, which begin with the
		/// same words.
		/// </summary>
		public static string ZoneStartingTrimmed { get; } = "Тип 1";

		public static string ZoneNotification { get; } = "Тип 2";

		public static string ZoneOff { get; } = "Многофункциональная";

		public static string TurningOnZonesDescription { get; } = "Пусковая – это зона защиты (группа входных и выходных устройств (входов и выходов)), обеспечивающая однократную активацию исполнительных устройств системы противопожарной автоматики. Возврат в исходное состояние исполнительных устройств системы противопожарной автоматики обеспечивается через ручную процедуру сброса.";

		public static string ZoneStartingDescription { get; } = "Универсальная – это шаблон пусковой зоны защиты с максимально возможным количеством настроек (параметров).";

		public static string ZoneStartingTrimmedDescription { get; } = "Тип 1 – это типовой шаблон пусковой зоны защиты, в котором приведен ограниченный набор настроек (параметров) зоны защиты, рассчитанной для установок газового, порошкового, аэрозольного, модульного водяного пожаротушения.";

		public static string ZoneNotificationDescription { get; } = "Тип 2 – это типовой шаблон пусковой зоны защиты, в котором приведен ограниченный набор настроек (параметров) зоны защиты, обеспечивающей управление исполнительными устройствами одного из типов системы противопожарной автоматики (СОУЭ, ВПВ, противодымной вентиляции и т.п.) в рамках пожарного отсека (этажа) или его части.";

		public static string ZoneOffDescription { get; } = "Технологическая – это зона защиты (группа входных и выходных устройств (входов и выходов)), обеспечивающая многократную активацию исполнительных устройств системы противопожарной автоматики без формирования сигнала «Пуск». Возврат в исходное состояние исполнительных устройств системы противопожарной автоматики обеспечивается как после истечения установленной временной задержки, так и по срабатыванию соответствующего входного устройства.";

		public static string EmptyConfig { get; } = "Пустая конфигурация";

		/// <summary>
		/// The text ends with an extra escaped quote after "не совпадают". The text is shown
		/// exactly as written.
		/// </summary>
		public static string AlarmModeAndPowerOnSettingsDoNotMatch { get; } = "Параметры \"Состояние в тревожном режиме\" и \"Состояние при потере связи с ЦБ\" не совпадают\"";
		
		public static string Panel { get; } = "ЦБ";

		public static string Keyboard { get; } = "БИ";

		public static string NeedReadConfig { get; } = "Связанные приборы, выбирете какие нужно прочитать";

		public static string ReadConfig { get; } = "Чтение конфигурации из прибора";

		/// <summary>
		/// Same two-argument form as ErrorConfig. For example, string.Format(NoValidateRay, 2, "3,
		/// 5") gives "...ЦБ с адресом 2 присутствуют зоны ПС с ошибками, адреса зон: 3, 5". The
		/// list in {1} is inserted as given, so the caller chooses the separator.
		/// </summary>
		public static string NoValidateDevice { get; } = "В конфигурации ЦБ с адресом {0} присутствуют устройства с ошибками, адреса устройств: {1}";

		public static string NoValidateRay { get; } = "В конфигурации ЦБ с адресом {0} присутствуют зоны ПС с ошибками, адреса зон: {1}";

		public static string NoValidateGroup { get; } = "В конфигурации ЦБ с адресом {0} присутствуют зоны защиты с ошибками, адреса зон: {1}";

		public static string ErrorKeyboardKeyConfig { get; } = "В конфигурации БИ с адресом {0} ошибка привязки ключей к кнопкам: {1}";

		public static string RestoreUserControl { get; } = "Востановить внешний вид";

		public static string FormZoneByNumberRoom { get; } = "Формировать зоны по номеру пом.";

		/// <summary>
		/// Despite "Keep" in the names, both texts describe automatic reset of the displayed
		/// "Неисправность" or "Внимание" mode.
		/// </summary>
		public static string KeepBadMsg { get; } = "Автоматический сброс отображения режима \"Неисправность\"";

		public static string KeepAttentionMsg { get; } = "Автоматический сброс отображения режима \"Внимание\"";

		/// <summary>
		/// Ends with a colon. The list of differing settings has to be shown after it by the
		/// caller; NoCompareMessage is a three-argument line of that kind.
		/// </summary>
		public static string NoCompareSettings { get; } = "Данные параметры не сходятся:";

		public static string GroupDescription { get; } = "Группа";

		/// <summary>
		/// Device-category headings: display units, input, output and input-output modules,
		/// detectors, remote-start devices, annunciators and power sources. Detector has the same
		/// text as Detectors.
		/// </summary>
		public static string Keyboards { get; } = "Блоки индикации и управления";

		public static string EntryModule { get; } = "Модули ввода";

		public static string ExitModule { get; } = "Модули вывода";

		public static string EntryExitModule { get; } = "Модули ввода-вывода";

		public static string Detector { get; } = "Извещатели";

		public static string StartModule { get; } = "Устройства дистанционного пуска";

		public static string Annunciator { get; } = "Оповещатели";

		public static string PowerSupples { get; } = "Источник бесперебойного электропитания";

		public static string AMPCDescription { get; } = "Модуль контроля напряжения и линии связи AM-PC";

		public static string VoltageModule { get; } = "Модуль контроля напряжения";

		public static string FDMSHAExName { get; } = "ИПР-Ex";

		public static string FDMSHAExDescription { get; } = "Извещатель пожарный ручной взрывозащищенный ИП535-07еа";

		public static string RSDSHAExName { get; } = "УДП-Ex";

		public static string RSDSHAExDescription { get; } = "Устройство дистанционного пуска взрывозащищенный ИП535-07еа-«ПУСК»";

		public static string DetectorEridan { get; } = "Извещатели и датчики АО \"ЭРИДАН\"";

		public static string DetectorExEridan { get; } = "Извещатели и датчики взрывозащищенный АО \"ЭРИДАН\"";

		public static string StartModuleEridan { get; } = "Устройства дистанционного пуска АО \"ЭРИДАН\"";

		public static string StartModuleExEridan { get; } = "Устройства дистанционного пуска взрывозащищенные АО \"ЭРИДАН\"";

		public static string IO102Name { get; } = "СМК";

		public static string IO102Description { get; } = "Датчик магнитоконтактный ИО102-07еа-О";

		public static string IO102ExName { get; } = "СМК-Ex";

		public static string IO102ExDescription { get; } = "Датчик магнитоконтактный взрывозащищенный ИО102-07еа";

		public static string IPTempName { get; } = "ИПT-Ex";

		public static string IPTempDescription { get; } = "Извещатель пожарный тепловой взрывозащищенный ИП101-07а";

		public static string TermFire { get; } = "Температура срабатывания, °C";

		public static string RiseFire { get; } = "Дифференциальный канал извещателя включен";

		public static string IPFireName { get; } = "ИК-Ex";

		public static string IPFireDescription { get; } = "Извещатель пожарный пламени взрывозащищенный ИПП-07еа-330-1 (\"Гелиос-3 ИК\" Д1)";

		public static string IPFireIRUVName { get; } = "ИК/УФ-Ex";

		public static string IPFireIRUVDescription { get; } = "Извещатель пожарный пламени взрывозащищенный ИПП-07еа-329/330-1 (\"Гелиос-ИК/УФ\" Д1)";

		/// <summary>
		/// The three sensitivity levels are given as ranges in metres inside the text itself, so no
		/// number is stored separately.
		/// </summary>
		public static string MaxThresholdLevel { get; } = "Максимальная - не менее 25 м";

		public static string MeanThresholdLevel { get; } = "Средняя - не более 17 м";

		public static string MinThresholdLevel { get; } = "Минимальная - не более 8 м";

		/// <summary>
		/// The four detection choices for the flame detectors: IR or UV, IR and UV, UV only, IR
		/// only. FireDetectorType ("Алгоритм обнаружения") is the label that names this setting.
		/// </summary>
		public static string UVorIR { get; } = "ИК или УФ";

		public static string UVandIR { get; } = "ИК и УФ";

		public static string UV { get; } = "Только по УФ";

		public static string IR { get; } = "Только по ИК";

		/// <summary>
		/// The 5 s and 10 s values are part of the option labels, not separate settings.
		/// </summary>
		public static string FastDetection { get; } = "5 с (быстродействие)";

		public static string SlowDetection { get; } = "10 с (достоверность)";

		public static string ThresholdLevel { get; } = "Чувствительность";

		public static string IsHeating { get; } = "Включение подогрева";

		public static string FireDetectorType { get; } = "Алгоритм обнаружения";

		/// <summary>
		/// PerformanceMode labels fire analysis, with FastDetection and SlowDetection as its speed
		/// and reliability options. ThresholdLevel labels the sensitivity shown by the three
		/// …ThresholdLevel ranges.
		/// </summary>
		public static string PerformanceMode { get; } = "Анализ возгорания";

		public static string PS12Name { get; } = "PS-12";

		public static string PS12Description { get; } = "Источник бесперебойного электропитания серии PS-12";

		public static string AnnunciatorEridan { get; } = "Оповещатели АО \"ЭРИДАН\"";

		public static string AnnunciatorExEridan { get; } = "Оповещатели взрывозащищенные АО \"ЭРИДАН\"";

		/// <summary>
		/// In the short annunciator names, "(З)" marks sound-only models and "(К)" combined
		/// light-and-sound ones, as their descriptions "звуковой" and "светозвуковой" show. The
		/// endings "-О" and "-Ех" separate ordinary and explosion-proof versions.
		/// </summary>
		public static string BC07Name { get; } = "ООП(З)-О";

		public static string BC07Description { get; } = "Оповещатель пожарный звуковой  ВС-07е-а-О-З";

		public static string BC07ExName { get; } = "ООП(З)-Ех";

		public static string BC07ExDescription { get; } = "Оповещатель пожарный звуковой взрывозащищенный  ВС-07е-а-Ех-З";

		public static string BC07SName { get; } = "ООП(К)-О";

		public static string BC07SDescription { get; } = "Оповещатель пожарный светозвуковой ВС-07е-а-О-ЗИ";

		public static string BC07SExName { get; } = "ООП(К)-Ех";

		public static string BC07SExDescription { get; } = "Оповещатель пожарный светозвуковой взрывозащищенный ВС-07е-а-Ех-ЗИ";

		public static string Tonality { get; } = "Тип звукового сигнала";

		/// <summary>
		/// Same text as On ("Включено") but a separate property.
		/// </summary>
		public static string Permanent { get; } = "Включено";

		/// <summary>
		/// Permanent ("Включено") and Intermittent ("Мигает") read as the choices for LightMode:
		/// steady light or flashing.
		/// </summary>
		public static string Intermittent { get; } = "Мигает";

		public static string LightMode { get; } = "Режим работы светового канала";

		/// <summary>
		/// Four tone choices for Tonality: steady or intermittent, each in tone 1 or tone 2.
		/// </summary>
		public static string PermanentTon1 { get; } = "Постоянный тон 1";

		public static string IntermittentTon1 { get; } = "Прерывистый тон 1";

		public static string PermanentTon2 { get; } = "Постоянный тон 2";

		public static string IntermittentTon2 { get; } = "Прерывистый тон 2";

		/// <summary>
		/// The display-annunciator names follow the same letters: plain "ТАБЛО" for light, "(К)"
		/// for combined light and sound, "(И)" for the RGB info model. Each comes in "-O" and "-Ех"
		/// variants. DisplayLightName, DisplaySoundName and DisplaySectionName name their channels.
		/// </summary>
		public static string DisplayName { get; } = "ТАБЛО-O";

		public static string DisplayDescription { get; } = "Оповещатель пожарный световой  ЭКРАН-а-О-С";

		public static string DisplayComboName { get; } = "ТАБЛО(К)-O";

		public static string DisplayComboDescription { get; } = "Оповещатель пожарный светозвуковой  ЭКРАН-а-О-СЗ";

		public static string DisplayExName { get; } = "ТАБЛО-Ех";

		public static string DisplayExDescription { get; } = "Оповещатель пожарный световой взрывозащищенный ЭКРАН-а-С или ЭКРАН-а-С-ККВ";

		public static string DisplayComboExName { get; } = "ТАБЛО(К)-Ех";

		public static string DisplayComboExDescription { get; } = "Оповещатель пожарный светозвуковой взрывозащищенный ЭКРАН-а-СЗ или ЭКРАН-а-СЗ-ККВ";

		public static string DisplayLightName { get; } = "Свет";

		public static string DisplaySoundName { get; } = "Звук";

		public static string DisplaySectionName { get; } = "Доп. секция";

		public static string DisplayRGBName { get; } = "ТАБЛО(И)-O";

		public static string DisplayRGBDescription { get; } = "Оповещатель пожарный световой/светозвуковой ЭКРАН-ИНФО-RGB-a-О";

		public static string DisplayRGBExName { get; } = "ТАБЛО(И)-Ех";

		public static string DisplayRGBExDescription { get; } = "Оповещатель пожарный световой/светозвуковой взрывозащищенный ЭКРАН-ИНФО-RGB-a";

		/// <summary>
		/// Ten scenario names with the number built into each member rather than added through
		/// string.Format, so DisplayScript7Name is "Сценарий 7". Script and Scripts are the
		/// singular and plural headings.
		/// </summary>
		public static string DisplayScript1Name { get; } = "Сценарий 1";

		public static string DisplayScript2Name { get; } = "Сценарий 2";

		public static string DisplayScript3Name { get; } = "Сценарий 3";

		public static string DisplayScript4Name { get; } = "Сценарий 4";

		public static string DisplayScript5Name { get; } = "Сценарий 5";

		public static string DisplayScript6Name { get; } = "Сценарий 6";

		public static string DisplayScript7Name { get; } = "Сценарий 7";

		public static string DisplayScript8Name { get; } = "Сценарий 8";

		public static string DisplayScript9Name { get; } = "Сценарий 9";

		public static string DisplayScript10Name { get; } = "Сценарий 10";

		/// <summary>
		/// {0} is the tactic's name. It is placed inside escaped quotes, so the name appears
		/// quoted.
		/// </summary>
		public static string FireZoneInFireTacticMsg { get; } = "Данная зона ПС уже применяется в пожарной тактике \"{0}\"";

		/// <summary>
		/// Same one-argument form as FireZoneInFireTacticMsg, for a technological zone already used
		/// in a technological tactic. {0} again appears inside quotes.
		/// </summary>
		public static string OnOffZoneInFireTacticMsg { get; } = "Данная технологическая зона уже применяется в технологической тактике \"{0}\"";

		public static string TurnOn { get; } = "Включить";

		/// <summary>
		/// The four system-wide signals. Output conditions 10 to 13 (OnStartGeneralSignal,
		/// OnFireGeneralSignal, OnFireStartGeneralSignal, OnFailureGeneralSignal) activate on the
		/// same signals and keep their own wording.
		/// </summary>
		public static string GeneralGroupStart { get; } = "Общий сигнал \"Пуск\"";

		public static string GeneralGroupStartOrFire { get; } = "Общий сигнал \"Пуск или Пожар\"";

		public static string GeneralGroupFire { get; } = "Общий сигнал \"Пожар\"";

		public static string GeneralGroupFailure { get; } = "Общий сигнал \"Неисправность\"";

		public static string Iridan { get; } = "ПО АО \"Эридан\"";

		public static string AlgorithmA { get; } = "Алгоритм А";

		public static string AlgorithmB { get; } = "Алгоритм B";

		public static string AlgorithmC { get; } = "Алгоритм C";

		public static string AttenFire1 { get; } = "Внимание (Пожар-1)";

		public static string AlarmFire2 { get; } = "Тревога (Пожар-2)";

		public static string Password2NoCompare { get; } = "Пароль для уровня доступа 2 не совпадает";

		public static string Password3NoCompare { get; } = "Пароль для уровня доступа 3 не совпадает";

		public static string StateOff { get; } = "Выкл.";

		public static string StateOn { get; } = "Вкл.";

		/// <summary>
		/// NeedUpdateFormat quotes this command name literally. Rewording it here leaves the old
		/// name inside that message, and GetVersionCommand holds a shorter caption for the same
		/// command.
		/// </summary>
		public static string GetVersion { get; } = "Получить версию ПО";

		public static string ComPortNoConnect { get; } = "Не удалось подключиться по указонному порту!";

		/// <summary>
		/// Three arguments: device label, serial number and firmware version, in that order.
		/// </summary>
		public static string DeviceVersion { get; } = "{0} с серийным номером {1} версия ПО {2}";

		public static string Poller { get; } = "Поллер RS485";

		public static string PollerModbus { get; } = "Поллер Modbus";

		public static string SFProgrammer { get; } = "Программатор";

		public static string Zone { get; } = "Зона";

		public static string Device { get; } = "Устройство";

		/// <summary>
		/// Device state texts. OkState shares "Норма" with Norm; BadState and DefectState share
		/// "Неисправность" with Fault; NotPolledState shares "Не используется" with NewDevices and
		/// NotUsed. Each is its own property, so an edit changes only the screens that use that
		/// member.
		/// </summary>
		public static string OkState { get; } = "Норма";

		public static string NotConnectState { get; } = "Нет связи";

		public static string DustState { get; } = "Запылен";

		public static string BadNetState { get; } = "Неисправность цепи";

		public static string BadNetCsState { get; } = "Неисправность цепи (замыкание)";

		public static string BadNetBrakeState { get; } = "Неисправность цепи (обрыв)";

		public static string TestState { get; } = "На тестировании";

		public static string PreDustState { get; } = "Запылен или практически запылен";

		public static string ReRequestState { get; } = "Перезапрос";

		public static string ExitActiveState { get; } = "Выход включен";

		public static string ExitOffState { get; } = "Выход выключен";

		public static string BadState { get; } = "Неисправность";

		public static string BlockState { get; } = "Временно отключено";

		public static string UnknownTypeState { get; } = "Несоответствие типа устройства";

		public static string InitState { get; } = "Инициализация";

		public static string FireIpState { get; } = "Состояние тревоги при инициализации";

		public static string AlarmState { get; } = "Сработал";

		public static string NoPowerState { get; } = "Нет питания";

		public static string FailAddressState { get; } = "Больше одного устройства на одном адресе";

		public static string DoesntWork { get; } = "Режим настройки";

		public static string UnknownProtocolState { get; } = "Несоответствие протокола";

		public static string UndefinedState { get; } = "Неизвестно";

		public static string CodeStateState { get; } = "Код состояния";

		public static string NotPolledState { get; } = "Не используется";

		public static string DefectState { get; } = "Неисправность";

		public static string AttenState { get; } = "Внимание";

		public static string AlertState { get; } = "Тревога";

		/// <summary>
		/// Zone state texts. The pairing is by text, not by name: PauseCountdownState holds the
		/// countdown before start, and DelayCountdownState holds "Останов пуска". StopState
		/// ("Остановка пуска") and StopStartState ("Пуск остановлен") are further variants.
		/// </summary>
		public static string OkZoneState { get; } = "Дежурный режим";

		public static string AutoOffState { get; } = "Дежурный режим автоматика отключена";

		public static string AutoOnState { get; } = "Дежурный режим автоматика включена";

		public static string FireState { get; } = "Пожар";

		public static string AlarmAutoOffState { get; } = "ПУСК, Автоматика отключена";

		public static string PauseCountdownState { get; } = "Отсчет времени перед пуском";

		public static string DelayCountdownState { get; } = "Останов пуска";

		public static string StartFailState { get; } = "Пуск не осуществлен, не герметично";

		public static string StartSuccesState { get; } = "Пуск выполнен";

		public static string StartState { get; } = "Идет пуск";

		public static string StopState { get; } = "Остановка пуска";

		public static string AutoOffPanelState { get; } = "Автоматика отключена";

		public static string AutoOnPanelState { get; } = "Автоматика включена";

		/// <summary>
		/// Central-unit status texts. ShortCircuitLine1State names the line "ША1", while the event
		/// text ShortCircuitLine1 says "адресной линии 1". NotConnectRS1State and NotConnectRS1
		/// hold identical text.
		/// </summary>
		public static string ShortCircuitLine1State { get; } = "Замыкание адресной линии ША1";

		public static string ShortCircuitLine2State { get; } = "Замыкание адресной линии ША2";

		public static string LeakeLineState { get; } = "Утечка в адресной линии";

		public static string BreakLineState { get; } = "Обрыв кольца в адресной линии ША";

		public static string NotConnectRS1State { get; } = "Потеря связи с соседом по линии RS485-1";

		public static string NotConnectRS2State { get; } = "Потеря связи с соседом по линии RS485-2";

		/// <summary>
		/// The counter texts take one number each. For example, 2 gives "Неисправности: 2".
		/// </summary>
		public static string AlarmCountState { get; } = "Тревожное событие: {0}";

		public static string DefectCountState { get; } = "Неисправности: {0}";

		public static string BlockedCountState { get; } = "Отключение: {0}";

		/// <summary>
		/// IsLossMainPowerState and IsLossReservePowerState repeat the texts of MainPowerOff and
		/// AuxPowerOff. One set is a status, the other an event, and each can be edited alone.
		/// </summary>
		public static string IsLossMainPowerState { get; } = "Потеря основного питания";

		public static string IsLossReservePowerState { get; } = "Потеря резервного питания";

		public static string IsAccessLevel2State { get; } = "Открыт доступ уровня 2";

		public static string IsWriteConfigState { get; } = "Блокировка работы (разрешение записи конфигурации)";

		public static string IsConfigHasErrorState { get; } = "Конфигурация содержит ошибки, работа блокирована";

		public static string PowerOnState { get; } = "Включение питания прибора";

		public static string PowerOffState { get; } = "Потеря питания прибора";

		/// <summary>
		/// {0} is the device and {1} is the event text, separated by a space.
		/// </summary>
		public static string DeviceMessage { get; } = "Устройство {0} {1}";

		/// <summary>
		/// {1} and {2} are joined with no space between them. Any separator has to come from the
		/// arguments.
		/// </summary>
		public static string ZoneMessage { get; } = "Зона {0} {1}{2}";

		/// <summary>
		/// PanelConnectOk and PanelConnectLost take the unit in {0}. PanelMessage joins the unit
		/// and an event with ", "; for example, string.Format(PanelMessage, 3, EraseConfig) gives
		/// "ЦУ 3, Сброс конфигурации".
		/// </summary>
		public static string PanelConnectOk { get; } = "Центральное устройство {0} связь востановлена";

		public static string PanelConnectLost { get; } = "Центральное устройство {0} связь потеряна";

		public static string PanelMessage { get; } = "ЦУ {0}, {1}";

		/// <summary>
		/// Event texts, mostly in lost/restored pairs: AuxPowerOff with AuxPowerOn, MainPowerOff
		/// with MainPowerOn, RS485LoopBreak with RS485LoopOk, NotConnectRS1 with
		/// ConnectionRestoredLine1. None takes an argument, so the unit is added through
		/// PanelMessage.
		/// </summary>
		public static string AuxPowerOff { get; } = "Потеря резервного питания";

		public static string AuxPowerOn { get; } = "Резервное питание востановлено";

		public static string BlockZone { get; } = "Отключение зоны";

		public static string AcceptAlarm { get; } = "Принял тревогу";

		public static string AcceptBadAll { get; } = "Принял неисправность";

		public static string ChangeTime { get; } = "Время в системе синхронизировано";

		public static string BatteryLow { get; } = "Низкий заряд батарии";

		public static string BatteryOk { get; } = "Батария в норме";

		public static string RS485LoopBreak { get; } = "Обрыв кольца по RS485";

		public static string RS485LoopOk { get; } = "Восстановления кольца по RS485";

		public static string ConfigError { get; } = "Ошибка конфигурации";

		public static string ReInit { get; } = "Повторная инициализация";

		public static string SwitchToCfgMode { get; } = "Переход в режим конфигурации";

		public static string ConnectionRestoredLine1 { get; } = "Восстановление связи с соседом по RS485-1";

		public static string ConnectionRestoredLine2 { get; } = "Восстановление связи с соседом по RS485-2";

		public static string EraseConfig { get; } = "Сброс конфигурации";

		public static string RestoredLine1 { get; } = "Восстановление адресной линии 1";

		public static string RestoredLine2 { get; } = "Восстановление адресной линии 2";

		public static string RestoredLines { get; } = "Восстановление кольца в адресной линии";

		public static string Reset { get; } = "Сброс";

		public static string DisablingSmokeExtraction { get; } = "Остановка зоны дымоудаления";

		public static string DisablingAlerts { get; } = "Сброс оповещения";

		public static string MainPowerOff { get; } = "Потеря основного питания";

		public static string MainPowerOn { get; } = "Основное питание востановлено";

		public static string ShortCircuitLine1 { get; } = "Замыкание адресной линии 1";

		public static string ShortCircuitLine2 { get; } = "Замыкание адресной линии 2";

		public static string BreakLine { get; } = "Обрыв кольца в адресной линии";

		public static string LeakeLine { get; } = "Утечка в адресной линии";

		public static string NotConnectRS1 { get; } = "Потеря связи с соседом по линии RS485-1";

		public static string NotConnectRS2 { get; } = "Потеря связи с соседом по линии RS485-2";

		public static string ConnectionLost { get; } = "Связь потеряна";

		/// <summary>
		/// Lower-case, so it can stand inside a longer phrase or list rather than as a heading.
		/// </summary>
		public static string All { get; } = "все";

		public static string PanelText { get; } = "Текст загруженный в ЦБ";

		public static string Status { get; } = "Статус";

		public static string Connect { get; } = "Соединение";

		public static string Disconnect { get; } = "Отключение";

		public static string Commands { get; } = "Команды";

		public static string Time { get; } = "Время";

		public static string Date { get; } = "Дата";

		/// <summary>
		/// CSV header with ';' as the separator and nine columns. Rows written under it need the
		/// same separator and column count to stay aligned.
		/// </summary>
		public static string CsvHeader { get; } = "Дата;Время;Адрес ЦБ;Адрес устройства;T°, C;m, дБ/м;z, %;c, %;Данные АМК";

		public static string Message { get; } = "Сообщение";

		/// <summary>
		/// Command captions. Most pair with a description text further down: ResetAllCommand with
		/// ResetAllDescription, ResetCommand with ResetDescription, SetTimeCommand with
		/// SetTimeDescription, GetVersionCommand with GetVersionDescription, and so on.
		/// </summary>
		public static string AutoOnCommand { get; } = "Режим \"Автом. вкл.\"";

		public static string AutoOffCommand { get; } = "Режим \"Автом. откл.\"";

		public static string BlockCommand { get; } = "Отключить";

		public static string UnblockCommand { get; } = "Включить";

		public static string ResetCommand { get; } = "Сброс выбранного элемента";
		
		public static string ResetAllCommand { get; } = "Общий сброс";

		public static string DelayedStartCommand { get; } = "Пуск с задержкой";

		public static string StartWithoutDelayCommand { get; } = "Пуск без задержки";

		public static string StartFireZoneCommand { get; } = "Пожар зоны ПС";

		public static string SuspendLaunchCommand { get; } = "Остановка зоны защиты";

		public static string DisableNotificationCommand { get; } = "Приостановка системы оповещения";

		public static string DisableSmokeCommand { get; } = "Сброс дымоудаления";

		public static string SetTimeCommand { get; } = "Синхронизация времени";

		public static string GetVersionCommand { get; } = "Версия ПО";
		/// <summary>
		/// The command descriptions start lowercase, so they read as the continuation of a command
		/// name shown before them.
		/// </summary>
		public static string ResetAllDescription { get; } = "команда управления, обеспечивающая сброс тревожного режима и режима неисправности в системе";
		
		public static string ResetDescription { get; } = "команда управления, обеспечивающая сброс тревожного режима и режима неисправности выбранного элемента (зоны, устройства)";

		public static string DisableNotificationDescription { get; } = "команда управления, обеспечивающая приостановку работы зон защиты с типом «Оповещение» (установка типа зоны защиты осуществляется в ПО «Melradex Vesta Configurator»)";
		
		public static string DisableSmokeCommandElement { get; } = "команда управления, обеспечивающая остановку работы зон защиты с типом «Дымоудаление»";

		public static string SetTimeDescription { get; } = "системная команда, обеспечивающая синхронизацию времени во всех центральных блоках, входящих в систему";

		/// <summary>
		/// Descriptions starting with the plural "команды" cover a pair of commands. Examples are
		/// block and unblock here, or delayed start and stopping during the countdown in
		/// DelayedStartDescription; the singular "команда" texts cover one.
		/// </summary>
		public static string BlockDescription { get; } = "команды управления, обеспечивающие отключение/включение выбранного элемента (зоны, устройства)";
		
		public static string AutoOffDescription { get; } = "команды управления, обеспечивающие перевод выбранной зоны защиты в состояние «Автоматика включена» или «Автоматика отключена»";
		
		public static string DelayedStartDescription { get; } = "команды управления, обеспечивающие пуск заданной зоны защиты с учетом временной задержки и остановку пуска зоны защиты в процессе отсчета временной задержки.";

		public static string StartWithoutDelayDescription { get; } = "команда управления, обеспечивающая пуск заданной зоны защиты без учета временной задержки";

		public static string StartFireZoneDescription { get; } = "команда управления, обеспечивающая перевод зоны пожарной сигнализации в режим «Пожар»";

		/// <summary>
		/// According to this text, test mode ends by itself after 20 s. The 20 exists only as
		/// wording, and no value in this class is read from it.
		/// </summary>
		public static string StartTestEntryDescription { get; } = "команды управления, обеспечивающие принудительное включение встроенного светового индикатора выбранного адресного извещателя в режиме «Тест» (автоматический выход из режима «Тест» через 20 с) и принудительный выход из режима «Тест»";

		public static string StartTestExitDescription { get; } = "команды управления, обеспечивающие принудительное включение выхода в режиме «Тест» (автоматический выход из режима «Тест» через 20 с) и принудительный выход из режима «Тест»";

		public static string GetVersionDescription { get; } = "команда, обеспечивающая запрос номера версии внутреннего программного обеспечения центрального устройства";

		public static string GetAnalogSignalDescription { get; } = "команда, обеспечивающая запрос дополнительной информации о состоянии выбранного устройства.";

		/// <summary>
		/// These descriptions name windows and columns by their quoted titles ("Статусов", "Событий
		/// и архива", "Название", "Устройства"). Those quotes are literal text and do not follow
		/// edits to Name or Devices.
		/// </summary>
		public static string GetTextForLoadedDescription { get; } = "команда, обеспечивающая запрос описания выбранного элемента (устройства, зоны), хранящегося в конфигурации, и отображение его в окне «Статусов» и в окне «Событий и архива»";

		public static string GetTextForLoadedConfigurationDescription { get; } = "команды, обеспечивающие запрос/отмену запроса описаний всех устройств и зон, хранящихся в конфигурации ЦБ, и отображение их в окне «Статусов» столбец «Название».";

		public static string GetDevicesTypeSystemDescription { get; } = "команды, обеспечивающие запрос/отмену запроса типа всех устройств, подключенных к ЦБ, и отображение данной информации в окне «Статусов» столбец «Устройства».";

		public static string GetDeviceTypeDescription { get; } = "команда, обеспечивающая запрос типа выбранного устройства, подключенного к ЦБ, и отображение данной информации в окне «Статусов» столбец «Устройства».";

		/// <summary>
		/// Same text as DisableSmokeCommandElement, held separately, so one of the two can be
		/// reworded without the other.
		/// </summary>
		public static string DisableSmokeDescription { get; } = "команда управления, обеспечивающая остановку работы зон защиты с типом «Дымоудаление»";
		public static string FireControlZone { get; } = "Зона контроля ПС";
		public static string CommandsDescription { get; } = "Легенда команд и запросов";

		public static string Glyph { get; } = "Пиктограмма";

		public static string ActionCommands { get; } = "Команды управления";

		public static string QueryCommands { get; } = "Команды запросы";

		public static string DescriptionCommands { get; } = "Назначение";

		public static string SerialRoot { get; } = "Серийный номер ЦБ и БИ";

		/// <summary>
		/// {0} receives the list of units as one value. For example, passing "ЦБ 1, ЦБ 2" gives
		/// "Требуется запись конфигурации в приборы: ЦБ 1, ЦБ 2".
		/// </summary>
		public static string NeedWriteConfig { get; } = "Требуется запись конфигурации в приборы: {0}";

		/// <summary>
		/// The feminine form "отключена" suits a zone, while BlockState's "Временно отключено" is
		/// the neuter form used for a device.
		/// </summary>
		public static string BlockZoneState { get; } = "Временно отключена";

		public static string AutoOffIfBad { get; } = "Отключение автоматики при неисправности";

		public static string Exit { get; } = "Выход";

		public static string About { get; } = "О программе";

		public static string Reference { get; } = "Справка";

		/// <summary>
		/// Support contact texts: a company label, an e-mail, a web address and a phone number.
		/// They are stored as plain strings and nothing here checks them.
		/// </summary>
		public static string Company { get; } = "TallaRen";

		public static string CompanyEmail { get; } = "fire@melradex.example";

		public static string CompanyWeb { get; } = "https://melradex.example/support/technical_support/";

		public static string CompanyPhone { get; } = "+7(000) 000-00-00";

		public static string FontSize { get; } = "Размер шрифта";

		public static string Print { get; } = "Печать";

		public static string PrintWhite { get; } = "Печать белая";

		public static string PrintBlack { get; } = "Печать черная";

		public static string SettingsControl { get; } = "Отключение контроля линий связи";

		public static string AskSaveChanges { get; } = "Сохранить конфигурацию?";

		public static string ChildDevicesErrors { get; } = "Есть ошибки у дочерних устройств!";

		public static string ZoneNotWorking { get; } = "Зона работает некорректно";

		public static string ChildErrors { get; } = "Есть ошибки у дочерних элементов!";

		public static string Orientation { get; } = "Выравнивание";

		public static string CenterOrientation { get; } = "По центру";

		public static string LeftOrientation { get; } = "По левому краю";

		public static string EditDescription { get; } = "Редактировать описание";

		public static string CountDetectorInRay { get; } = "Количество ИП в зоне ПС";

		public static string IPDName { get; } = "ИПД (ША)";

		public static string IPDDescription { get; } = "Извещатель пожарный дымовой адресный серии ИП 212-2SF";

		public static string IPDLName { get; } = "ИПДЛ (ША)";

		public static string IPDLDescription { get; } = "Извещатель пожарный дымовой линейный адресный серии ИП 212-75SF (\"ИПДЛ- 75SF\")";

		/// <summary>
		/// This text ends with ';', and so does Sensitivity. SmokeDayEdit is the variant without
		/// the semicolon and with the bracketed word added.
		/// </summary>
		public static string SmokeDay { get; } = "Порог срабатывания, дБ/м;";

		public static string SmokeDayEdit { get; } = "Порог срабатывания, дБ/м (чувствительность)";

		/// <summary>
		/// The thresholds 0,10, 0,12 and 0,14 dB/m use a comma as the decimal separator and exist
		/// only as display text.
		/// </summary>
		public static string SmokeDayMin { get; } = "0,10 дБ/м – высокая";

		public static string SmokeDayMedium { get; } = "0,12 дБ/м – средняя";

		public static string SmokeDayMax { get; } = "0,14 дБ/м – низкая";

		/// <summary>
		/// The value entered against this label is a percentage, the same unit DustinessLevel shows
		/// with " %".
		/// </summary>
		public static string PreDust { get; } = "Выдача сигнала \"Запыленность\" при запыленности , %";

		/// <summary>
		/// Copy, paste and paste-to-all texts for indicator and button settings. CutLedSettings and
		/// CutKeySettings further down complete the set, and PasteLedSettings uses the dative
		/// "световому индикатору" where the copy text uses the genitive.
		/// </summary>
		public static string CopyLedSettings { get; } = "Копировать настройки светового индикатора";

		public static string PasteLedSettings { get; } = "Вставить настройки световому индикатору";

		public static string PasteAllLedSettings { get; } = "Вставить настройки всем световым индикаторам БИ";

		public static string CopyKeySettings { get; } = "Копировать настройки кнопки";

		public static string PasteKeySettings { get; } = "Вставить настройки кнопке";

		public static string PasteAllKeySettings { get; } = "Вставить настройки всем кнопкам БИ";

		public static string Leds { get; } = "Световые индикаторы";

		public static string Keys { get; } = "Кнопки управления";

		public static string EditKeyboardElement { get; } = "Групповая настройка элементов БИ";

		/// <summary>
		/// Range prompts for group editing of display-unit elements. The RangeLed… prompts cover
		/// indicators and the RangeKey… prompts cover buttons, split by fire-alarm zones,
		/// protection zones, inputs and outputs. The EditRange… texts then ask for the chosen
		/// elements in matching order.
		/// </summary>
		public static string RangeLedRay { get; } = "Укажите диапазон световых индикаторов для зон ПС";

		public static string RangeLedGroup { get; } = "Укажите диапазон световых индикаторов для зон защиты";

		public static string RangeLedEntry { get; } = "Укажите диапазон световых индикаторов для входов";

		public static string RangeLedExit { get; } = "Укажите диапазон световых индикаторов для выходов";

		public static string RangeKey { get; } = "Укажите диапазон кнопок управления";

		public static string RangeKeyRay { get; } = "Укажите диапазон кнопок управления для зон ПС";

		public static string RangeKeyGroup { get; } = "Укажите диапазон кнопок управления для зон защиты";

		public static string RangeKeyEntry { get; } = "Укажите диапазон кнопок управления для входов";

		public static string RangeKeyExit { get; } = "Укажите диапазон кнопок управления для выходов";

		public static string EditRangeRay { get; } = "Выбирите зоны ПС в соответствующем порядке";

		public static string EditRangeGroup { get; } = "Выбирите зоны защиты в соответствующем порядке";

		public static string EditRangeEntry { get; } = "Выбирите входы в соответствующем порядке";

		public static string EditRangeExit { get; } = "Выбирите выходы в соответствующем порядке";

		public static string ActivatedState { get; } = "Зона активирована";

		public static string ShowMsgKeyboard { get; } = "Контроль питация ЦБ";

		/// <summary>
		/// The text means applying the reset command. It is close to EnableResetShl's wording but
		/// without the quotes around "сброс".
		/// </summary>
		public static string IgnoreReset { get; } = "Применять команду сброс";

		public static string Start { get; } = "ПУСК";

		public static string Stop { get; } = "ОСТАНОВ ПУСКА";

		public static string AutoOff { get; } = "ОТКЛЮЧИТЬ АВТОМАТИКУ";

		public static string AutoOn { get; } = "ВКЛЮЧИТЬ АВТОМАТИКУ";

		/// <summary>
		/// {0} sits inside escaped quotes, so string.Format(ErrorSectionKeys, "ПУСК") gives the
		/// button caption in quotes at the end of the message.
		/// </summary>
		public static string ErrorSectionKeys { get; } = "Имеется ошибка у кнопки \"{0}\"";

		public static string CheckConfiguration { get; } = "Проверка на ошибки";

		public static string NoLinkDeviceOrZone { get; } = "Отсутствует привязка к зоне (устройству)";

		public static string NoLinkKey { get; } = "Отсутствует привязка к ключам";

		public static string AllDeviceTurnOff { get; } = "Все устройства отключены";

		public static string ViewWarnings { get; } = "Показать не критические ошибки";

		public static string NoUsedDeviceInGroup { get; } = "В зоне защиты присутствуют устройства исключенные из списка загружаемых в ЦБ";

		public static string NoUsedDeviceInRay { get; } = "В зоне ЗКПС присутствуют устройства исключенные из списка загружаемых в ЦБ";

		public static string RayCNotWorking { get; } = "В зоне ПС, работающей по алгоритму \"С\", содержится менее двух ИП (модулей)";

		public static string RayDetectorWarning { get; } = "В соответствии с п. 6.3.4 СП 484.1311500 одна зона контроля ПС должна контролироваться не более чем 32 ИП";

		/// <summary>
		/// The error-check messages split problems into critical and non-critical.
		/// CriticalErrorCount and WarningErrorCount each take one count; for example, 0 gives
		/// "Критические ошибки: 0".
		/// </summary>
		public static string ErrorWriteConfig { get; } = "При наличии критических ошибок запись конфигурации в соответствующие центральные устройства запрещена";

		public static string CriticalError { get; } = "Критическая ошибка";

		public static string CriticalErrorCount { get; } = "Критические ошибки: {0}";

		public static string WarningError { get; } = "Не критическая ошибка";

		public static string WarningErrorCount { get; } = "Не критические ошибки: {0}";

		public static string ErrorButtons { get; } = "Имеются ошибки у кнопок";

		public static string ErrorLeds { get; } = "Имеются ошибки у индикаторов";

		public static string ErrorPanel { get; } = "Конфигурация ЦБ содержит ошибки";

		public static string Copy { get; } = "Копировать";

		public static string Paste { get; } = "Вставить";

		public static string ErrorSections { get; } = "Имеются ошибки у направлений";

		public static string ErrorKeyboard { get; } = "Конфигурация БИ содержит ошибки";

		public static string NoErrorConfig { get; } = "В конфигурации отсутствуют ошибки!";

		/// <summary>
		/// Messages for an access key with nothing bound in one category: zones, devices,
		/// display-unit buttons, display or central units, and (further down) central units alone
		/// in ErrorAccessKeyPanels.
		/// </summary>
		public static string ErrorAccessKeyZones { get; } = "Не привязаны зоны к ключу!";

		public static string ErrorAccessKeyDevices { get; } = "Не привязаны устройства к ключу!";

		public static string ErrorAccessKeyKeys { get; } = "Не привязаны кнопки БИ к ключу!";

		public static string ErrorAccessKeyKeyboards { get; } = "Не привязаны БИ или ЦБ к ключу!";

		public static string NoActivatedState { get; } = "Зона не активирована";

		public static string AccessPassword2KeyAction { get; } = "2. Доступ к функциям ЦБ уровень 2";

		public static string AccessPassword3KeyAction { get; } = "3. Доступ к функциям ЦБ уровень 3";

		/// <summary>
		/// The key action list: NoneAccessKeyAction is 1, the two password levels are 2 and 3, and
		/// every action after that sits three places higher than in the button list. For example,
		/// ResetZoneAllAction 1 becomes 4 here, and StopSmokeAction 15 becomes StopSmokeKeyAction
		/// 18.
		/// </summary>
		public static string ResetZoneAllKeyAction { get; } = "4. Обобщенный сигнал \"Сброс\"";

		public static string ResetZoneKeyAction { get; } = "5. Сброс зон защиты и/или зон ПС, указанных в списке";

		public static string StartZoneNowKeyAction { get; } = "6. Пуск зон защиты без учета временной задержки, указанных в списке";

		public static string StartZoneDelayKeyAction { get; } = "7. Пуск зон защиты с учетом временной задержки, указанных в списке";

		public static string BlockZoneOnKeyAction { get; } = "8. Отключение зон ПС и/или зон защиты, указанных в списке";

		public static string BlockZoneOffKeyAction { get; } = "9. Включение отключенных зон ПС и/или зон защиты, указанных в списке";

		public static string BlockZoneSwitchKeyAction { get; } = "10. Переключение между отключением и включением зон ПС и/или зон защиты, указанных в списке";

		public static string BlockDeviceOnKeyAction { get; } = "11. Отключение устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string BlockDeviceOffKeyAction { get; } = "12. Включение отключенных устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string BlockDeviceSwitchKeyAction { get; } = "13. Переключение между отключением и включением устройств, входящих в состав зон ПС и/или зон защиты, указанных в списке";

		public static string ZoneAutoOnKeyAction { get; } = "14. Включение автоматического режима зон защиты, указанных в списке";

		public static string ZoneAutoOffKeyAction { get; } = "15. Отключение автоматического режима зон защиты, указанных в списке";

		public static string ZoneAutoSwitchKeyAction { get; } = "16. Переключение режимов \"Автоматика включена\" и \"Автоматика отключена\" зон защиты, указанных в списке";

		public static string StopSoundKeyAction { get; } = "17. Приостановка системы оповещения";

		public static string StopSmokeKeyAction { get; } = "18. Сброс всех зон дымоудаления";

		public static string ErrorAccessKeyPanels { get; } = "Не привязаны ЦБ к ключу!";

		public static string IPTName { get; } = "ИПТ (ША)";

		public static string IPTDescription { get; } = "Извещатель пожарный тепловой адресный серии ИП 101-2SF-PR";

		public static string IC { get; } = "Ответвители RS485";

		public static string ICMBName { get; } = "IС-MB";

		public static string ICMBDescription { get; } = "Ответвитель интерфейсной линии RS-485 с преобразованием протокола в Modbus RTU";

		public static string BaudRate { get; } = "Скорость";

		public static string Parity { get; } = "Контроль четности";

		public static string FastWrite { get; } = "Быстрая запись";

		public static string NoLinkPanel { get; } = "Отсутствует связь с прибором";

		public static string NoInformationState { get; } = "Нет информации";

		public static string UnknownZoneState { get; } = "Состояние зоны не распознается";
		public static string ActionKey { get; } = "Назначение ключа";
		public static string Events { get; } = "События";
		public static string Clear { get; } = "Очистить";

		public static string SelectedElement { get; } = "Выбранный элемент";

		public static string NoCompare { get; } = "Есть отличия";

		public static string CompareDeviceNotFound { get; } = "Не найдено устройство со сравниваемой конфигурацией!";

		public static string NotUsed { get; } = "Не используется";

		public static string StopGlobalTactic { get; } = "ЦБ {0} остановка глобальной связи {1}";

		/// <summary>
		/// {0} is the central unit and {1} the link. For example, string.Format(StartGlobalTactic,
		/// 1, 4) gives "ЦБ 1 сработка глобальной связи 4"; StopGlobalTactic takes the same two
		/// arguments.
		/// </summary>
		public static string StartGlobalTactic { get; } = "ЦБ {0} сработка глобальной связи {1}";

		/// <summary>
		/// One placeholder. A number passed as {0} is formatted with its ToString, so 17 gives
		/// "Неизвестное событие 17".
		/// </summary>
		public static string UnknownMessage { get; } = "Неизвестное событие {0}";

		/// <summary>
		/// Same text as InvalidAddress, in a separate property.
		/// </summary>
		public static string AddressIsAlreadyTaken { get; } = "Этот адрес уже занят";

		/// <summary>
		/// {0} is the upper bound, for example 250 gives "Адрес устройства не должен быть больше
		/// 250". The text says the address must not exceed the bound, so the bound itself is
		/// allowed.
		/// </summary>
		public static string AddressGreater { get; } = "Адрес устройства не должен быть больше {0}";

		/// <summary>
		/// Event filter captions, with short forms for the event list: ErrorEvent "Трев.",
		/// WarningEvent "Неиспр." and InfoEvent "Инфо.". ShowCommand repeats Commands' text.
		/// </summary>
		public static string ShowError { get; } = "Тревожные";

		public static string ShowWarning { get; } = "Неисправности";

		public static string ShowInfo { get; } = "Информационные";

		public static string ShowCommand { get; } = "Команды";

		public static string ErrorEvent { get; } = "Трев.";

		public static string WarningEvent { get; } = "Неиспр.";

		public static string Archive { get; } = "Архив";

		public static string ExpandTree { get; } = "Раскрыть дерево систем";

		public static string ExpandTreeDescription { get; } = "команда, обеспечивающая раскрытие всего дерева системы до устройств (зон)";

		public static string CollapseTree { get; } = "Свернуть дерево систем";

		public static string CollapseTreeDescription { get; } = "команда, обеспечивающая сворачивание дерева системы до центральных устройств";

		public static string CollectEvents { get; } = "Сбор событий";

		public static string StopCollectEvents { get; } = "Остановить сбор событий";

		public static string CollectEventsToDate { get; } = "Собрать события до";

		public static string Count { get; } = "Количество";

		public static string Collect { get; } = "Сбор";

		public static string InfoEvent { get; } = "Инфо.";

		/// <summary>
		/// {0} is the response temperature. For example, 54 gives "54° С (класс А1)".
		/// </summary>
		public static string TermClassA1 { get; } = "{0}° С (класс А1)";

		public static string TermClassA2 { get; } = "{0}° С (класс А2)";

		public static string TermClassA3 { get; } = "{0}° С (класс А3)";

		public static string TermClassB { get; } = "{0}° С (класс В)";

		public static string TermClassC { get; } = "{0}° С (класс С)";

		public static string NoBadNet { get; } = "Контроль линии с ВУИ";

		/// <summary>
		/// Takes the same first two arguments as DeviceVersion, the device label and its serial
		/// number, but has no third, so a version passed as an extra argument is ignored.
		/// </summary>
		public static string DeviceNoConnect { get; } = "{0} с серийным номером {1} нет связи";

		public static string NoBadNetIPT { get; } = "Контроль линии с ВУИ (только для исп. ИП101-2SF-PR)";

		public static string NoBadNetIPD { get; } = "Контроль линии с ВУИ (только для исп. ИП212-2SF)";

		public static string SystemsStates { get; } = "Состояние элемнтов системы";
		
		public static string RootDevices { get; } = "Центральные устройства";
		
		public static string Color { get; } = "Цвет";

		public static string UnknownState { get; } = "Неизвестный статус";

		public static string CutLedSettings { get; } = "Вырезать настройки светового индикатора";

		public static string CutKeySettings { get; } = "Вырезать настройки кнопки";

		public static string Key { get; } = "Кнопка";

		public static string Led { get; } = "Индикатор";

		public static string Unselect { get; } = "Отменить маркер";

		/// <summary>
		/// The label for what the time delay does after a door closes. The three choices read as
		/// pause until the operator decides, continue counting, and restart counting.
		/// </summary>
		public static string ResumeStartRestart { get; } = "Алгоритм работы временной задержки после закрытия двери";

		public static string NoneResumeStartRestart { get; } = "Пауза до решения оператора";

		public static string ContinueCounting { get; } = "Продолжение отсчета";

		public static string ResetCounting { get; } = "Начать отсчет заново";

		public static string Elements { get; } = "Элементы";

		public static string ShowHideElement { get; } = "Показать скрытые элементы";

		public static string HideElement { get; } = "Скрыть элементы";

		public static string Show { get; } = "Показывать";

		public static string Filter { get; } = "Фильтр";

		public static string ElementSelection { get; } = "Выбор элементов";

		public static string ClearSelections { get; } = "Очистить выбранное";

		public static string Link { get; } = "Внешние связи";

		public static string Flag { get; } = "Флаг" ;

		public static string Flags { get; } = "Флаги";

		public static string FlagsAndPartitions { get; } = "Флаги и разделы";

		/// <summary>
		/// {0} and {1} are the lower and upper serial numbers. For example, 1 and 999 give "...:
		/// 1-999".
		/// </summary>
		public static string RangeSerial { get; } = "Возможный диапазон выбора серийных номеров: {0}-{1}";

		/// <summary>
		/// Three choices for the fault indicator: not applied, a general indicator for the whole
		/// system, or a local one limited to zones and devices bound to this display unit.
		/// </summary>
		public static string NoneFailType { get; } = "Не применяется";

		public static string UseSystemNoneFailType { get; } = "Обобщенный индикатор по системе";

		public static string UseLocalElementNoneFailType { get; } = "Локальный с учетом привязанных зон и устройств к этому БИ";

		public static string NotSet { get; } = "Не задано";

		public static string StopStartState { get; } = "Пуск остановлен";

		public static string FDMSHAIridanName { get; } = "ИПР";

		public static string FDMSHAIridanDescription { get; } = "Извещатель пожарный ручной ИП535-07еа-O";

		public static string RSDSHAIridanName { get; } = "УДП";

		public static string RSDSHAIridanDescription { get; } = "Устройство дистанционного пуска ИП535-07еа-«ПУСК»-O";

		/// <summary>
		/// Lower-case, so it reads correctly when placed inside another sentence rather than at its
		/// start.
		/// </summary>
		public static string Value { get; } = "значение";

		/// <summary>
		/// Two arguments: {0} is the zone and {1} the error text. For example,
		/// string.Format(ZoneHasErrors, 3, EmptyZone) gives "Имеются ошибки в зоне 3, ошибки: В
		/// зоне отсутствуют устройства"; DeviceHasErrors works the same way.
		/// </summary>
		public static string ZoneHasErrors { get; } = "Имеются ошибки в зоне {0}, ошибки: {1}";

		public static string DeviceHasErrors { get; } = "Имеются ошибки у устройства {0}, ошибки: {1}";

		public static string Password { get; } = "Пароль" ;

		/// <summary>
		/// The embedded "\n" breaks the message onto a second line. The four-digit rule appears
		/// here and in PasswordValidationWarning, which must agree.
		/// </summary>
		public static string PasswordValidation { get; } = "Для защиты конфигурации необходимо придумать пароль. \nОн должен содержать 4 цифры.";

		public static string NotRememberPassword { get; } = "Если вы не помните пароль, обратитесь в техподдержку!";

		public static string EnterPassword { get; } = "Введите пароль";

		public static string WeApologize { get; } = "Приносим свои извинения";

		public static string ReporterMessage { get; } = "Конфигуратор столкнулся с неожиданной проблемой. Чтобы помочь нам в ее выяснении и устранении, пожалуйста, обратитесь в техподдержку с данной проблемой.";

		public static string SaveLastChanges { get; } = "Сохранить последние изменения?";

		public static string WrongFormat { get; } = "Не соответствие форматов конфигурации в ПО \"Конфигуратор\" и в блоке (ЦБ, БИиУ).";

		public static string NeedUpdateFormat { get; } = "Обновите информацию о версии ПО блока (ЦБ, БИиУ) через команду \"Получить версию ПО\".";

		public static string PasswordConfig { get; } = "Наличие пароля на конфигурацию";

		public static string BuildLink { get; } = "Построение внешних связей";

		public static string BuildCommonRoom { get; } = "Построение глобальных разделов";

		/// <summary>
		/// Four arguments. {0} is the unit, and {1}{2}{3} are joined with no text between them, so
		/// line breaks or list items come entirely from the arguments before "Продолжить запись?".
		/// </summary>
		public static string PanelNoSupportedSettings { get; } = "Центральный блок {0} не поддерживает данный перечень настроек:{1}{2}{3}Продолжить запись?";

		/// <summary>
		/// Display-unit variant of PanelNoSupportedSettings, with the same four arguments in the
		/// same places.
		/// </summary>
		public static string KeyboardNoSupportedSettings { get; } = "Блок индикации {0} не поддерживает данный перечень настроек:{1}{2}{3}Продолжить запись?";

		/// <summary>
		/// The measured-value texts take one number each. For example, 0,12 gives "Значение
		/// оптической плотности, 0,12 дБ/м".
		/// </summary>
		public static string TemperatureLevel { get; } = "Значение температуры, {0} °C";

		public static string SmokeLevel { get; } = "Значение оптической плотности, {0} дБ/м";

		public static string DustinessLevel { get; } = "Уровень запылённости, {0} %";

		public static string AMKDefect1 { get; } = "Неисправность линии связи с датчиком положения, контакты «Закр.»";

		public static string AMKDefect2 { get; } = "Неисправность линии связи с датчиком положения, контакты «Откр.»";

		public static string AMKDefect3 { get; } = "Неисправность линии связи с кнопкой, контакты «Кн.Зак»";

		public static string AMKDefect4 { get; } = "Неисправность линии связи с кнопкой, контакты «Кн.Отк»";

		/// <summary>
		/// AMKDefect5 to AMKDefect8 cover external power, the control lines, and the two
		/// position-sensor contacts having triggered. The last two texts report sensor activation
		/// rather than a line fault.
		/// </summary>
		public static string AMKDefect5 { get; } = "Неисправность внешнего питания";

		public static string AMKDefect6 { get; } = "Неисправность линий управления";

		public static string AMKDefect7 { get; } = "Сработал датчик положения, контакты «Закр.»";

		public static string AMKDefect8 { get; } = "Сработал датчик положения, контакты «Откр.»";

		/// <summary>
		/// The "%" follows {0} directly with no space, unlike DustinessLevel's " %". For example,
		/// 12 gives "Текущее ослабление сигнала, 12%".
		/// </summary>
		public static string SignalWeakening { get; } = "Текущее ослабление сигнала, {0}%";

		public static string CompensationDustLevel { get; } = "Уровень компенсации/запыленности, {0}%";

		public static string GetAnalogSignal { get; } = "Доп. информация";

		public static string NoAnalogSignal { get; } = "Нет доп. информации";

		public static string GetTextForLoaded { get; } = "Описание элемента";

		public static string GetTextForLoadedConfiguration { get; } = "Описания элементов у ЦБ";

		public static string StopUpdateTextForLoadedConfiguration { get; } = "Остановка запроса";

		public static string SwitchSlowSpeed { get; } = "Переход на медленную скорость записи";

		public static string Number { get; } = "Номер";

		/// <summary>
		/// The "4****" and "5****" register groups are plain text here. They are not used as
		/// numeric values.
		/// </summary>
		public static string ModbusWriteRegister { get; } = "Значение регистров 4****";

		public static string ModbusReadRegister { get; } = "Значение регистров 5****";

		public static string DeviceAndRay { get; } = "Устройства и зоны ПС";

		public static string DeviceAndGroup { get; } = "Устройства и зоны защиты";

		public static string Text { get; } = "Текст";

		public static string LinkLedsCount { get; } = "Кол-во задейст-ых св. индикаторов";

		public static string LinkKeysCount { get; } = "Кол-во задейст-ых кнопок";
		
		public static string TypeEvent { get; } = "Тип события";

		public static string ModbusAddress { get; } = "Адрес мод. IC-MB";

		public static string ShowRegister { get; } = "Показать значения";

		public static string HideRegister { get; } = "Скрыть значения";

		public static string TypeElement { get; } = "Тип";

		/// <summary>
		/// The arguments are used in reverse order. The first argument ({0}) is the shared address
		/// and the second ({1}) is the list of serial numbers, so callers still pass the address
		/// first.
		/// </summary>
		public static string ManyPanelsOneAddress { get; } = "ЦУ с серийными номерами: {1}. Имеют одинаковый адрес {0}";

		public static string AddressRoot { get; } = "Адрес центрального устройства";

		public static string AddressDeviceOrZone { get; } = "Адрес устройства/зоны";

		public static string Update { get; } = "Обновить";

		public static string RootDevice { get; } = "Центр. устро-ва (ЦБ, БИ, IC-MB)";

		public static string RayAndGroup { get; } = "Зона защиты, зона пож. сигнализации";

		public static string Registers { get; } = "Регистры";

		public static string ExportFilter { get; } = "Сохр. шаблон";
		
		public static string ImportFilter { get; } = "Загр. шаблон";
		public static string NoSound { get; } = "Отключить встроенный звуковой оповещатель";
		
		public static string CheckDuplicatePanel { get; } = "Поиск ЦУ с одинаковыми адресами";
		
		public static string NoDuplicatePanel { get; } = "Нет ЦУ с одинаковыми адресами";

		public static string IsSaveDescriptions { get; } = "Сохранить описание?";

		/// <summary>
		/// The device-search counters each take one count and end with "шт.". For example,
		/// string.Format(CountNewDevices, 4) gives "Новые устройства: 4 шт.".
		/// </summary>
		public static string CountDeviceType { get; } = "Количество типов устройств: {0} шт.";

		public static string CountDevices { get; } = "Всего устройств: {0} шт.";

		public static string CountNewDevices { get; } = "Новые устройства: {0} шт.";

		public static string CountLostDevices { get; } = "Потерянные устройства: {0} шт.";

		public static string CountAlreadyAddedDevices { get; } = "Ранее примененные устройства: {0} шт.";

		/// <summary>
		/// The short status labels for the device search (NewDevices, LostDevices,
		/// AlreadyAddedDevices) reuse the words "Не используется", "Нет связи" and "ОК" rather than
		/// the longer counter texts.
		/// </summary>
		public static string NewDevices { get; } = "Не используется";

		public static string LostDevices { get; } = "Нет связи";

		public static string AlreadyAddedDevices { get; } = "ОК";

		public static string ModbusLink { get; } = "Перечень элементов для передачи по Modbus";

		public static string Search { get; } = "Поиск";

		public static string SearchPanels { get; } = "Поиск ЦБ";

		/// <summary>
		/// SensitivityEdit equals this text without the trailing ";", followed by a space and
		/// SensitivityItalicPart without its ";". The three members are separate literals, so a
		/// change to one has to be repeated in the others by hand.
		/// </summary>
		public static string Sensitivity { get; } = "Порог срабатывания, дБ (%);";

		public static string SensitivityEdit { get; } = "Порог срабатывания, дБ (%) (чувствительность)";

		public static string SensitivityItalicPart { get; } = "(чувствительность);";

		/// <summary>
		/// The four sensitivity steps give the dB value and its percentage together in each label.
		/// For example, "3 дБ (50%)".
		/// </summary>
		public static string MinSensitivity { get; } = "3 дБ (50%) - очень низкая";

		public static string MiddleMinSensitivity { get; } = "2,2 дБ (40%) - низкая";

		public static string MiddleMaxSensitivity { get; } = "1,5 дБ (30%) - высокая";

		public static string MaxSensitivity { get; } = "1 дБ (20%) - очень высокая";

		/// <summary>
		/// Label for the dust-compensation speed, with FastSlowComp and SlowSlowComp as its two
		/// choices.
		/// </summary>
		public static string SlowComp { get; } = "Скорость компенсации запыленности";

		public static string FastSlowComp { get; } = "Быстрая компенсация";

		public static string SlowSlowComp { get; } = "Медленная компенсация";

		public static string ExpandAllNodes { get; } = "Раскрыть все узлы";

		public static string CollapseAllNodes { get; } = "Скрыть все узлы";

		/// <summary>
		/// The limit of 2048 selectable elements is written into the text. {0} is the number
		/// currently selected.
		/// </summary>
		public static string ModbusCountElement { get; } = "Выбрано {0} из 2048";

		/// <summary>
		/// Stored as a plain string. Code that turns it into a Uri needs it to stay an absolute
		/// address.
		/// </summary>
		public static string VersionUpdateLink { get; } = "https://melradex.example/updatesInfo.xml";

		/// <summary>
		/// The three choices offered with NewVersionIsAvailable: download, not now, or skip this
		/// version.
		/// </summary>
		public static string UpdateVersion { get; } = "Скачать";

		public static string NoUpdateVersion { get; } = "Не сейчас";

		public static string NoUpdateAndNoAskVersion { get; } = "Пропустить эту версию";

		public static string NewVersionIsAvailable { get; } = "Обновите ПО до последний версии";

		/// <summary>
		/// Ends with a colon, so the version number has to follow it from the caller. NoFirmware at
		/// the end of the class is the text for a unit without firmware.
		/// </summary>
		public static string Firmware { get; } = "Версия встроенного ПО:";

		public static string StartTestEntry { get; } = "Тест индикации ИП";

		public static string StartTestExit { get; } = "Тест выхода";

		public static string StopTest { get; } = "Остановка теста";

		public static string GetDeviceType { get; } = "Типа устройства";

		public static string CollectLogs { get; } = "Логирование";

		/// <summary>
		/// The file name "AnalogSignalLogs.csv" is only display text here. Changing it in this
		/// description does not change the name of any file.
		/// </summary>
		public static string CollectLogsDescription { get; } = "команда, обеспечивающая создание файла \"AnalogSignalLogs.csv\", в который автоматически записываются изменения контролируемого параметра (температуры, оптической плотности, запыленности, положение клапана или задвижки) с соответствующего устройства (ИП, модуля АМК).";

		public static string GetDevicesTypeSystem { get; } = "Типа устройств в ЦБ";

		public static string StopGetDevicesTypeSystem { get; } = "Останов. типа устройств в ЦБ";

		public static string Requests { get; } = "Запросы";

		/// <summary>
		/// The three progress texts end with "..." as literal characters and take no arguments.
		/// </summary>
		public static string ProgressGetText { get; } = "Идёт запрос описания...";

		public static string ProgressGetEvents { get; } = "Идёт сбор событий...";

		public static string ProgressGetDeviceInfo { get; } = "Идёт сбор информации о устройствах...";

		public static string PasswordValidationWarning { get; } = "Пароль 4 цифры";

		public static string ExitValidationForZone { get; } = "Выход с выбранным условием активации не может входить в состав данной зоны защиты";

		public static string EntryValidationForZone { get; } = "Вход с выбранным типом входа не может входить в состав данной зоны защиты";

		public static string AccessKeyAutoInput { get; } = "Автоматическое считывание";

		public static string DeviceSelection { get; } = "Считать ключ";

		public static string NameAccessKeys { get; } = "Название ключа";
		public static string EmptyZone { get; } = "В зоне отсутствуют устройства";

		/// <summary>
		/// For example, string.Format(AccessKeyCount, 2) gives "Ключ 2".
		/// </summary>
		public static string AccessKeyCount { get; } = "Ключ {0}";

		public static string TurnedOffZoneWarning { get; } = "Зона находится в отключенном состоянии";

		public static string PanelTurnedOffZoneWarning { get; } = "Есть отключенные зоны";

		public static string TurnedOffPartitionWarning { get; } = "Раздел находится в отключенном состоянии";

		public static string PanelTurnedOffPartitionWarning { get; } = "Есть отключенные разделы";

		/// <summary>
		/// The one-minute window is stated only in this text. AccessKeyReadingError is the message
		/// shown when no key number was read, and its "\n" puts the question on a second line.
		/// </summary>
		public static string DeviceSelectionDescription { get; } = "Для автоматического считывания уникального номера ключа типа Touch Memory приложите ключ к считывателю устройства. Затем в течении 1 минуты запросить у соответствующего устройства ранее считанный уникальный номер приложенного ключа.";
		
		public static string AccessKeyReadingError { get; } = "Номер ID ключа не был считан \nПовторить?";

		public static string AlgorithmCWarning { get; } = "Нарушен алгоритм “С”. Одно и то же устройство применено в разных зонах ПС";

		/// <summary>
		/// The text ends with a space, which stays part of the value whenever it is shown or joined
		/// to other text.
		/// </summary>
		public static string ConsumptionWarning { get; } = "Возможно превышение тока в линии «ША» ";

		/// <summary>
		/// The subscript characters are literal Unicode symbols. {0} is the computed current in mA,
		/// and "\n" starts the second sentence on a new line.
		/// </summary>
		public static string ConsumptionCheckWarning { get; } = "Возможно превышен I₍ₘₐₓ₎, потребляемый адресными устройствами от адресной линии «ША» (I₍ᵣ₎ = {0} мА ).\nПроведите повторно расчет.";

		public static string Script { get; } = "Сценарий";

		public static string Scripts { get; } = "Сценарии";

		/// <summary>
		/// The report lines each take one argument after a fixed "label: " prefix. For example,
		/// string.Format(ReportPanelAddress, 1) gives "Адрес: 1", and ReportFireZoneAlgorithm takes
		/// an algorithm name such as AlgorithmC's text.
		/// </summary>
		public static string ReportPanelType { get; } = "Центральный блок: {0}";

		public static string ReportPanelAddress { get; } = "Адрес: {0}";

		public static string ReportPanelName { get; } = "Описание: {0}";

		/// <summary>
		/// Two arguments: {0} is the central unit's label and {1} is its address.
		/// </summary>
		public static string ReportPanelNameAddress { get; } = "Центральный блок {0} с адресом {1}";

		public static string ReportFireZoneName { get; } = "Название зоны ПС: {0}";

		public static string ReportFireZoneAddress { get; } = "Адрес зоны ПС: {0}";

		public static string ReportFireZoneAlgorithm { get; } = "Алгоритм: {0}";

		public static string ReportProtectedZoneName { get; } = "Название зоны защиты: {0}";

		public static string ReportProtectedZoneAddress { get; } = "Адрес зоны защиты: {0}";

		public static string ReportProtectedZoneType { get; } = "Тип зоны защиты: {0}";
		/// <summary>
		/// The limit of 255 is fixed in the text after the slash. For example, 300 gives "300/255".
		/// KeyboardTooManyDevicesError uses the same form.
		/// </summary>
		public static string KeyboardTooManyZonesError { get; } = "Превышено возможное количество зон, привязываемых к данному блоку индикации: {0}/255";
		public static string KeyboardTooManyDevicesError { get; } = "Превышено возможное количество устройств, привязываемых к данному блоку индикации: {0}/255";
		
		/// <summary>
		/// The shortcut in parentheses is display text, like the ones in UndoToolTip and
		/// RedoToolTip. Nothing in this class ties it to a key.
		/// </summary>
		public static string SearchButtonTooltip { get; } = "Поиск (Ctrl+F)";
		
		/// <summary>
		/// Ends with a period, unlike most short status texts. Firmware, which ends with a colon,
		/// is the heading under which a version or this text appears.
		/// </summary>
		public static string NoFirmware { get; } = "Нет встроенного ПО.";
	}
}
