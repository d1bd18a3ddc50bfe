// Stand-in for a fire-alarm panel, which can't be had here. It speaks the panel's link protocol
// (as the SDK in TallaRen.Vesta.VestaSdk uses it) over TCP on 127.0.0.1, and over a serial line
// when bridged to a pty with socat. It holds a small panel of its own (zones, devices with states,
// cp1251 names, serials, versions, access key, clock, an event archive ring), acknowledges requests
// and applies the commands it receives to that state; every answer is computed from that state.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PanelStandIn;

public sealed class StandInDevice
{
    public byte Address { get; init; }
    public byte Zone { get; init; }
    /// <summary>Status byte as on the wire: state in the low 5 bits, flags in the top 3.</summary>
    public byte Status { get; set; }
    public byte Type { get; init; }
    public uint Serial { get; init; }
    public byte Board { get; init; }
    public byte Firmware { get; init; }
    public string Name { get; init; } = string.Empty;
    /// <summary>Analog channel code to value.</summary>
    public Dictionary<byte, byte> Analog { get; } = new();
}

public sealed class StandInZone
{
    public byte Address { get; init; }
    /// <summary>Status byte as on the wire: state in the low 5 bits, defect in bit 7.</summary>
    public byte Status { get; set; }
    public string Name { get; init; } = string.Empty;
}

public sealed class StandInPanel : IDisposable
{
    // Wire codes, matching the SDK's enums.
    public const byte DeviceOk = 0, DeviceExitActive = 9, DeviceExitOff = 10, DeviceBlock = 12, DeviceFireIp = 15, DeviceAlarm = 16;
    public const byte ZoneOk = 0, ZoneAutoOff = 1, ZoneAutoOn = 2, ZoneAttention = 3, ZoneAlarm = 4, ZonePause = 6, ZoneDelay = 7, ZoneStarted = 9, ZoneBlocked = 10;
    public const ushort FlagFire = 0x0001, FlagAtten = 0x0010;
    private const byte RecordSystem = 1, RecordDevice = 2, RecordZone = 6;
    private const int MaxFrame = 131;

    private readonly object sync = new();
    private readonly TcpListener listener;
    private readonly List<byte[]> pending = new();
    private readonly byte[][] archive;
    private readonly CancellationTokenSource cts = new();
    private readonly List<TcpClient> clients = new();
    private TimeSpan clockOffset;
    private int nextSlot;
    private ushort panelFlags;

    public StandInPanel(int port = 0, int archiveCapacity = 256, int archiveHistory = 20)
    {
        this.listener = new TcpListener(IPAddress.Loopback, port);
        this.archive = new byte[archiveCapacity][];
        for (var i = 0; i < archiveCapacity; i++)
            this.archive[i] = new byte[16];

        for (byte z = 1; z <= 3; z++)
            this.Zones.Add(new StandInZone { Address = z, Name = $"Зона {z} " + new[] { "Коридор", "Склад", "Офис" }[z - 1] });
        for (byte d = 1; d <= 6; d++)
        {
            var device = new StandInDevice
            {
                Address = d, Zone = (byte)((d - 1) / 2 + 1), Type = (byte)(6 + d), Serial = ModuleInputSerial(d),
                Board = 2, Firmware = (byte)(6 + d), Name = $"Извещатель {d}", Status = d == 4 ? (byte)0x80 : DeviceOk
            };
            device.Analog[1] = (byte)(20 + d);
            device.Analog[2] = (byte)(30 + d);
            this.Devices.Add(device);
        }

        // An older history, one zone report a minute, numbered by the zone byte.
        var start = DateTime.Now.AddMinutes(-archiveHistory);
        for (var i = 0; i < archiveHistory; i++)
            this.WriteRecord(start.AddMinutes(i), RecordZone, r => { r[8] = (byte)(i + 1); r[12] = ZoneOk; });
    }

