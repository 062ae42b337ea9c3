/*
 * UDP message with type code 11 carrying a game payload, send times and an int signature, plus
 * four reserved ints. marshal and unmarshal must keep the same field order: long id, Octets data,
 * two longs, then five ints.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class UDPGameProtocol : Protocol
	{
		/// <summary>
		/// Passes type 11 to the base constructor together with 10240 and 0.
		/// </summary>
		public UDPGameProtocol()
			: base(11, 10240, 0)
		{
			id = 0;
			data = new LANRAREL.Common.Octets();
			client_send_time = 0;
			server_send_time = 0;
			signature = 0;
			reserved1 = 0;
			reserved2 = 0;
			reserved3 = 0;
			reserved4 = 0;
		}

		public override Object Clone()
		{
			UDPGameProtocol o = new UDPGameProtocol();
			o.id = id;
			// data goes through Octets.Clone, while the value fields are simply assigned.
			o.data = (LANRAREL.Common.Octets)data.Clone();
			o.client_send_time = client_send_time;
			o.server_send_time = server_send_time;
			o.signature = signature;
			o.reserved1 = reserved1;
			o.reserved2 = reserved2;
			o.reserved3 = reserved3;
			o.reserved4 = reserved4;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(data);
			os.marshal(client_send_time);
			os.marshal(server_send_time);
			os.marshal(signature);
			os.marshal(reserved1);
			os.marshal(reserved2);
			os.marshal(reserved3);
			os.marshal(reserved4);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Reads in exactly the order marshal writes. Any change to one side must be made to
			// the other, or the fields after it will decode wrongly.
			id = os.unmarshal_long();
			data = os.unmarshal_Octets();
			client_send_time = os.unmarshal_long();
			server_send_time = os.unmarshal_long();
			signature = os.unmarshal_int();
			reserved1 = os.unmarshal_int();
			reserved2 = os.unmarshal_int();
			reserved3 = os.unmarshal_int();
			reserved4 = os.unmarshal_int();
			return os;
		}

		public const int PROTOCOL_TYPE = 11;
		public long id;
		public Octets data;
		public long client_send_time;
		public long server_send_time;
		public int signature;
		public int reserved1;
		public int reserved2;
		public int reserved3;
		public int reserved4;
	}
}
