using System;
using System.Linq;

namespace Garlevik.Ddms.Messages
{
    
    #region SubscribeV2Message class

    public class SubscribeV2Message : DdmsMessage
    {
        public SubscribeV2Message() : base(DdmsMessageEnum.SubscribeV2)
        {
            //for a SubscribeV2 message, the min TLVs (values but Expires which is not mandatory) are:
            //DeviceID or LEDomainIpAddress (this is the DeviceID)
            //IPv4Address or TCPPortNumber (this is the Port, since the device's IP is the destination IP of the message. REALLY???)
            //SubscriptionState (option PresenceState TLV is sent in Subscribe Confirmation, DDMS2+ only)
        }

        public SubscribeV2Message(uint dialogID, Tlv expires, Tlv entities, Tlv events)
            : base(DdmsMessageEnum.SubscribeV2)
        {
            DialogID = (ushort)dialogID;
            addTlv(expires);
            addTlv(entities);
            addTlv(events);
        }


        private void createSubscribeMessageWithRange(byte start, byte end)
        {
            
            Random rand = new Random();
            DialogID = (ushort)rand.Next(100);

            byte[] deviceID = new byte[3] {
            start, 0x2D, end};
            
            Tlv expires = new Tlv((byte)MessageBodyTags.Expires, 0x01, 0);
            //it's a tlv with the tag "deviceID", the tag length 3 and the value is deviceID defined above
            //Range should be sent no matter whether the range is from smaller to bigger or not.
            Tlv entities = new Tlv((byte)MessageBodyTags.DeviceID, 3, deviceID);
            //2dec = 42(0x2A->42->TLV_PRESENCE_PRESENT)
            //This tag defines the state that the device is present on the network.
            Tlv events = new Tlv((byte)MessageBodyTags.Event, 0x02, 42);
            //add the tlvs already defined
            addTlv(expires);
            addTlv(entities);
            addTlv(events);
        }
        
        public void createSubscribeMessageNOTUnkown()
        {
            Random rand = new Random();
            DialogID = (ushort)rand.Next(100);

            Tlv expires = new Tlv((byte)MessageBodyTags.Expires, 0x01, 0);

            Tlv entities = new Tlv((byte)MessageBodyTags.DeviceID, 2, 42);

            Tlv events = new Tlv((byte)MessageBodyTags.Event, 0x02, 42);

            addTlv(expires);
            addTlv(entities);
            addTlv(events);
        }
    }

    #endregion



}
