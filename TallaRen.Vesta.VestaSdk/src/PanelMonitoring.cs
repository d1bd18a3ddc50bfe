/*
 * Runs a background conversation with a network of panels over an ICommander and turns the answers
 * into object state and queued events. A main loop first runs a handshake, retrying until it
 * succeeds: reset, serial, address, type and version, then the first package. After that it polls
 * for changes, hands each event frame to a second worker, and when idle sends one request chosen
 * by monitoringState. The parser updates Panel, Device and Zone objects and fills three
 * lock-guarded lists that callers drain, while a third worker marks panels that have gone silent.
 * Requests and answers meet through the shared waitResponse flag and per-panel WaitResponse flags:
 * senders set them, the parser clears them, and the loop clears them after a set number of idle
 * passes. InitLoop starts the workers and Dispose cancels them.
 */
using TallaRen.Vesta.VestaSdk.Elements;
using TallaRen.Vesta.VestaSdk.Elements.Helper;
using TallaRen.Vesta.VestaSdk.Elements.State;
using TallaRen.Vesta.VestaSdk.Event;
using TallaRen.Vesta.VestaSdk.Messages;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.Caching;

namespace TallaRen.Vesta.VestaSdk
{
	/// <summary>
	/// One instance serves one connect address. The counters, flags and monitoringState below are
	/// read and written by the loop, the parser and caller threads without a lock. Only the three
	/// result lists, the archive list and the swap of the panels reference are guarded.
	/// </summary>
	internal sealed class PanelMonitoring : IDisposable
	{
		/// <summary>
		/// Type byte that marks a unit as a panel, both in the type/version answer and at byte 6 of
		/// an event frame.
		/// </summary>
		private const byte PanelType = 0x10;
		/// <summary>
		/// BuildConfig puts at most 60 devices or zones in one status request and takes at most 20
		/// from any one panel. GetVersions also splits its serials into chunks of 20.
		/// </summary>
		private const int MaxCountElementInMessage = 60;
		private const int MaxCountElementOnePanel = 20;
		private readonly CancellationTokenSource cancelTokenSource;
		/// <summary>
		/// Replaced under panelsLock, never changed in place, so the loop, the event parser and the
		/// connection check each enumerate a list that no other thread alters.
		/// </summary>
		private List<Elements.Panel> panels;
		private readonly object panelsLock = new object();
		/// <summary>
		/// Holds every unit found, panel or not; lookups are by Serial. CheckDuplicate follows the
		/// NextSerial links between these entries and returns the whole bag.
		/// </summary>
		private readonly ConcurrentBag<Elements.Panel> systems = new ConcurrentBag<Elements.Panel>();
		private readonly ICommander serialCommander;
		private readonly ILogger logger;
		/// <summary>
		/// When false, the idle loop never calls BuildConfig, so no device or zone states are
		/// requested.
		/// </summary>
		private readonly bool isNeedGetStates;
		private Task task;
		/// <summary>
		/// Sequence byte passed by ref to the frame builders and PanelHelper, and incremented
		/// directly where GetVersions and CheckDuplicate build raw frames. InitPanel sets it to 1
		/// before the first package and to 0 after a failed attempt.
		/// </summary>
		private byte evenByteEvents;
		/// <summary>
		/// True while an answer is outstanding. The loop sends nothing new until the parser, a
		/// caller or the loop's pass counter clears it, and callers such as GetVersions spin on it.
		/// </summary>
		private bool waitResponse;
		/// <summary>
		/// maxEventCount is the ring capacity of the panel's event log and lastEvent the newest
		/// index minus one, both taken from a 0xFFFF info answer. lastResponceEvent is the newest
		/// index already requested in live mode, and lastReadEvent is the first index of the last
		/// live batch parsed.
		/// </summary>
		private int maxEventCount;
		private int lastEvent;
		private int lastResponceEvent;
		private int lastReadEvent;
		/// <summary>
		/// Count-limited archive read: the records taken so far and the target. A target of 0
		/// selects the stop-by-date rule in ParseIvent.
		/// </summary>
		private int readEventCount;
		private int needReadEventCount;
		private readonly Elements.Panel mainPanel;
		private readonly object eventsLock = new object();
		private readonly object messagesLock = new object();
		private readonly object archiveMessagesLock = new object();
		private readonly List<(EEventType, Event.Event)> Events = new List<(EEventType, Event.Event)>();
		private readonly List<(EMessageType, Message)> Messages = new List<(EMessageType, Message)>();
		private readonly List<(EMessageType, Message)> ArchiveMessages = new List<(EMessageType, Message)>();
		private readonly byte connectAddress;
		/// <summary>
		/// Carries whole event frames from GetEvents on the loop thread to LoopNewEvent, so parsing
		/// never blocks polling.
		/// </summary>
		private readonly ConcurrentQueue<List<byte>> NewLineEvents = new ConcurrentQueue<List<byte>>();
		/// <summary>
		/// Idle loop passes spent waiting for an answer; set back to 0 whenever a request is sent
		/// or answered.
		/// </summary>
		private int waitResponseCount;
		/// <summary>
		/// Filled by PanelHelper through ref. Most parser cases end the wait once fewer panels are
		/// still waiting than this number.
		/// </summary>
		private int needRequestCount;
		private int readPanelId;
		private DateTime lastDateTime;
		/// <summary>
		/// Archive cursors. lastResponceEventRead is the newest index when the read began and stays
		/// fixed. lastReadEventRead is the first index of the next batch to request, and it moves
		/// backwards round the ring.
		/// </summary>
		private int lastResponceEventRead;
		private int lastReadEventRead;
		/// <summary>
		/// Panel addresses used by the ReadText and ReadType states; each is set back to 0 when its
		/// work is finished or stopped.
		/// </summary>
		private int updateNamePanelAddress;
		private int getDeviceTypePanelAddress;
		/// <summary>
		/// Selects what the loop does on an idle pass. It is written by caller threads, by the
		/// loop, and by the parser when an archive read ends.
		/// </summary>
		private EMonitoringState monitoringState;

		/// <summary>
		/// Only stores its arguments and builds the main Panel object; no I/O happens and no thread
		/// starts until InitLoop.
		/// </summary>
		public PanelMonitoring(ICommander serialCommander, byte address, ILogger logger, bool isNeedGetStates = true)
		{
			this.serialCommander = serialCommander;
			this.logger = logger;
            this.isNeedGetStates = isNeedGetStates;
			panels = new List<Elements.Panel>();
			cancelTokenSource = new CancellationTokenSource();
			mainPanel = new Elements.Panel();
			connectAddress = address;
		}

		/// <summary>
		/// Takes a snapshot and clears the list under the same lock, so each event is handed out
		/// exactly once. If nothing has arrived, the result is an empty list.
		/// </summary>
		internal List<(EEventType, Event.Event)> GetChangeEvents()
		{
			List<(EEventType, Event.Event)> events;
			lock (this.eventsLock)
			{
				events = this.Events.ToList();
				this.Events.Clear();
			}

			return events;
		}

		/// <summary>
		/// Drains live messages the same way. SetTime, AddMessages, CheckNoConnect and the live
		/// event parser all add to this list.
		/// </summary>
		internal List<(EMessageType, Message)> GetMessages()
		{
			List<(EMessageType, Message)> messages;
			lock (this.messagesLock)
			{
				messages = this.Messages.ToList();
				this.Messages.Clear();
			}

			return messages;
		}

		/// <summary>
		/// Drains the records collected by an archive read. GetEventsOffDays calls this itself once
		/// the read ends.
		/// </summary>
		internal List<(EMessageType, Message)> GetArchiveMessages()
		{
			List<(EMessageType, Message)> messages;
			lock (this.archiveMessagesLock)
			{
				messages = this.ArchiveMessages.ToList();
				this.ArchiveMessages.Clear();
			}

			return messages;
		}