    public uint Serial { get; } = 10300123;
    public byte Address { get; private set; } = 0x3F;
    public byte Version { get; } = 42;
    public byte Format { get; } = 3;
    public string Name { get; } = "Прибор 1";
    public ulong AccessKey { get; } = 0x8877665544332211;
    public List<StandInZone> Zones { get; } = new();
    public List<StandInDevice> Devices { get; } = new();
    public int Port => ((IPEndPoint)this.listener.LocalEndpoint).Port;
    public DateTime Clock => DateTime.Now + this.clockOffset;
    public int ArchiveCapacity => this.archive.Length;
    /// <summary>Number of the next events frames sent with one payload bit flipped (checksum left as it was).</summary>
    public int CorruptEventFrames { get; set; }
    /// <summary>Panel commands received, as [code, element, panel].</summary>
    public List<byte[]> Commands { get; } = new();
    public bool NotificationsDisabled { get; private set; }

    public void Start()
    {
        this.listener.Start();
        Task.Run(this.AcceptLoop);
        // A panel reports its state now and then; the SDK counts a panel silent for 120 s as lost.
        Task.Run(async () =>
        {
            while (!this.cts.IsCancellationRequested)
            {
                try { await Task.Delay(30_000, this.cts.Token); } catch (OperationCanceledException) { return; }
                lock (this.sync) this.pending.Add(this.PanelStateBlock());
            }
        });
    }

    public void Dispose()
    {
        this.cts.Cancel();
        this.listener.Stop();
        lock (this.clients)
            this.clients.ForEach(c => c.Dispose());
    }

    /// <summary>The panel itself changes a device (e.g. a detector goes to alarm).</summary>
    public void SetDeviceStatus(byte address, byte status)
    {
        lock (this.sync)
        {
            var device = this.Devices.First(d => d.Address == address);
            device.Status = status;
            this.DeviceChanged(device);
            this.pending.Add(this.PanelStateBlock());
        }
    }

    /// <summary>The panel itself changes a zone.</summary>
    public void SetZoneStatus(byte address, byte status)
    {
        lock (this.sync)
        {
            var zone = this.Zones.First(z => z.Address == address);
            zone.Status = status;
            this.ZoneChanged(zone);
            this.pending.Add(this.PanelStateBlock());
        }
    }

    public StandInDevice Device(byte address) { lock (this.sync) return this.Devices.First(d => d.Address == address); }

    public StandInZone Zone(byte address) { lock (this.sync) return this.Zones.First(z => z.Address == address); }

    /// <summary>Archive records from the newest back, as (time, record type, element).</summary>
    public List<(DateTime Time, byte Type, byte Element)> ArchiveNewest(int count)
    {
        lock (this.sync)
        {
            return Enumerable.Range(1, count).Select(i => this.archive[(this.nextSlot - i + this.archive.Length * 2) % this.archive.Length])
                .Select(r => (DecodeTime(r), r[4], r[8])).ToList();
        }
    }

    private async Task AcceptLoop()
    {
        while (!this.cts.IsCancellationRequested)
        {
            TcpClient client;
            try { client = await this.listener.AcceptTcpClientAsync(this.cts.Token); }
            catch { return; }
            lock (this.clients) this.clients.Add(client);
            _ = Task.Run(() => this.Serve(client));
        }
    }

    private void Serve(TcpClient client)
    {
        var socket = client.Client;
        byte[]? lastEvents = null;
        try
        {
            while (!this.cts.IsCancellationRequested)
            {
                var frame = ReadFrame(socket);
                if (frame == null)
                    return;
                byte[]? reply;
                lock (this.sync)
                {
                    var isEvents = frame.Count == 3 && frame[0] > 0x80 && frame[1] == 0x06;
                    // A repeated events request (the SDK's retry) gets the same frame again.
                    if (isEvents && lastEvents != null)
                    {
                        reply = lastEvents;
                    }
                    else
                    {
                        reply = this.Handle(frame);
                        lastEvents = isEvents ? reply : null;
                        if (isEvents && reply != null && reply.Length > 6 && this.CorruptEventFrames > 0)
                        {
                            this.CorruptEventFrames--;
                            reply = (byte[])reply.Clone();
                            reply[^2] ^= 0x01;
                        }
                    }
                }
                if (reply != null)
                    socket.Send(reply);
            }
        }
        catch (Exception)
        {
            // link dropped
        }
        finally
        {
            client.Dispose();
        }
    }

