/*
 * Defines the Response message, protocol type 2. It carries six Octets: an encoded client random,
 * an encoded account, an encoded password, a client id, and executable and resource versions. All
 * six together must fit in 1024 bytes of payload, or Decode throws ProtocolException. Clone
 * deep-copies each field, so the copy shares no buffer with the original.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class Response : Protocol
    {
        public const int PROTOCOL_TYPE = 2;
        public Octets client_rand1_encoded;
        public Octets account_encoded;
        public Octets password_encoded;
        public Octets client_id;
        public Octets exe_ver;
        public Octets res_ver;

        /// <summary>
        /// Every field starts as an empty Octets, so marshal can run even if the caller fills only
        /// some of them.
        /// </summary>
        public Response()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            client_rand1_encoded = new Octets();
            account_encoded = new Octets();
            password_encoded = new Octets();
            client_id = new Octets();
            exe_ver = new Octets();
            res_ver = new Octets();
        }

        public override object Clone()
        {
            Response instance = new Response();
            instance.client_rand1_encoded = (Octets)client_rand1_encoded.Clone();
            instance.account_encoded = (Octets)account_encoded.Clone();
            instance.password_encoded = (Octets)password_encoded.Clone();
            instance.client_id = (Octets)client_id.Clone();
            instance.exe_ver = (Octets)exe_ver.Clone();
            instance.res_ver = (Octets)res_ver.Clone();
            return instance;
        }

        /// <summary>
        /// This wire order must match unmarshal field for field; swapping two lines would put each
        /// value into the wrong field on the other side.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(client_rand1_encoded)
                .marshal(account_encoded)
                .marshal(password_encoded)
                .marshal(client_id)
                .marshal(exe_ver)
                .marshal(res_ver)
                ;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Each field is replaced by a newly read Octets in the order marshal wrote them.
            client_rand1_encoded = os.unmarshal_Octets();
            account_encoded = os.unmarshal_Octets();
            password_encoded = os.unmarshal_Octets();
            client_id = os.unmarshal_Octets();
            exe_ver = os.unmarshal_Octets();
            res_ver = os.unmarshal_Octets();
            return os;
        }
    } // class Response
} // namespace LANRAREL
