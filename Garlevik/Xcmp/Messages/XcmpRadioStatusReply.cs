/*
 * Radio status reply whose Value bytes are read as an RSSI, a radio ID or a serial number,
 * depending on the condition. ToString shows RSSI only for ReadRssi.
 */
using System;
using System.Text;
using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {

	public class XcmpRadioStatusReply : XcmpMessage {
		
		byte _result;
		StatusCondition _condition;
		
		[StructField(Order=2)]
		public byte Result {
			get {
				return _result;
			}
			set {
				_result = value;
			}
		}

		[StructField(Order=3)]
		public StatusCondition Condition {
			get {
				return _condition;
			}
			set {
				_condition = value;
			}
		}

		[StructField(Order=4)]
		public byte[] Value {
			get;
			set;
		}

		public double Rssi {
			get {
				// Byte 1 counts 1/256ths added to byte 0 before negating. For example, {80, 128}
				// gives -80.5.
				return -(Value[0] + Value[1] * 0.00390625);
			}
		}

		/// <summary>
		/// Value is reversed before conversion so the big-endian bytes read as an int; a shorter
		/// value is padded with leading zeros to 4 bytes.
		/// </summary>
		public int RadioID {
			get {
				// For example, {1,2,3} pads to {0,1,2,3} and converts to 66051 on a little-endian
				// host. With more than 4 bytes, only the last four of Value count.
				byte[] value = new byte[Math.Max(4, Value.Length)];
				Value.CopyTo(value, value.Length - Value.Length);
				return BitConverter.ToInt32(Util.ReverseBytes(value), 0);
			}	
		    
		}
		
		public String SerialNumber {
    		get {
				return Encoding.UTF8.GetString(Value);
    		}
		}
		
		public override ushort Length {
		    get {
				return (ushort)(4 + Value.Length);
		    }
		}

		internal XcmpRadioStatusReply() {
		}
    
		public override void Read(byte[] data) {
		  // The opcode is set rather than parsed, because the read below starts at byte 2, past
		  // the opcode.
		  XcmpOpcode = 0x800E;
		  // Sized to everything after the 4-byte opcode, result and condition. Data shorter than 4
		  // bytes gives a negative size and throws OverflowException.
		  Value = new byte[data.Length - 4];
		  Util.Read(this, data, 2, ByteOrder.LITTLE_ENDIAN, false);
		}

		public override String ToString() {
        // Non-RSSI conditions are shown as a radio ID.
        if(Condition == StatusCondition.ReadRssi) {
          return String.Format("[XcmpRadioStatusReply: Opcode = {0}, Result={1}, Condition={2}, RSSI={3}, Length={4}]", XcmpOpcode, Result, Condition, Rssi, Length);
        }

        return String.Format("[XcmpRadioStatusReply: Opcode = {0}, Result={1}, Condition={2}, Radio ID={3}, Length={4}]", XcmpOpcode, Result, Condition, RadioID, Length);
		}
	}
} // Garlevik.Xcmp.Messages
