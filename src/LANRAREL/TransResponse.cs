/*
 * Message type 5 with four fields: device_id, trans_token and client_rand2_encoded as octet
 * strings, then client_received_count as an int. The constructor starts the strings empty and the
 * count at zero, and Clone copies the strings through Octets.Clone and the int by value.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
    public class TransResponse : Protocol
    {
        public const int PROTOCOL_TYPE = 5;
        public Octets device_id;
        public Octets trans_token;
        public Octets client_rand2_encoded;
        public int client_received_count;

        public TransResponse()
            : base(PROTOCOL_TYPE, 1024, 1)
        {
            device_id = new Octets();
            trans_token = new Octets();
            client_rand2_encoded = new Octets();
            client_received_count = 0;
        }

        public override object Clone()
        {
            TransResponse instance = new TransResponse();
            instance.device_id = (Octets)device_id.Clone();
            instance.trans_token = (Octets)trans_token.Clone();
            instance.client_rand2_encoded = (Octets)client_rand2_encoded.Clone();
            instance.client_received_count = client_received_count;
            return instance;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            return os
                .marshal(device_id)
                .marshal(trans_token)
                .marshal(client_rand2_encoded)
                .marshal(client_received_count)
                ;
        }

        /// <summary>
        /// Reads the fields in exactly the order marshal writes them. Reordering either side alone
        /// would shift every later field, for example reading the int where an octet string was
        /// written.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            device_id = os.unmarshal_Octets();
            trans_token = os.unmarshal_Octets();
            client_rand2_encoded = os.unmarshal_Octets();
            client_received_count = os.unmarshal_int();
            return os;
        }
    } // class TransResponse
} // namespace LANRAREL