    /// <summary>
    /// Splits the byte stream into frames: 0x80-frames are 5 bytes (7 for set-address); addressed
    /// frames are 4 (poll), 3 (events request) or a data frame whose blocks are walked until the
    /// checksum closes it.
    /// </summary>
    private static List<byte>? ReadFrame(Socket socket)
    {
        var frame = new List<byte>();
        bool Read(int count)
        {
            var one = new byte[1];
            for (var i = 0; i < count; i++)
            {
                if (socket.Receive(one) == 0)
                    return false;
                frame.Add(one[0]);
            }
            return true;
        }

        while (true)
        {
            frame.Clear();
            if (!Read(1))
                return null;
            if (frame[0] == 0x80)
            {
                if (!Read(4))
                    return null;
                if ((frame[4] & 0xF8) == 0x08 && !Read(2))
                    return null;
                return frame;
            }
            if (frame[0] < 0x80 || !Read(1))
                continue;
            switch (frame[1])
            {
                case 0x02:
                    return Read(2) ? frame : null;
                case 0x06:
                    return Read(1) ? frame : null;
                case 0x01:
                    if (!Read(3))
                        return null;
                    while (true)
                    {
                        if (!Read(1))
                            return null;
                        // At a block boundary a byte that zeroes the XOR is the checksum, unless more
                        // bytes follow at once (then it was a block length).
                        if (Xor(frame) == 0 && !(socket.Available > 0 || (socket.Poll(50_000, SelectMode.SelectRead) && socket.Available > 0)))
                            return frame;
                        if (frame[^1] < 2 || !Read(frame[^1] - 1))
                            return null;
                    }
                default:
                    continue;
            }
        }
    }

    private byte[]? Handle(List<byte> frame)
    {
        if (frame[0] == 0x80)
            return this.HandleSerialFrame(frame);
        if ((frame[0] & 0x7F) != this.Address)
            return null;
        var a = frame[0];
        switch (frame[1])
        {
            case 0x02:
                return WithXor(a, 0x02, (byte)(this.pending.Count > 0 ? 0x02 : 0x00));
            case 0x06:
                return this.EventsFrame();
            case 0x01:
                if (Xor(frame) != 0)
                    return null;
                for (var position = 5; position < frame.Count - 1; position += frame[position])
                    this.HandleBlock(frame.GetRange(position + 1, frame[position] - 1));
                return WithXor(a, 0x08);
            default:
                return null;
        }
    }

    private byte[]? HandleSerialFrame(List<byte> frame)
    {
        var serialBytes = SerialBytes(this.Serial);
        var command = frame[4] & 0xF8;
        if (frame[1] <= 0x01 && frame[2] == 0 && frame[3] == 0 && frame[4] == 0)
        {
            // Reset (80 01 ..) gets no reply; get-serial (80 00 ..) is answered by any panel.
            return frame[1] == 0x01 ? null : new byte[] { 0x80, serialBytes[0], serialBytes[1], serialBytes[2], serialBytes[3] };
        }
        if (!frame.Skip(1).Take(3).SequenceEqual(serialBytes.Take(3)) || (frame[4] & 0x07) != serialBytes[3])
            return null;
        switch (command)
        {
            case 0x18:
                return frame.Take(5).Append(this.Address).ToArray();
            case 0x08:
                this.Address = frame[6];
                return frame.ToArray();
            case 0x78:
                return frame.Take(5).Append((byte)0x10).Append(this.Version).ToArray();
            default:
                return null;
        }
    }

