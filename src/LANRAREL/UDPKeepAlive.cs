/*
 * UDP keepalive with type code 13, made of an id, the client and server send times and an int
 * signature. Serialization order is three longs and then the int, the same in both directions.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class UDPKeepAlive : Protocol
	{
		/// <summary>
		/// Passes type 13 to the base constructor together with 1024 and 1.
		/// </summary>
		public UDPKeepAlive()
			: base(13, 1024, 1)
		{
			id = 0;
			client_send_time = 0;
			server_send_time = 0;
			signature = 0;
		}

		public override Object Clone()
		{
			UDPKeepAlive o = new UDPKeepAlive();
			o.id = id;
			o.client_send_time = client_send_time;
			o.server_send_time = server_send_time;
			o.signature = signature;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(client_send_time);
			os.marshal(server_send_time);
			os.marshal(signature);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_long();
			client_send_time = os.unmarshal_long();
			server_send_time = os.unmarshal_long();
			signature = os.unmarshal_int();
			return os;
		}

		public const int PROTOCOL_TYPE = 13;
		public long id;
		public long client_send_time;
		public long server_send_time;
		public int signature;
	}
}
