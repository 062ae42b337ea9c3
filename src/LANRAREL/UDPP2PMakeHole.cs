using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	/// <summary>
	/// UDP message with type code 105 holding an int magic and a signed-byte request. Both are
	/// serialized in that order.
	/// </summary>
	public class UDPP2PMakeHole : Protocol
	{
		public UDPP2PMakeHole()
			: base(105, 1024, 1)
		{
			magic = 0;
			request = 0;
		}

		public override Object Clone()
		{
			UDPP2PMakeHole o = new UDPP2PMakeHole();
			o.magic = magic;
			o.request = request;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(magic);
			os.marshal(request);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			magic = os.unmarshal_int();
			// request is read as one signed byte, matching the SByte field that marshal writes.
			request = os.unmarshal_sbyte();
			return os;
		}

		public const int PROTOCOL_TYPE = 105;
		public int magic;
		public SByte request;
	}
}