		/// <summary>
		/// Starts three workers. Only the main loop gets the token and is kept in task, so Dispose
		/// waits on that one alone. The event parser and the connection checker poll the token
		/// themselves.
		/// </summary>
		internal void InitLoop()
		{
			this.task = Task.Factory.StartNew(this.Loop, this.cancelTokenSource.Token);
			Task.Factory.StartNew(this.CheckNoConnect);
			Task.Factory.StartNew(this.LoopNewEvent);
		}

        public EMonitoringState GetMonitoringState()
        {
            return this.monitoringState;
        }

        /// <summary>
        /// Runs a reset and a serial read on the caller's thread and turns any exception into
        /// false. It does not run the rest of the handshake.
        /// </summary>
        internal bool CheckConnect()
		{
			try
			{
				this.Reset();
				this.GetSerialNumber();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Retries the handshake every 300 ms until one full pass succeeds or cancellation is
		/// requested. A failed pass clears the panels, the systems and every counter, sets
		/// NoConnect, and replaces the pending events with a single NoConnect entry. Because of
		/// that, the list holds one such entry however many attempts fail.
		/// </summary>
		private void InitPanel()
		{
			do
			{
				try
				{
					// The steps must stay in this order. GetAddress, SetAddress and GetTypeVersion
					// all build their commands from the serial that GetSerialNumber stores.
					this.monitoringState = EMonitoringState.Init;
					this.mainPanel.PanelLoading = true;
					this.Reset();
					this.GetSerialNumber();
					this.GetAddress();
					this.SetAddress();
					this.GetTypeVersion();
					// SetFirstPackage sends one package with its own 0x80 byte and then one with
					// this shared value, so the shared counter restarts from 1.
					this.evenByteEvents = 1;
					this.SetFirstPackage();
					this.mainPanel.PanelLoading = false;
					break;
				}
				catch
				{
					lock (this.panelsLock)
						this.panels = new List<Elements.Panel>();
					this.systems.Clear();
					this.evenByteEvents = 0;
					this.waitResponse = false;
					this.maxEventCount = 0;
					this.lastEvent = 0;
					this.lastResponceEvent = 0;
					this.lastReadEvent = 0;
					this.waitResponseCount = 0;
					this.needRequestCount = 0;
					this.lastResponceEventRead = 0;
					this.lastReadEventRead = 0;
					this.mainPanel.ZoneLoaded = false;
					this.mainPanel.DeviceLoaded = false;
					this.mainPanel.Zones.Clear();
					this.mainPanel.Devices.Clear();
					this.monitoringState = EMonitoringState.NoConnect;
					// Pending change events are thrown away so that callers see only that the
					// connection was lost.
					lock (this.eventsLock)
					{
						this.Events.Clear();
						this.Events.Add((EEventType.NoConnect, new Event.Event()));
					}
				}
			}
			while (!this.cancelTokenSource.Token.WaitHandle.WaitOne(300));
		}
		
		/// <summary>
		/// Sends the reset command three times and expects no answer bytes. Over TCPCommander it
		/// pauses 500 ms after each send, so a reset takes at least 1.5 s there.
		/// </summary>
		private void Reset()
		{
			logger.Debug("Start Reset");
			serialCommander.SendAndReceive(CommandHelper.ResetCommand, 0);
			if (serialCommander is TCPCommander)
			{
				Thread.Sleep(500);
			}
			serialCommander.SendAndReceive(CommandHelper.ResetCommand, 0);
			if (serialCommander is TCPCommander)
			{
				Thread.Sleep(500);
			}
			serialCommander.SendAndReceive(CommandHelper.ResetCommand, 0);
			if (serialCommander is TCPCommander)
			{
				Thread.Sleep(500);
			}
			logger.Debug("End Reset");
		}

		/// <summary>
		/// Expects a 5-byte answer. Bytes 1 to 3 give a little-endian 24-bit value, and bits 0 to 2
		/// of byte 4 set bits 7, 15 and 23. For example, bytes 10 20 30 with byte 4 equal to 05
		/// give 0x302010, then 0x302090 from bit 0, then 0xB02090 from bit 2.
		/// </summary>
		private void GetSerialNumber()
		{
            logger.Debug("Start GetSerialNumber");
			var answer = serialCommander.SendAndReceive(CommandHelper.GetSerialCommand, 5);
			mainPanel.Serial = (uint)(answer[1] | answer[2] << 8 | answer[3] << 16);
			if ((answer[4] & 0x01) != 0)
				mainPanel.Serial = mainPanel.Serial | 0x80u;
			if ((answer[4] & 0x02) != 0)
				mainPanel.Serial = mainPanel.Serial | 0x8000u;
			if ((answer[4] & 0x04) != 0)
				mainPanel.Serial = mainPanel.Serial | 0x800000u;
            logger.Debug($"End GetSerialNumber, serial {mainPanel.Serial}");
		}

		/// <summary>
		/// Takes the unit's current address from byte 5 of a 6-byte answer; no other byte is
		/// checked. mainPanel.Address keeps this value even after SetAddress changes the unit's
		/// address.
		/// </summary>
		private void GetAddress()
		{
			logger.Debug("Start GetAddress");
			var sendAnswer = CommandHelper.GetAddressCommand(mainPanel.Serial);
			var answer = serialCommander.SendAndReceive(sendAnswer, 6);
			mainPanel.Address = answer[5];
			logger.Debug($"End GetAddress");
		}

		/// <summary>
		/// Gives connectAddress to the unit with this serial. The 7-byte answer must echo the
		/// command exactly, or WrongAnswer ends this handshake attempt.
		/// </summary>
		private void SetAddress()
		{
			logger.Debug("Start SetAddress");
			var sendAnswer = CommandHelper.SetAddressCommand(mainPanel.Serial, this.connectAddress);
			var answer = serialCommander.SendAndReceive(sendAnswer, 7);
			if (!sendAnswer.SequenceEqual(answer))
				throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
			logger.Debug($"End SetAddress");
		}

		/// <summary>
		/// The first five answer bytes must echo the command; byte 5 is the unit type and byte 6
		/// its version. Only a panel-typed unit joins panels, while every unit joins systems.
		/// </summary>
		private void GetTypeVersion()
		{
			logger.Debug("Start GetTypeVersion");
			var sendAnswer = CommandHelper.GetTypeVersionCommand(mainPanel.Serial);
			var answer = serialCommander.SendAndReceive(sendAnswer, 7);
			if (!sendAnswer.SequenceEqual(answer.Take(5)))
				throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
			mainPanel.IsPanel = answer[5] == PanelType;
			if (mainPanel.IsPanel)
			{
				// Loop can rerun InitPanel after an error without clearing panels, and this check
				// keeps mainPanel from being added a second time.
				if (!this.panels.Contains(mainPanel))
				{
					this.AddPanel(mainPanel);
				}
				mainPanel.LastUpdate = DateTime.Now;
			}
			if (!this.systems.Contains(mainPanel))
			{
				this.systems.Add(mainPanel);
			}
			mainPanel.Version = answer[6];
			logger.Debug("End GetTypeVersion");
		}
		
		/// <summary>
		/// Both sends carry an empty FirstPackage payload. The first uses a local sequence byte, so
		/// any change the builder makes to it never reaches evenByteEvents.
		/// </summary>
		private void SetFirstPackage()
		{
			logger.Debug("Start SetFirstPackage");
			byte sendEvenByteEvents = 0x80;
			var sendData = CommandHelper.SendMessageCommand(ECommand.FirstPackage, new List<byte>(), connectAddress, ref sendEvenByteEvents);
			this.serialCommander.SendCommand(sendData, this.connectAddress);
			var responceData = CommandHelper.SendMessageCommand(ECommand.FirstPackage, new List<byte>(), connectAddress, ref this.evenByteEvents);
			this.serialCommander.SendCommand(responceData, this.connectAddress);
            logger.Debug("End SetFirstPackage");
		}

		/// <summary>
		/// Polls for pending changes with no fixed answer length and logs every answer at Info
		/// level.
		/// </summary>
		private void GetEvents()
		{
			var sendMessageBytes = CommandHelper.GetEventCommand(connectAddress);
			var messageBytes = serialCommander.SendAndReceive(sendMessageBytes);
            logger.Info("Answer events: " + string.Join(" ", messageBytes.Select(it => it.ToString("X"))));
            // A valid frame starts with 128 plus the connect address (133 for address 5) and XORs
            // to 0 over all its bytes, checksum included. An empty answer is rejected before byte
            // 0 is read.
            if (messageBytes.Count == 0 || messageBytes[0] != (byte)(128 + connectAddress) || Helper.GetXor(messageBytes) != 0)
				throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
            // A 6-byte frame carries no records and is dropped.
            if (messageBytes.Count == 6)
				return;
            // Frames are handed to LoopNewEvent through a queue, so they are parsed in the order
            // they arrived.
            this.NewLineEvents.Enqueue(messageBytes);
        }

        /// <summary>
        /// Byte 1 must be 1 and byte 2 is the source panel's address. From byte 5 on, the frame
        /// holds records, each led by a length byte that counts itself. For example, answer[5] = 4
        /// gives a 3-byte record in bytes 6 to 8, and the next length is read at 5 + 3 + 1 = 9. The
        /// loop stops before the last byte, so the checksum is never read as a length.
        /// </summary>
        private void ParseIvent(List<byte> answer)
        {
            if (answer[1] != 1)
                return;
            // If no panel has this address, a frame from the connect address with the panel type
            // at byte 6 is routed to mainPanel. That is needed because mainPanel keeps the address
            // read before SetAddress. Any other nonzero address creates a new panel.
            var panel = panels.FirstOrDefault(item => item.Address == answer[2]);
            if (panel == null && answer[2] != 0)
            {
                if (answer[6] == PanelType && this.connectAddress == answer[2])
                {
                    panel = mainPanel;
                }
                else
                {
                    panel = new Elements.Panel { Address = answer[2] };
                    this.AddPanel(panel);
                }
            }
            // Frames from address 0 that match no known panel are dropped.
            if (panel == null)
                return;
            // Refreshing LastUpdate keeps CheckNoConnect from marking this panel as not connected.
            panel.LastUpdate = DateTime.Now;
            var position = 5;
            do
            {
                var size = answer[position] - 1;
                var data = answer.GetRange(position + 1, size);
                var list = new List<(EEventType, Event.Event, List<Message>)>();
                // Each record is parsed under eventsLock, so CheckNoConnect cannot reset this
                // panel's states in the middle of an update.
                lock (this.eventsLock)
                {
                    // Record types 1, 3 and 5 are unsolicited state reports and leave the waits
                    // alone. Their on-request twins, 2 and 4, also clear the panel's flag and may
                    // end the global wait.
                    switch (data[0])
                    {
                        case 1:
                            logger.Info($"Answer device state panel {panel.Address}");
                            list = DeviceHelper.ParseDeviceState(panel, data, logger);
                            Events.AddRange(list.Select(item => (item.Item1, item.Item2)));
                            break;
                        case 2:
                            logger.Info($"Answer device state on request panel {panel.Address}");
                            list = DeviceHelper.ParseDeviceState(panel, data, logger);
                            Events.AddRange(list.Select(item => (item.Item1, item.Item2)));
                            panel.WaitResponse = false;
                            // The wait ends when fewer panels are waiting than needRequestCount.
                            // With 1 it ends when no panel waits, and with 2 when at most one
                            // still does. With 0 it never ends here, and only the loop's pass
                            // counter ends it.
                            if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                EndWaitResponse();
                            break;
                        case 3:
                            logger.Info($"Answer zone state panel {panel.Address}");
                            list = ZoneHelper.ParseZoneState(panel, data, logger);
                            Events.AddRange(list.Select(item => (item.Item1, item.Item2)));
                            break;
                        case 4:
                            logger.Info($"Answer zone state on request panel {panel.Address}");
                            list = ZoneHelper.ParseZoneState(panel, data, logger);
                            Events.AddRange(list.Select(item => (item.Item1, item.Item2)));
                            panel.WaitResponse = false;
                            if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                EndWaitResponse();
                            break;
                        case 5:
                            logger.Info($"Answer panel state panel {panel.Address}");
                            list = PanelHelper.ParsePanelEvent(panel, data, logger);
                            Events.AddRange(list.Select(item => (item.Item1, item.Item2)));
                            break;
                        case 9:
                            Events.AddRange(DeviceHelper.ParseText(panel, data));
                            panel.WaitResponse = false;
                            if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                EndWaitResponse();
                            break;
                        case 11:
                            Events.AddRange(ZoneHelper.ParseText(panel, data));
                            panel.WaitResponse = false;
                            if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                EndWaitResponse();
                            break;
                        case 21:
                            Events.AddRange(PanelHelper.ParsePanelConfig(panel, data, this.logger));
                            panel.WaitResponse = false;
                            if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                EndWaitResponse();
                            break;
                        case 14:
                            logger.Info($"Answer panel message panel {panel.Address}");
                            Events.AddRange(PanelHelper.ParsePanelMessage(panel, data, logger));
                            panel.WaitResponse = false;
                            if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                EndWaitResponse();
                            break;
                        case 23:
                            // Archive mode. Only frames whose first index equals the cursor are
                            // taken; any other frame leaves the wait open until the parser or the
                            // loop's counter ends it.
                            if (monitoringState == EMonitoringState.ReadEvent)
                            {
                                // An index of 0xFFFF marks the info answer that holds the ring
                                // size and the newest index. The first such answer sets both
                                // archive cursors to that newest index minus one.
                                if (data[1] == 0xFF && data[2] == 0xFF)
                                {
                                    (maxEventCount, lastEvent) = PanelHelper.GetEventInfo(data);
                                    --lastEvent;
                                    if (this.lastResponceEventRead == 0) this.lastResponceEventRead = this.lastReadEventRead = this.lastEvent;
                                    logger.Debug($"LastEvent {this.lastEvent}, MaxEventCount {this.maxEventCount}");
                                    mainPanel.WaitResponse = false;
                                    EndWaitResponse();
                                    break;
                                }
                                // The first index is little-endian; for example, data[1] = 0x10
                                // and data[2] = 0x02 give 528.
                                var firstIndex = data[1] | data[2] << 8;
                                if (firstIndex == this.lastReadEventRead)
                                {
                                    lock (this.archiveMessagesLock)
                                    {
                                        (var messages, var completed) = PanelHelper.ParseMessages(data, this.lastReadEventRead, firstIndex, this.maxEventCount, this.logger);
                                        var  listMessage = messages.ToList();
                                        // Each request returns seven events read backwards; the
                                        // cursor steps back 7 and wraps round the ring, e.g.
                                        // firstIndex 3 with capacity 1000 gives 996.
                                        this.lastReadEventRead = firstIndex - 7 < 0 ? this.maxEventCount + firstIndex - 7 : firstIndex - 7;
                                        // In count mode the last batch is trimmed to fit. For
                                        // example, with a target of 10 and 7 already read, a batch
                                        // of 7 keeps 3, brings the total to 10 and ends the read.
                                        if (this.needReadEventCount != 0)
                                        {
                                            if (this.readEventCount + listMessage.Count > this.needReadEventCount)
                                            {
                                                listMessage = listMessage.GetRange(0, this.needReadEventCount - this.readEventCount);
                                                this.monitoringState = EMonitoringState.Connect;
                                            }
                                            this.readEventCount += listMessage.Count;
                                            this.ArchiveMessages.AddRange(listMessage);
                                        }
                                        else
                                        {
                                            this.ArchiveMessages.AddRange(listMessage);
                                            // In date mode the read ends when the last record
                                            // taken is older than lastDateTime, or when the cursor
                                            // has come round to the index where the read started.
                                            if (this.ArchiveMessages.Last().Item2.DateTime < this.lastDateTime || this.lastResponceEventRead == lastReadEventRead)
                                            {
                                                this.monitoringState = EMonitoringState.Connect;
                                            }
                                        }
                                        // When ParseMessages reports the batch as not completed,
                                        // the read ends whatever the mode. Leaving ReadEvent also
                                        // releases a caller blocked in GetEventsOffDays.
                                        if (!completed)
                                            this.monitoringState = EMonitoringState.Connect;
                                    }
                                    mainPanel.WaitResponse = false;
                                    EndWaitResponse();
                                }
                            }
                            else
                            {
                                logger.Info($"Answer message on request panel {panel.Address}");
                                if (data[1] == 0xFF && data[2] == 0xFF)
                                {
                                    (maxEventCount, lastEvent) = PanelHelper.GetEventInfo(data);
                                    --lastEvent;
                                    if (this.lastReadEvent == 0) this.lastResponceEvent = this.lastReadEvent = this.lastEvent;
                                    logger.Info($"LastEvent {this.lastEvent}, MaxEventCount {maxEventCount} panel {panel.Address}");
                                }
                                else
                                {
                                    var firstIndex = data[1] | data[2] << 8;
                                    lock (this.messagesLock)
                                    {
                                        this.Messages.AddRange(PanelHelper.ParseMessages(data, this.lastReadEvent, firstIndex, maxEventCount, this.logger).Item1);
                                    }
                                    this.lastReadEvent = firstIndex;
                                }
                                panel.WaitResponse = false;
                                if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                    EndWaitResponse();
                            }
                            break;
                        // data[1] selects the subcommand: 6 is unit info, 7 is device information
                        // gathered into the unit, and 9 is the access key. Each branch finds the
                        // unit by the serial in bytes 2 to 4, first among panels and then as
                        // mainPanel. If neither matches, it creates a panel at the frame's source
                        // address.
                        case 16:
                            switch (data[1])
                            {
                                case 6:
                                {
                                    logger.Info($"Answer message on panel info {panel.Address}");
                                    // Same 24-bit little-endian serial layout as bytes 1 to 3 of
                                    // the serial answer, without the high-bit byte.
                                    var serial = (uint)(data[2] | data[3] << 8 | data[4] << 16);
                                    var info = this.panels.FirstOrDefault(item => item.Serial == serial)
                                        ?? (mainPanel.Serial == serial ? this.mainPanel : null);
                                    if (info == null)
                                    {
                                        info = new Elements.Panel { Serial = serial, Address = answer[2] };
                                        this.AddPanel(info);
                                    }
                                    info.Serial = serial;
                                    info.Format = data[7];
                                    info.Version = data[9];
                                    // The next unit's serial, from bytes 11 to 13. CheckDuplicate
                                    // follows these links; 0 ends the chain.
                                    info.NextSerial = (uint)(data[11] | data[12] << 8 | data[13] << 16);
                                    logger.Info($"Current panel info {panel.Address}" +
                                        $"; Serial:{info.Serial}" +
                                        $"; Format:{info.Format}" +
                                        $"; Version:{info.Version}" +
                                        $"; NetSerial:{info.NextSerial}"
                                        );
                                    // A unit joins systems only the first time its serial is seen.
                                    if (systems.FirstOrDefault(it => it.Serial == serial) == null)
                                        systems.Add(info);
                                    panel.WaitResponse = false;
                                    if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                        EndWaitResponse();
                                    break;
                                }
                                case 7:
                                {
                                    var serial = (uint)(data[2] | data[3] << 8 | data[4] << 16);
                                    var info = this.panels.FirstOrDefault(item => item.Serial == serial)
                                        ?? (mainPanel.Serial == serial ? this.mainPanel : null);
                                    if (info == null)
                                    {
                                        info = new Elements.Panel { Serial = serial, Address = answer[2] };
                                        this.AddPanel(info);
                                    }
                                    DeviceHelper.UpdateUnknownDeviceInfo(info, data);
                                    // The wait stays open until info.Memory reaches 1023, so
                                    // further frames of this kind can follow. The wait is then
                                    // ended by clearing waitResponse directly, and the pass
                                    // counter is not reset.
                                    if (info.Memory >= 1023)
                                    {
                                        panel.WaitResponse = false;
                                        this.waitResponse = false;
                                    }
                                    break;
                                }
                                case 9:
                                {
                                    var serial = (uint)(data[2] | data[3] << 8 | data[4] << 16);
                                    var info = this.panels.FirstOrDefault(item => item.Serial == serial)
                                        ?? (mainPanel.Serial == serial ? this.mainPanel : null);
                                    if (info == null)
                                    {
                                        info = new Elements.Panel { Serial = serial, Address = answer[2] };
                                        this.AddPanel(info);
                                    }
                                    // Bytes 5 to 12 are reversed and written as 16 hex digits
                                    // without separators. For example, 01 02 03 04 05 06 07 08
                                    // become "0807060504030201".
                                    var rawData = data.GetRange(5, 8);
                                    rawData.Reverse();
                                    info.AccessKey = BitConverter.ToString(rawData.ToArray()).Replace("-", string.Empty);
                                    panel.WaitResponse = false;
                                    if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                        EndWaitResponse();
                                    break;
                                }
                            }
                            break;

                        // A panel command record goes only into the local list. Its messages reach
                        // Messages through AddMessages after the lock, and nothing is added to
                        // Events.
                        case 12:
                            list.Add(PanelHelper.ParsePanelCommand(panel, data, logger));
                            break;

                        // The analog, firmware, unknown-info and type records end the wait only
                        // when no panel is waiting at all, which is stricter than the
                        // needRequestCount rule. Cases 25 and 31 do not clear the source panel's
                        // own flag.
                        case 25:
                            Events.AddRange(DeviceHelper.UpdateAnalogValue(panel, data));
                            if (this.panels.Count(item => item.WaitResponse) == 0)
                                EndWaitResponse();
                            break;

                        case 29:
                            // Text records of type 29 are parsed against the whole panel list, not
                            // just the source panel.
                            Events.AddRange(PanelHelper.ParseText(this.panels, data));
                            panel.WaitResponse = false;
                            if (this.panels.Count(item => item.WaitResponse) < this.needRequestCount)
                                EndWaitResponse();
                            break;

                        case 31:
                            DeviceHelper.UpdateFirmwareBoardVersionValue(panel, data);
                            if (this.panels.Count(item => item.WaitResponse) == 0)
                                EndWaitResponse();
                            break;

                        case 32:
                            DeviceHelper.UpdateUnknownDeviceInfo(panel, data);
                            panel.WaitResponse = false;
                            if (this.panels.Count(item => item.WaitResponse) == 0)
                                EndWaitResponse();
                            break;

                        case 34:
                            Events.AddRange(DeviceHelper.UpdateDeiceType(panel, data));
                            panel.WaitResponse = false;
                            if (this.panels.Count(item => item.WaitResponse) == 0)
                                EndWaitResponse();
                            break;
                    }
                }
                // Steps past the length byte and the payload to the next record.
                position += size + 1;
                AddMessages(list.SelectMany(item => item.Item3).ToList());
            } while (position < answer.Count - 1);
        }

        /// <summary>
        /// Sends the payload as a PanelCommand without waiting for an answer. It then parses the
        /// same bytes as a type-12 record from a placeholder panel at address 0, so the command
        /// shows up in Messages at once.
        /// </summary>
        internal void SendClientCommand(List<byte> message)
		{
            var sendData = CommandHelper.SendMessageCommand(ECommand.PanelCommand, message, connectAddress, ref this.evenByteEvents);
			this.serialCommander.SendCommand(sendData, this.connectAddress);
            var responceData = new List<byte> { 0x0C };
			responceData.AddRange(message);
			AddMessages(PanelHelper.ParsePanelCommand(new Elements.Panel { Address = 0 }, responceData, this.logger).Item3);
		}

		/// <summary>
		/// Checks up to three times, one second apart, while the panel is missing or still waiting.
		/// It then returns the panel even if it is still busy, or null if it never appeared, so it
		/// blocks for at most about 3 s.
		/// </summary>
		private Elements.Panel WaitPanel(int addressPanel)
		{
			var count = 0;
			while (count < 3 && (this.panels.FirstOrDefault(item => item.Address == addressPanel)?.WaitResponse ?? true))
			{
				Thread.Sleep(1000);
				++count;
			}
			return this.panels.FirstOrDefault(item => item.Address == addressPanel);
		}

		/// <summary>
		/// First waits up to 3 s per serial while the main panel is loading or any serial is not
		/// yet a known panel. It then sends one info request per chunk of 20 serials and blocks
		/// until waitResponse clears. Serials still unknown at the end come back as (serial, 0, 0).
		/// </summary>
		internal IEnumerable<(uint serial, uint version, uint format)> GetVersions(List<uint> serials)
		{
			var count = 0;
			while (count < serials.Count * 3 &&
			       (this.mainPanel.PanelLoading || serials.Any(item => this.panels.FirstOrDefault(it => it.Serial == item) == null)))
			{
				Thread.Sleep(1000);
				++count;
			}
            var versions = new List<(uint serial, uint version, uint format)>();
            serials.Chunk<uint>(MaxCountElementOnePanel).ToList().ForEach(item =>
            {
                // Raw frame header: 128 plus the connect address, then 1, 0, the sequence byte and
                // 0. Each serial adds a 6-byte record made of a length of 6, type 15, three serial
                // bytes and subcommand 8.
                var sendAnswer = new List<byte> { (byte)(128 + this.connectAddress), 0x01, 0x00, this.evenByteEvents, 0x00 };
                foreach (var serial in item)
                {
                    var info = this.panels.FirstOrDefault(it => it.Serial == serial);
                    if (info !=  null)
                    {
                        info.WaitResponse = true;
                    }
                    sendAnswer.AddRange(
                        new List<byte>
                        {
                            6, 15, (byte)serial, (byte)(serial >> 8), (byte)(serial >> 16), 0x08
                });
                }
                // The checksum makes the whole frame XOR to 0, the same rule GetEvents applies to
                // answers.
                sendAnswer.Add(Helper.GetXor(sendAnswer));
                this.evenByteEvents++;
                this.serialCommander.SendCommand(sendAnswer, this.connectAddress);
                this.waitResponse = true;
                while (this.waitResponse)
                    Thread.Sleep(1000);
            });
            // Results keep the order of the input serials; each is looked up again after the
            // requests.
            serials.ForEach(serial =>
            {
                var info = this.panels.FirstOrDefault(item => item.Serial == serial);
                versions.Add(info != null ? (info.Serial, info.Version, info.Format) : (serial, 0, 0));
            });
            return versions;
		}

        /// <summary>
        /// Waits up to 3 s per known panel (at least 3 s) while the panel is missing or busy, and
        /// returns an empty list if it stays unknown. Otherwise it sends the device-information
        /// request and blocks until the parser or the loop's counter clears waitResponse. The
        /// serials are then read out of the panel object.
        /// </summary>
        internal IEnumerable<uint> GetDeviceSerials(uint panelSerial)
		{
			var count = 0;
			while (count < (panels.Count > 1 ? panels.Count * 3 : 3) &&
			       (this.panels.FirstOrDefault(item => item.Serial == panelSerial)?.WaitResponse ?? true))
			{
				Thread.Sleep(1000);
				++count;
			}
			var info = this.panels.FirstOrDefault(item => item.Serial == panelSerial);
			if (info == null)
				return new List<uint>();

			var sendAnswer = CommandHelper.SendMessageCommand(
				(Elements.ECommand)15,
				new List<byte>
				{
					(byte)panelSerial, (byte)(panelSerial >> 8), (byte)(panelSerial >> 16),
					9, 1
				},
				this.connectAddress, ref this.evenByteEvents);
			this.serialCommander.SendCommand(sendAnswer, this.connectAddress);
			// Both flags are set after the send. An answer parsed before this point would be
			// waited on again until the loop's counter ends the wait.
			info.WaitResponse = true;
			this.waitResponse = true;
			while (this.waitResponse)
				Thread.Sleep(1000);
			return DeviceHelper.GetSerials(info);
		}

		/// <summary>
		/// Works like GetDeviceSerials, but with request code 10. The result is read back from
		/// info.AccessKey, which the parser's sub-type 9 branch fills; an unknown panel gives an
		/// empty string.
		/// </summary>
		internal string GetAccessKey(uint panelSerial)
		{
			var count = 0;
			while (count < (panels.Count > 1 ? panels.Count * 3 : 3) &&
			       (this.panels.FirstOrDefault(item => item.Serial == panelSerial)?.WaitResponse ?? true))
			{
				Thread.Sleep(1000);
				++count;
			}
			var info = this.panels.FirstOrDefault(item => item.Serial == panelSerial);
			if (info == null)
				return string.Empty;
			var sendAnswer = CommandHelper.SendMessageCommand(
				(Elements.ECommand)15,
				new List<byte>
				{
					(byte)panelSerial, (byte)(panelSerial >> 8), (byte)(panelSerial >> 16),
					10,
				},
				this.connectAddress, ref this.evenByteEvents);
			this.serialCommander.SendCommand(sendAnswer, this.connectAddress);
			info.WaitResponse = true;
			this.waitResponse = true;
			while (this.waitResponse)
				Thread.Sleep(1000);
			return info.AccessKey;
		}

		/// <summary>
		/// Waits up to 3 s per panel for any pending request, then walks the unit chain from the
		/// main serial. For each unit it requests info, waits until that unit appears in systems,
		/// and moves on to its NextSerial. Any exception is logged and the units found so far are
		/// returned.
		/// </summary>
		internal List<Elements.Panel> CheckDuplicate()
		{
			try
			{
                var countCircle = 0;
                while (countCircle < panels.Count * 3 && waitResponse)
                {
                    Thread.Sleep(1000);
                    ++countCircle;
                }
				var mainSerial = mainPanel.Serial;
				var serial = (uint?)this.mainPanel.Serial;
				do
				{
					var responce = new List<byte> { (byte)(128 + this.connectAddress), 0X01, 0X00, this.evenByteEvents,
						0X00,
						0X06, 0X0F, (byte)serial, (byte)(serial >> 8), (byte)(serial >> 16),
						0X08
					};
					responce.Add(Helper.GetXor(responce));
					this.evenByteEvents++;
					this.logger.Info($"Request for information {serial}");
					this.serialCommander.SendCommand(responce, this.connectAddress);
					this.waitResponse = true;
					this.waitResponseCount = 0;
					// Waiting stops as soon as the unit is in systems, or once waitResponse
					// clears, which includes the loop's counter ending the wait.
					while (this.waitResponse &&
						   (this.systems.FirstOrDefault(it => it.Serial == serial)?.NextSerial) == null)
					{
						Thread.Sleep(1000);
					}
					var system = this.systems.FirstOrDefault(it => it.Serial == serial);
					// A NextSerial of 0 or an unknown unit ends the walk. For example, a chain A
					// to B to A requests A and then B, and stops when B points back to A.
					serial = system?.NextSerial == 0 ? null : system?.NextSerial;
					this.logger.Info($"CurrentSerial {serial}");
					if (serial == null)
						break;
				} while (serial != mainSerial);
			}
			catch (Exception exception)
			{
				this.logger.Exception(exception);
			}

			return this.systems.ToList();
		}
		#region

		/// <summary>
		/// Waits for the panel and returns an empty map if it is unknown. Otherwise it sends
		/// request 26 for one device and blocks until waitResponse clears.
		/// </summary>
		internal Dictionary<EAnalogType, byte> GetAnalogValue(int addressPanel, int addressDevice)
		{
			var panel = WaitPanel(addressPanel);
			if (panel == null)
				return new Dictionary<EAnalogType, byte>();

			var sendAnswer = CommandHelper.SendMessageCommand((Elements.ECommand)26,
				new List<byte> { (byte)addressDevice, (byte)addressPanel }, connectAddress, ref evenByteEvents);
			serialCommander.SendCommand(sendAnswer, this.connectAddress);
			panel.WaitResponse = true;
			// Records which device the pending answer is for.
			panel.WaitResponseAddress = (byte)addressDevice;
			this.waitResponse = true;
			while (this.waitResponse)
				Thread.Sleep(1000);
			// First throws InvalidOperationException if the panel has no device at this address.
			return panel.Devices.First(item => item.Address == (byte)addressDevice).AnalogSignals;
		}

		internal (byte firmware, byte boardVersion) GetFirmwareBoardVersionValue(int addressPanel, int addressDevice)
		{
			var panel = WaitPanel(addressPanel);
			if (panel == null)
				return (0, 0);

			var sendAnswer = CommandHelper.SendMessageCommand((Elements.ECommand)30,
				new List<byte> { (byte)addressDevice, (byte)addressPanel }, connectAddress, ref evenByteEvents);
			serialCommander.SendCommand(sendAnswer, this.connectAddress);
			panel.WaitResponse = true;
			panel.WaitResponseAddress = (byte)addressDevice;
			this.waitResponse = true;
			while (this.waitResponse)
				Thread.Sleep(1000);
			var item = panel.Devices.First(item => item.Address == (byte)addressDevice);
			return (item.Firmware, item.BoardVersion);
		}

        /// <summary>
        /// Like the two methods after it, this only sends a request through SendCommand and does
        /// not wait for the answer.
        /// </summary>
        public void UpdateNameDevice(int addressPanel, int addressDevice)
        {
            this.SendCommand(addressPanel, ECommand.GetDeviceText,
				new List<byte> { (byte)addressDevice, (byte)addressPanel });
        }

        public void GetDeviceType(int addressPanel, int addressDevice)
        {
            this.SendCommand(addressPanel, ECommand.GetDeviceType,
                new List<byte> { (byte)addressDevice, (byte)addressPanel });
        }

        public void UpdateNameZone(int addressPanel, int addressZone)
        {
            this.SendCommand(addressPanel, ECommand.GetZoneText,
                new List<byte> { (byte)addressZone, (byte)addressPanel });
        }

        /// <summary>
        /// The second byte is the address of the first panel whose serial passes IsHasEvent; First
        /// throws if there is none.
        /// </summary>
        public void UpdateNamePanel(int addressPanel)
        {
            this.SendCommand(addressPanel, (Elements.ECommand)28,
                new List<byte> { (byte)addressPanel, this.panels.First(i => IsHasEvent(i.Serial)).Address });
        }

        /// <summary>
        /// Silently does nothing if WaitPanel finds no panel. It marks only the panel as busy, not
        /// waitResponse, so the loop keeps sending requests meanwhile.
        /// </summary>
        private void SendCommand(int panelAddress, Elements.ECommand commandType, List<byte> message)
        {
            var panel = WaitPanel(panelAddress);
            if (panel == null)
                return;

            var sendAnswer = CommandHelper.SendMessageCommand(commandType, message, connectAddress,
                ref evenByteEvents);
            serialCommander.SendCommand(sendAnswer, connectAddress);
            panel.WaitResponse = true;
        }

        /// <summary>
        /// These four methods only switch state or clear the target address; the loop picks up the
        /// change on its next idle pass.
        /// </summary>
        public void UpdateElementsName(int panelAddress)
        {
            monitoringState = EMonitoringState.ReadText;
            updateNamePanelAddress = panelAddress;
        }

        public void StartCollectDeviceType(int panelAddress)
		{
            monitoringState = EMonitoringState.ReadType;
            getDeviceTypePanelAddress = panelAddress;
		}

        public void StopUpdateElementName()
        {
            monitoringState = EMonitoringState.Connect;
            updateNamePanelAddress = 0;
        }

        public void StopLoadDeviceType()
        {
            monitoringState = EMonitoringState.Connect;
            getDeviceTypePanelAddress = 0;
        }
        #endregion

		/// <summary>
		/// Sends the new time and queues a system time-change message.
		/// </summary>
		internal void SetTime(DateTime dateTime)
		{
			List<byte> list = new List<byte>();
			list.AddRange(Helper.GetDateTimeInBytes(dateTime));
			var sendAnswer = CommandHelper.SendMessageCommand(ECommand.SetTime, list, connectAddress, ref evenByteEvents);
			serialCommander.SendCommand(sendAnswer, connectAddress);
			
			var cachName = $@"RealtimeEvents_{mainPanel.Serial}";

			// Removing the throttle key lets GetPanelEvents ask for the newest event number on its
			// next pass instead of waiting for the key to expire.
			if (MemoryCache.Default.Contains(cachName))
			{
				MemoryCache.Default.Remove(cachName);
			}

            lock (this.messagesLock)
            {
                this.Messages.Add((EMessageType.EvSystemChange,
                    new SystemMessage(DateTime.Now, 0, ESystemMessageType.EvsysTimeChange, string.Empty)));   
            }
		}

		/// <summary>
		/// Sorts each message by its runtime type into one of four message kinds; other types are
		/// dropped.
		/// </summary>
		private void AddMessages(List<Message> messages)
		{
			lock (this.messagesLock)
			{
				messages.ForEach(item =>
				{
					switch (item)
					{
					case DeviceMessage d:
						this.Messages.Add((EMessageType.EvDeviceChange, d));
						break;
					case ZoneMessage z:
						this.Messages.Add((EMessageType.EvZoneChange, z));
						break;
					case SystemMessage s:
						this.Messages.Add((EMessageType.EvSystemChange, s));
						break;
					case PanelMessage s:
						this.Messages.Add((EMessageType.EvPanelChange, s));
						break;
					}
				});
			}
		}

		/// <summary>
		/// Cancels all three workers but waits only for the main loop. CheckNoConnect notices the
		/// cancellation only after its first 30-second sleep has ended.
		/// </summary>
		public void Dispose()
		{
			this.cancelTokenSource.Cancel();
			try
			{
				this.task?.Wait();
			}
			catch (ObjectDisposedException)
			{
			}
			catch (AggregateException)
			{
				// A loop cancelled before it started ends as a cancelled task.
			}

			this.task?.Dispose();
		}

		/// <summary>
		/// Sends at most one request per call, in this order: device and zone lists, then device
		/// states, then zone states. Each send sets waitResponse through ref and resets the pass
		/// counter.
		/// </summary>
		private void BuildConfig()
		{
			// Panels whose devices and zones are all loaded with a known state get PanelLoading
			// set, which keeps them out of connectedPanels below. CheckNoConnect clears the flag
			// again when a panel drops out.
			this.panels.Where(item => !item.PanelLoading && item.DeviceLoaded &&
			                          item.Devices.All(it => it.State != null) && item.ZoneLoaded &&
			                          item.Zones.All(it => it.State != null)).ToList()
				.ForEach(item => item.PanelLoading = true);
			var connectedPanels = this.panels
				.Where(item => item != null && !item.WaitResponse && !item.PanelLoading && !item.States.HasFlag(EPanelState.NotConnect))
				.ToList();
			// When nothing is left to load, the state becomes Connect if any panels exist; with no
			// panels the state stays as it was.
			if (!connectedPanels.Any())
			{
				if (this.panels.Any())
				{
					this.monitoringState = EMonitoringState.Connect;
				}

				return;
			}
            // The state stays Init while loading work remains.
            this.monitoringState = EMonitoringState.Init;
			var notLoadedConfigPanels = connectedPanels.Where(item => !item.DeviceLoaded || !item.ZoneLoaded).ToList();
			// Panels still missing their device or zone list get a configuration request before
			// any state is asked for.
			if (notLoadedConfigPanels.Any())
			{
				PanelHelper.GetConfig(notLoadedConfigPanels, connectAddress, serialCommander, ref evenByteEvents,
					ref waitResponse, ref needRequestCount);
				waitResponseCount = 0;
				return;
			}

			// Picks unknown devices panel by panel. For example, two panels with 50 and 5 unknown
			// devices give 20 and 5, for 25 in total. The loop stops when the panels run out, and
			// the other 30 are left for later calls.
			var noLoadedDevice = connectedPanels.SelectMany(item => item.Devices.Where(it => it.State == null)).ToList();
			if (noLoadedDevice.Any())
			{
				var selectedDevice = new List<Device>();
				var countArr = 0;
				var countPan = 0;
				do
				{
					if (countPan > connectedPanels.Count - 1)
						break;
					// The share from each panel is the smaller of 20 and the room left under 60.
					var countInPan = MaxCountElementInMessage - countArr > MaxCountElementOnePanel
						? MaxCountElementOnePanel
						: MaxCountElementInMessage - countArr;
					var items = connectedPanels[countPan].Devices
						.Where(item => item.State == null && noLoadedDevice.Contains(item)).Take(countInPan).ToList();
					items.ForEach(item => noLoadedDevice.Remove(item));
					selectedDevice.AddRange(items);
					countArr += items.Count;
					++countPan;
				} while (countArr < MaxCountElementInMessage && noLoadedDevice.Count != 0);

				// Only the panels that own a selected device are passed on with the request.
				var pans = selectedDevice.Select(it => it.PanelAddress).Distinct().ToList();
				this.logger.Info("Get Statuses device "+ string.Join(", ", selectedDevice.Select(item => $"{item.PanelAddress}.{item.Address}")));
				PanelHelper.GetStatusesDevices(selectedDevice, connectAddress,
					this.panels.Where(item => pans.Contains(item.Address)).ToList(), serialCommander,
					ref evenByteEvents, ref waitResponse, ref needRequestCount);
				waitResponseCount = 0;
				return;
			}

			// Zone states are requested only once no connected panel has a device with an unknown
			// state; batching follows the same rules.
			var noLoadedZone = connectedPanels.SelectMany(item => item.Zones.Where(it => it.State == null)).ToList();
			if (!noLoadedZone.Any())
				return;

			var selectedZone = new List<Zone>();
			var countArrZone = 0;
			var countPanZone = 0;
			do
			{
				if (countPanZone > connectedPanels.Count - 1)
					break;
				var countInPan = MaxCountElementInMessage - countArrZone > MaxCountElementOnePanel
					? MaxCountElementOnePanel
					: MaxCountElementInMessage - countArrZone;
				var items = connectedPanels[countPanZone].Zones
					.Where(item => item.State == null && noLoadedZone.Contains(item)).Take(countInPan)
					.ToList();
				items.ForEach(item => noLoadedZone.Remove(item));
				selectedZone.AddRange(items);
				countArrZone += items.Count;
				++countPanZone;
			} while (countArrZone < MaxCountElementInMessage && noLoadedZone.Count != 0);

			var pansZone = selectedZone.Select(it => it.PanelAddress).Distinct().ToList();
			this.logger.Info("Get Statuses zone " + string.Join(", ", selectedZone.Select(item => $"{item.PanelAddress}.{item.Address}")));
			PanelHelper.GetStatusesZones(selectedZone, connectAddress,
				this.panels.Where(item => pansZone.Contains(item.Address)).ToList(), serialCommander,
				ref evenByteEvents, ref waitResponse, ref needRequestCount);
			waitResponseCount = 0;
		}

		/// <summary>
		/// Requests names for 5 devices at a time, then for 5 zones at a time, then returns to
		/// Connect. If the target panel is unknown, it returns without changing state, so the state
		/// stays ReadText.
		/// </summary>
		private void UpdateName()
		{
			var panel = this.panels.FirstOrDefault(item => item.Address == this.updateNamePanelAddress);
			if (panel == null)
				return;
			var notLoadedName = panel.Devices.Where(it => string.IsNullOrEmpty(it.TextForLoaded)).ToList();
			if (notLoadedName != null && notLoadedName.Any())
			{
				PanelHelper.UpdateNameDevices(notLoadedName.Take(5).ToList(), connectAddress, panel, serialCommander,
					ref evenByteEvents, ref waitResponse, ref needRequestCount);
				return;
			}

			var notLoadedNameZone = panel.Zones.Where(it => string.IsNullOrEmpty(it.TextForLoaded)).ToList();
			if (notLoadedNameZone != null && notLoadedNameZone.Any())
			{
				PanelHelper.UpdateNameZones(notLoadedNameZone.Take(5).ToList(), connectAddress, panel, serialCommander,
					ref evenByteEvents, ref waitResponse, ref needRequestCount);
				return;
			}

            monitoringState = EMonitoringState.Connect;
            updateNamePanelAddress = 0;
        }

        /// <summary>
        /// Requests the type for 12 devices at a time while any device's type is still None, then
        /// returns to Connect.
        /// </summary>
        private void UpdateType()
		{
            var panel = this.panels.FirstOrDefault(item => item.Address == getDeviceTypePanelAddress);
            if (panel == null)
                return;

            var newType = panel.Devices.Where(it => it.DeviceType == EPollerDeviceType.None).ToList();
            if (newType != null && newType.Any())
            {
                PanelHelper.UpdateTypeDevices(newType.Take(12).ToList(), connectAddress, panel, serialCommander,
                    ref evenByteEvents, ref waitResponse, ref needRequestCount);
                return;
            }

            monitoringState = EMonitoringState.Connect;
            getDeviceTypePanelAddress = 0;
        }
		 
		/// <summary>
		/// Each request expects a 3-byte acknowledgement. A mismatch throws, and Loop then logs it
		/// and reruns the whole handshake.
		/// </summary>
		private void GetPanelEvents()
		{
			if (this.monitoringState == EMonitoringState.ReadEvent)
			{
				// The first archive request asks for the info record at index 0xFFFF, which gives
				// the ring size and the newest index.
				if (this.lastResponceEventRead == 0)
				{
					List<byte> requestData = new List<byte> { (byte)this.readPanelId, 0xFF, 0xFF };
					List<byte> responce = CommandHelper.SendMessageCommand(ECommand.GetEvent, requestData, connectAddress, ref evenByteEvents);
					if (!serialCommander.SendAndReceive(responce, 3).SequenceEqual(CommandHelper.PackageResponse(connectAddress)))
						throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
					mainPanel.WaitResponse = true;
					waitResponse = true;
					waitResponseCount = 0;
					return;
				}
				// The cursor is sent as a low byte and then a high byte; the answer holds the
				// seven events ending at that index.
				var varData = new List<byte> { (byte)readPanelId, (byte)this.lastReadEventRead, (byte)(this.lastReadEventRead >> 8) };
				var sendMessage = CommandHelper.SendMessageCommand(ECommand.GetEvent, varData, connectAddress,
					ref evenByteEvents);
				if (!serialCommander.SendAndReceive(sendMessage, 3)
					.SequenceEqual(CommandHelper.PackageResponse(connectAddress)))
					throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
				mainPanel.WaitResponse = true;
				waitResponse = true;
				waitResponseCount = 0;
                Console.WriteLine($"Get event index {lastReadEventRead - 6}-{this.lastReadEventRead}");
				return;
			}
			// Live catch-up: while events newer than the last requested one exist, the next index
			// comes from Helper.CalcEvent. Only mainPanel is marked as waiting here; waitResponse
			// is not set.
			if (this.lastResponceEvent < this.lastEvent)
			{
				this.lastResponceEvent = Helper.CalcEvent(this.lastResponceEvent, this.lastEvent);
				List<byte> varData = new List<byte>
				{
					mainPanel.IsPanel
					? connectAddress
					: this.panels.First(item => IsHasEvent(item.Serial)).Address,
					(byte)this.lastResponceEvent, (byte)(this.lastResponceEvent >> 8)
				};
				List<byte> sendMessage = CommandHelper.SendMessageCommand(ECommand.GetEvent, varData, connectAddress, ref evenByteEvents);
				if (!serialCommander.SendAndReceive(sendMessage, 3)
					.SequenceEqual(CommandHelper.PackageResponse(connectAddress)))
					throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
				mainPanel.WaitResponse = true;
				return;
			}
			// Limits newest-number queries to one per 5 s, or one per 4 s per panel when panels
			// exist; three panels give 12 s. The key is added before the check below, so the limit
			// also applies when nothing is sent.
			if (MemoryCache.Default.Contains($"RealtimeEvents_{mainPanel.Serial}"))
			{
				return;
			}
			MemoryCache.Default.Add($"RealtimeEvents_{mainPanel.Serial}", string.Empty,
				DateTime.Now + TimeSpan.FromSeconds(this.panels.Count == 0 ? 5 : this.panels.Count * 4));
			// If neither the main unit nor any panel has an event log, there is nothing to query.
			if (!mainPanel.IsPanel &&
				!this.panels.Any(item => IsHasEvent(item.Serial)))
			{
				return;
			}
			var address = mainPanel.IsPanel
				? connectAddress
				: this.panels.First(item => IsHasEvent(item.Serial)).Address;
			logger.Info($"Get last event number panel address {address}");
			var data = new List<byte> { address, 0xFF, 0xFF };
			var message = CommandHelper.SendMessageCommand(ECommand.GetEvent, data, connectAddress, ref evenByteEvents);
			if (!this.serialCommander.SendAndReceive(message, 3)
				.SequenceEqual(CommandHelper.PackageResponse(connectAddress)))
				throw new SdkException(SdkException.ErrorTypes.WrongAnswer);
			mainPanel.WaitResponse = true;
		}

		/// <summary>
		/// Reads the panel's archive back to midnight days days ago; for example, 0 means today at
		/// 00:00. It blocks on the caller's thread until the parser, StopLoadEvent or a failed
		/// handshake moves the state away from ReadEvent.
		/// </summary>
		public List<(EMessageType, Message)> GetEventsOffDays(int panelId, int days)
		{
			monitoringState = EMonitoringState.ReadEvent;
			readPanelId = panelId;
            this.lastDateTime = DateTime.Now.Date.AddDays(-days);
			readEventCount = 0;
			needReadEventCount = 0;
            lastReadEventRead = 0;
			lastResponceEventRead = 0;
			// Blocks until the archive read ends, then returns the archive records it read.
			while (monitoringState == EMonitoringState.ReadEvent)
			{
				Thread.Sleep(1000);
			}
            return this.GetArchiveMessages();
		}

		/// <summary>
		/// Starts a by-date archive read without blocking; the results are collected through
		/// GetArchiveMessages.
		/// </summary>
		public void StartLoadEvent(int panelId, DateTime dateTime)
		{
			monitoringState = EMonitoringState.ReadEvent;
			readPanelId = panelId;
			lastDateTime = dateTime;
			readEventCount = 0;
			needReadEventCount = 0;
			lastReadEventRead = 0;
			lastResponceEventRead = 0;
		}
		
        /// <summary>
        /// Starts a read that ends after countEvent records; lastDateTime is left unchanged.
        /// </summary>
        public void StartLoadEvent(int panelId, int countEvent)
		{
            monitoringState = EMonitoringState.ReadEvent;
            readPanelId = panelId;
            readEventCount = 0;
            needReadEventCount = countEvent;
            lastReadEventRead = 0;
            lastResponceEventRead = 0;
		}

        /// <summary>
        /// Ends any archive read, name load or type load by returning to Connect.
        /// </summary>
        public void StopLoadEvent()
		{
            monitoringState = EMonitoringState.Connect;
        }

        #region private function

        /// <summary>
        /// Serials from 10,300,000 upward count as units with an event log.
        /// </summary>
        private static bool IsHasEvent(uint serial)
        {
            return serial >= 10_300_000;
		}

		/// <summary>
		/// Copies the list before adding, so a thread enumerating the old list never sees it
		/// change.
		/// </summary>
		private void AddPanel(Elements.Panel panel)
		{
			lock (this.panelsLock)
				this.panels = new List<Elements.Panel>(this.panels) { panel };
		}

		/// <summary>
		/// Per-panel WaitResponse flags are left as they are.
		/// </summary>
		private void EndWaitResponse()
		{
			waitResponse = false;
			waitResponseCount = 0;
		}

		/// <summary>
		/// The outer loop reruns the handshake 300 ms after any exception. Each inner pass checks
		/// for changes first, so incoming data always comes before new requests.
		/// </summary>
		private void Loop()
		{
			while (!this.cancelTokenSource.Token.WaitHandle.WaitOne(300))
			{
				try
				{
					this.InitPanel();
					while (!this.cancelTokenSource.Token.IsCancellationRequested)
					{
						// No sleep occurs in the inner loop, so one pass lasts as long as this
						// round trip.
						if (CommandHelper.IfChanges(serialCommander, connectAddress))
						{
                            this.GetEvents();
                        }
						else
						{
							if (this.waitResponse)
							{
								// The wait is counted in passes, not in time: 50 per panel, or 300
								// with one panel or none. For example, 4 panels give 200 passes.
								// When the limit is reached, the global flag and every panel's
								// flag are cleared.
								if (waitResponseCount == (panels.Count > 1 ? panels.Count * 50 : 300))
								{
									EndWaitResponse();
                                    panels.ForEach(item => item.WaitResponse = false);
								}
								else
								{
									waitResponseCount++;
								}
							}
							else
							{
								waitResponseCount = 0;
                            // Only one kind of work runs per idle pass, and the state picks which.
                            switch (monitoringState)
                            {
                                case EMonitoringState.ReadEvent:
                                    GetPanelEvents();
                                    break;
                                case EMonitoringState.ReadText:
                                    UpdateName();
                                    break;
                                case EMonitoringState.ReadType:
                                    UpdateType();
                                    break;
                                default:
                                    if (isNeedGetStates)
                                        BuildConfig();
                                    break;
                            }
							}
						}
					}
				}
				catch (Exception exception)
				{
                    logger.Exception(exception);
                }
			}
		}

		/// <summary>
		/// Parses queued frames one at a time and sleeps 100 ms when the queue is empty. A frame
		/// that throws is logged and dropped.
		/// </summary>
		private void LoopNewEvent()
		{
			while (!this.cancelTokenSource.IsCancellationRequested)
			{
				try
				{
                    if (this.NewLineEvents.Any())
                    {
                        // TryDequeue can still fail if the queue emptied after the Any check.
                        if(this.NewLineEvents.TryDequeue(out var data))
                            this.ParseIvent(data);
                    }
                    else
                        Task.Delay(100).Wait();
				}
				catch (Exception exception)
				{
					this.logger.Exception(exception);
				}
			}
		}

		/// <summary>
		/// After 30 s of grace, checks every 10 s for panels not heard from in over 120 s. Each
		/// such panel becomes NotConnect, and a panel event, a panel message and device and zone
		/// events are queued, with every state set back to null.
		/// </summary>
		private void CheckNoConnect()
		{
			Thread.Sleep( 30//sec.
				* 1000);//milsec.
			while (!this.cancelTokenSource.Token.WaitHandle.WaitOne(10//sec.
				* 1000))//milsec.
			{
				try
				{
					panels.ForEach(item =>
					{
						// A panel already marked NotConnect is skipped, so each drop is reported
						// only once.
						if ((DateTime.Now - item.LastUpdate).TotalSeconds <= 120 || item.States.HasFlag(EPanelState.NotConnect))
							return;
						// Clearing PanelLoading and nulling the states makes BuildConfig ask for
						// them again once the panel answers.
						item.PanelLoading = false;
						item.States = EPanelState.NotConnect;
						lock (this.eventsLock)
						{
							Events.Add((EEventType.Panel, new PanelEvent { Address = item.Address, NewStates = EPanelState.NotConnect, Serial = item.Serial }));
                            lock (this.messagesLock)
                            {
                                this.Messages.Add((EMessageType.EvPanelChange, new PanelMessage(DateTime.Now, item.Address, 1)));
                            }

                            // As in ParseIvent, messagesLock is only ever taken inside eventsLock,
                            // never the other way round.
                            item.Devices.ForEach(it =>
							{
                                this.Events.Add((EEventType.Device, new DeviceEvent() { DeviceAddress = it.Address, NewState = null, OldState = it.State, PanelAddress = item.Address }));
                                it.State = null;
							});
							item.Zones.ForEach(it =>
							{
                                this.Events.Add((EEventType.Zone, new ZoneEvent() { ZoneAddress = it.Address, NewState = null, OldState = it.State, PanelAddress = item.Address }));
                                it.State = null;
							});
						}
					});
				}
				catch (Exception exception)
				{
					this.logger.Exception(exception);
				}
			}
		}
		#endregion
	}
}
