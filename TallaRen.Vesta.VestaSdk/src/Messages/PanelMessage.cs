/*
 * Describes a panel-level event, read from bytes 8 and 9 of a frame or given as a bare type code,
 * and renders it as Russian text chosen by that code.
 */
namespace TallaRen.Vesta.VestaSdk.Messages
{
    using System;
    using System.Collections.Generic;
    using TallaRen.Vesta.VestaSdk.Elements;

    public sealed class PanelMessage : Message
    {
        public PanelMessage(DateTime dateTime, int panelAddress, List<byte> message)
            : base(dateTime, panelAddress)
        {
            this.Type = message[8];
            this.FlagNumber = message[9];
        }

        public PanelMessage(DateTime dateTime, int panelAddress, int type)
            : base(dateTime, panelAddress)
        {
            // This constructor leaves FlagNumber at 0, so types 2 and 3 print global link number
            // 1.
            this.Type = type;
        }

        public int Type { get; set; }

        public int FlagNumber { get; set; }

        public override string ToString()
        {
            switch (this.Type)
            {
                case 0: return $"Панель {this.PanelAddress} связь восстановлена";
                case 1: return $"Панель {this.PanelAddress} нет связи";
                // FlagNumber is stored zero-based and shown one-based. For example, a byte 9 of 4
                // prints link 5.
                case 2: return $"ЦБ {this.PanelAddress} остановка глобальной связи {this.FlagNumber + 1}";
                case 3: return $"ЦБ {this.PanelAddress} сработка глобальной связи {this.FlagNumber + 1}";
                default: return $"Неизвестное событие {this.Type}";
            }
        }

        public override string Id => $"{nameof(Panel)}{this.PanelAddress}";
    }
}