    private void HandleBlock(List<byte> block)
    {
        var kind = block[0];
        var data = block.Skip(1).ToList();
        var pairs = data.Chunk(2).Where(p => p.Length == 2 && p[1] == this.Address).Select(p => p[0]).ToList();
        switch (kind)
        {
            case 0: // first package: the panel reports its state
                this.pending.Add(this.PanelStateBlock());
                break;
            case 1: // device states
                this.pending.Add(Block(2, pairs.SelectMany(d => new[] { d, this.Address, this.Devices.FirstOrDefault(x => x.Address == d)?.Status ?? 0x1F })));
                break;
            case 3: // zone states
                this.pending.Add(Block(4, pairs.SelectMany(z => new[] { z, this.Address, this.Zones.FirstOrDefault(x => x.Address == z)?.Status ?? 0x1F })));
                break;
            case 8: // device names
                this.pending.Add(Block(9, pairs.SelectMany(d => TextRecord(d, this.Devices.FirstOrDefault(x => x.Address == d)?.Name))));
                break;
            case 10: // zone names
                this.pending.Add(Block(11, pairs.SelectMany(z => TextRecord(z, this.Zones.FirstOrDefault(x => x.Address == z)?.Name))));
                break;
            case 12: // panel commands [code, element, panel]
                foreach (var command in data.Chunk(3).Where(c => c.Length == 3))
                    this.ApplyCommand(command[0], command[1], command[2]);
                break;
            case 15: // serial-keyed queries
                this.HandleInfo(data);
                break;
            case 20: // configuration bitmap: [panel, 0 = devices / 1 = zones]
                if (data.Count >= 2 && data[0] == this.Address)
                {
                    var bitmap = new byte[32];
                    foreach (var address in data[1] == 0 ? this.Devices.Select(d => d.Address) : this.Zones.Select(z => z.Address))
                        bitmap[(address - 1) / 8] |= (byte)(1 << ((address - 1) % 8));
                    this.pending.Add(Block(21, new[] { data[1], this.Address }.Concat(bitmap)));
                }
                break;
            case 22: // archive: [panel, FF, FF] header or [panel, idxLo, idxHi] seven records back from idx
                if (data.Count >= 3 && data[0] == this.Address)
                {
                    if (data[1] == 0xFF && data[2] == 0xFF)
                    {
                        this.pending.Add(Block(23, new byte[] { 0xFF, 0xFF, 0, (byte)this.archive.Length, (byte)(this.archive.Length >> 8), (byte)this.nextSlot, (byte)(this.nextSlot >> 8) }));
                    }
                    else
                    {
                        var index = data[1] | data[2] << 8;
                        var records = Enumerable.Range(0, 7).SelectMany(i => this.archive[((index - i) % this.archive.Length + this.archive.Length) % this.archive.Length]);
                        this.pending.Add(Block(23, new[] { data[1], data[2] }.Concat(records)));
                    }
                }
                break;
            case 24: // set clock
                if (data.Count >= 4)
                {
                    this.clockOffset = DecodeTime(data.ToArray()) - DateTime.Now;
                    this.WriteRecord(this.Clock, RecordSystem, r => r[8] = 13); // time changed
                }
                break;
            case 26: // analog values
                foreach (var device in this.Devices.Where(d => pairs.Contains(d.Address)))
                    this.pending.Add(Block(25, device.Analog.SelectMany(v => new[] { device.Address, v.Key, v.Value })));
                break;
            case 28: // panel name [panel, reporting panel]
                if (data.Count >= 1 && data[0] == this.Address)
                    this.pending.Add(Block(29, TextRecord(this.Address, this.Name)));
                break;
            case 30: // firmware and board
                this.pending.Add(Block(31, this.Devices.Where(d => pairs.Contains(d.Address)).SelectMany(d => new[] { d.Address, d.Board, d.Firmware })));
                break;
            case 33: // device types
                this.pending.Add(Block(34, this.Devices.Where(d => pairs.Contains(d.Address))
                    .SelectMany(d => new[] { d.Address, d.Type, (byte)d.Serial, (byte)(d.Serial >> 8), (byte)(d.Serial >> 16), d.Board, d.Firmware, (byte)0 })));
                break;
        }
    }

    private void HandleInfo(List<byte> data)
    {
        if (data.Count < 4 || (uint)(data[0] | data[1] << 8 | data[2] << 16) != this.Serial)
            return;
        var serial = data.Take(3).ToArray();
        switch (data[3])
        {
            case 8: // version and format; the next serial of the ring is this panel itself
                this.pending.Add(Block(16, new byte[] { 6 }.Concat(serial).Concat(new byte[] { 0, 0, this.Format, 0, this.Version, 0 }).Concat(serial)));
                break;
            case 9: // table of device serials, 4-byte slots, sent in chunks
                var table = new byte[1024];
                for (var i = 0; i < this.Devices.Count; i++)
                    BitConverter.GetBytes(this.Devices[i].Serial).CopyTo(table, i * 4);
                for (var offset = 0; offset < table.Length; offset += 100)
                    this.pending.Add(Block(16, new byte[] { 7 }.Concat(serial).Concat(new[] { (byte)offset, (byte)(offset >> 8) }).Concat(table.Skip(offset).Take(100))));
                break;
            case 10: // access key, least significant byte first
                this.pending.Add(Block(16, new byte[] { 9 }.Concat(serial).Concat(BitConverter.GetBytes(this.AccessKey))));
                break;
        }
    }

