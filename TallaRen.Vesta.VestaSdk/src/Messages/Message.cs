/*
 * Base for panel and device messages, holding the event time and panel address; Id is empty unless
 * a subclass overrides it.
 */
namespace TallaRen.Vesta.VestaSdk.Messages
{
    using System;

    public class Message
    {
        public Message(DateTime dateTime, int panelAddress)
        {
            this.DateTime = dateTime;
            this.PanelAddress = panelAddress;
        }

        public DateTime DateTime { get; set; }

        public int PanelAddress { get; set; }

        public virtual string Id => string.Empty;
    }
}