    private void ApplyCommand(byte code, byte element, byte panel)
    {
        this.Commands.Add(new[] { code, element, panel });
        if (panel != this.Address && panel != 0)
            return;
        var zone = this.Zones.FirstOrDefault(z => z.Address == element);
        var device = this.Devices.FirstOrDefault(d => d.Address == element);
        var changedZones = new List<StandInZone>();
        var changedDevices = new List<StandInDevice>();
        void SetZone(StandInZone? z, byte status) { if (z != null) { z.Status = status; changedZones.Add(z); } }
        void SetDevice(StandInDevice? d, byte status) { if (d != null) { d.Status = status; changedDevices.Add(d); } }

        switch (code)
        {
            case 0: // reset alarms of one zone, or of all with element 0
                foreach (var z in this.Zones.Where(z => (element == 0 || z == zone) && (z.Status & 0x1F) is ZoneAlarm or ZoneAttention))
                    SetZone(z, ZoneOk);
                foreach (var d in this.Devices.Where(d => (element == 0 || d.Zone == element) && ((d.Status & 0x1F) is DeviceAlarm or DeviceFireIp || (d.Status & 0x60) != 0)))
                    SetDevice(d, (byte)(d.Status & 0x80));
                break;
            case 3: SetZone(zone, ZoneAutoOn); break;
            case 4: SetZone(zone, ZoneAutoOff); break;
            case 5: SetZone(zone, ZoneDelay); break;
            case 6: SetZone(zone, ZoneStarted); break;
            case 7: SetZone(zone, ZonePause); break;
            case 8: SetZone(zone, ZoneBlocked); break;
            case 9: SetZone(zone, ZoneOk); break;
            case 10: SetDevice(device, DeviceBlock); break;
            case 11: SetDevice(device, DeviceOk); break;
            case 12: this.NotificationsDisabled = true; break;
            case 14: SetDevice(device, DeviceOk); break;
            case 15: SetDevice(device, DeviceExitActive); break;
            case 16: SetDevice(device, DeviceExitOff); break;
        }

        // The command itself goes to the archive as a system event (the SDK's codes).
        var systemType = code switch { 0 => 2, 3 => 34, 4 => 35, 5 => 36, 6 => 37, 7 => 38, 8 => 10, 9 => 39, 10 => 40, 11 => 41, 12 => 3, 14 => 42, 15 => 43, 16 => 44, _ => -1 };
        if (systemType >= 0)
            this.WriteRecord(this.Clock, RecordSystem, r => { r[8] = (byte)systemType; r[10] = element; });
        changedZones.ForEach(this.ZoneChanged);
        changedDevices.ForEach(this.DeviceChanged);
        if (changedZones.Count + changedDevices.Count > 0)
            this.pending.Add(this.PanelStateBlock());
    }

    private void DeviceChanged(StandInDevice device)
    {
        this.pending.Add(Block(1, new[] { device.Address, this.Address, device.Status }));
        this.WriteRecord(this.Clock, RecordDevice, r => { r[8] = device.Address; r[10] = device.Status; });
    }

    private void ZoneChanged(StandInZone zone)
    {
        this.pending.Add(Block(3, new[] { zone.Address, this.Address, zone.Status }));
        this.WriteRecord(this.Clock, RecordZone, r => { r[8] = zone.Address; r[12] = zone.Status; });
    }

    /// <summary>One 18-byte panel-state record: counters, state flags and serial.</summary>
    private byte[] PanelStateBlock()
    {
        var alarms = this.Zones.Count(z => (z.Status & 0x1F) == ZoneAlarm);
        var defects = this.Devices.Count(d => (d.Status & 0x80) != 0) + this.Zones.Count(z => (z.Status & 0x80) != 0);
        var blocked = this.Devices.Count(d => (d.Status & 0x1F) == DeviceBlock) + this.Zones.Count(z => (z.Status & 0x1F) == ZoneBlocked);
        var flags = this.panelFlags;
        if (alarms > 0)
            flags |= FlagFire;
        if (this.Zones.Any(z => (z.Status & 0x1F) == ZoneAttention))
            flags |= FlagAtten;
        var record = new byte[18];
        record[0] = this.Address;
        BitConverter.GetBytes((ushort)alarms).CopyTo(record, 2);
        BitConverter.GetBytes((ushort)defects).CopyTo(record, 4);
        BitConverter.GetBytes((ushort)blocked).CopyTo(record, 6);
        BitConverter.GetBytes(flags).CopyTo(record, 8);
        record[15] = (byte)this.Serial;
        record[16] = (byte)(this.Serial >> 8);
        record[17] = (byte)(this.Serial >> 16);
        return Block(5, record);
    }

    /// <summary>Sets panel state flags of its own (e.g. 0x0800, main power lost).</summary>
    public void SetPanelFlags(ushort flags)
    {
        lock (this.sync)
        {
            this.panelFlags = flags;
            this.pending.Add(this.PanelStateBlock());
        }
    }

    /// <summary>Answer to an events request: as many queued blocks as fit in one frame.</summary>
    private byte[] EventsFrame()
    {
        var frame = new List<byte> { (byte)(0x80 + this.Address), 0x01, this.Address, 0x00, 0x00 };
        while (this.pending.Count > 0 && frame.Count + this.pending[0].Length + 1 <= MaxFrame)
        {
            frame.AddRange(this.pending[0]);
            this.pending.RemoveAt(0);
        }
        frame.Add(Xor(frame));
        return frame.ToArray();
    }

    private void WriteRecord(DateTime time, byte type, Action<byte[]> fill)
    {
        var record = new byte[16];
        EncodeTime(time).CopyTo(record, 0);
        record[4] = type;
        record[6] = this.Address;
        fill(record);
        this.archive[this.nextSlot] = record;
        this.nextSlot = (this.nextSlot + 1) % this.archive.Length;
    }

    private static byte[] TextRecord(byte address, string? text)
    {
        var record = new byte[23];
        record[0] = address;
        var bytes = Encoding.GetEncoding(1251).GetBytes(text ?? string.Empty);
        Array.Copy(bytes, 0, record, 2, Math.Min(21, bytes.Length));
        return record;
    }

    private static byte[] Block(byte kind, IEnumerable<byte> payload)
    {
        var data = payload.ToList();
        return new[] { (byte)(data.Count + 2), kind }.Concat(data).ToArray();
    }

    /// <summary>
    /// The devices are the inputs of two-input modules (15 900 000 to 15 999 999): a module's
    /// serial ends in 0, its inputs take it plus 0 and 1, so devices 1 to 6 are 15900010,
    /// 15900011, 15900020 and so on.
    /// </summary>
    private static uint ModuleInputSerial(int device) => 15900000u + (uint)((device + 1) / 2 * 10 + (device + 1) % 2);

    /// <summary>Serial as sent in 0x80-frames: three 7-bit bytes and a byte with their top bits.</summary>
    private static byte[] SerialBytes(uint serial)
    {
        var high = (byte)(((serial >> 7) & 1) | ((serial >> 14) & 2) | ((serial >> 21) & 4));
        return new[] { (byte)(serial & 0x7F), (byte)((serial >> 8) & 0x7F), (byte)((serial >> 16) & 0x7F), high };
    }

    /// <summary>Clock packing, little-endian: seconds 6 bits, minutes 6, hours 5, day 5, month 4, year-2000 6.</summary>
    private static byte[] EncodeTime(DateTime t)
    {
        var value = (uint)(t.Second | t.Minute << 6 | t.Hour << 12 | t.Day << 17 | t.Month << 22 | (t.Year - 2000) << 26);
        return BitConverter.GetBytes(value);
    }

    private static DateTime DecodeTime(byte[] bytes)
    {
        var v = BitConverter.ToUInt32(bytes, 0);
        try
        {
            return new DateTime((int)(v >> 26 & 0x3F) + 2000, (int)(v >> 22 & 0xF), (int)(v >> 17 & 0x1F), (int)(v >> 12 & 0x1F), (int)(v >> 6 & 0x3F), (int)(v & 0x3F));
        }
        catch (ArgumentOutOfRangeException)
        {
            return DateTime.MinValue;
        }
    }

    private static byte Xor(IEnumerable<byte> bytes) => bytes.Aggregate((byte)0xAA, (x, b) => (byte)(x ^ b));

    private static byte[] WithXor(params byte[] bytes) => bytes.Append(Xor(bytes)).ToArray();
}
