/*
 * Runs the client side of a login and transport handshake, then keeps the game link alive, resends
 * unacknowledged game messages and reports send timeouts. Open connects to the gate, and
 * OnChallenge, OnAuthResult, OnTransChallenge, OnTransAuthResult and OnContinue each answer one
 * server message and advance _status, which ChangeStatus pairs with a countdown in _timeout.
 * Update must be called regularly: it sends keepalives, flushes queued logs and key-value pairs
 * once established, raises send timeouts, and when a handshake countdown runs out reconnects to
 * the gate, the transport server or the status server. Sent game messages are numbered and kept in
 * a bounded history so they can be replayed after the transport link is re-established.
 */
using System;
using LANRAREL.IO;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using System.Collections.Generic;

namespace LANRAREL
{
    public class Connection
    {

        /// <summary>
        /// Used only as named integer constants through casts: the sizes are byte counts of Octets
        /// buffers, the history limit is a number of messages and the challenge count is a number
        /// of retries.
        /// </summary>
        private enum CONN_CONST
        {
            CONN_CONST_RAND1_SIZE = 32,
            CONN_CONST_RAND2_SIZE = 32,
            CONN_CONST_TRANS_TOKEN_SIZE = 32,
            CONN_CONST_WAIT_TRANS_CHALLENGE_COUNT_MAX = 10,
            CONN_CONST_PASSWORD_SIZE_MIN = 32,
            CONN_CONST_CLIENT_SEND_HISTORY_MAX = 500,
        };
        /// <summary>
        /// Handshake stages in the order a successful login passes through them, with
        /// WAIT_SERVER_STATUS as the side branch taken when the gate does not answer;
        /// CONN_STATUS_COUNT only sizes _status_timeout.
        /// </summary>
        private enum CONN_STATUS
        {
            CONN_STATUS_NONE = 0,
            CONN_STATUS_WAIT_CHALLENGE,
            CONN_STATUS_WAIT_AUTH_RESULT,
            CONN_STATUS_WAIT_TRANS_CHALLENGE,
            CONN_STATUS_WAIT_TRANS_AUTH_RESULT,
            CONN_STATUS_WAIT_CONTINUE,
            CONN_STATUS_ESTABLISHED,
            CONN_STATUS_WAIT_SERVER_STATUS,
            CONN_STATUS_COUNT
        };
        /// <summary>
        /// Countdown per status, indexed by the CONN_STATUS value and loaded into _timeout by
        /// ChangeStatus; NONE and ESTABLISHED hold 0 and are never counted down because Update
        /// returns before the decrement for both.
        /// </summary>
        private static int[] _status_timeout;
        private enum CONN_STATUS_TIMEOUT
        {
            CONN_STATUS_TIMEOUT_NONE = 0,
            CONN_STATUS_TIMEOUT_WAIT_CHALLENGE = 10,
            CONN_STATUS_TIMEOUT_WAIT_AUTH_RESULT = 10,
            CONN_STATUS_TIMEOUT_WAIT_TRANS_CHALLENGE = 10,
            CONN_STATUS_TIMEOUT_WAIT_TRANS_AUTH_RESULT = 10,
            CONN_STATUS_TIMEOUT_WAIT_CONTINUE = 10,
            CONN_STATUS_TIMEOUT_ESTABLISHED = 0,
            CONN_STATUS_TIMEOUT_WAIT_SERVER_STATUS = 10,
        };
        /// <summary>
        /// Fills the table once per process; a new CONN_STATUS without an entry here would get a
        /// countdown of 0, which Update treats as already expired on its next step.
        /// </summary>
        static Connection()
        {
            _status_timeout = new int[(int)CONN_STATUS.CONN_STATUS_COUNT];
            _status_timeout[(int)CONN_STATUS.CONN_STATUS_NONE] = (int)CONN_STATUS_TIMEOUT.CONN_STATUS_TIMEOUT_NONE;
            _status_timeout[(int)CONN_STATUS.CONN_STATUS_WAIT_CHALLENGE] = (int)CONN_STATUS_TIMEOUT.CONN_STATUS_TIMEOUT_WAIT_CHALLENGE;
            _status_timeout[(int)CONN_STATUS.CONN_STATUS_WAIT_AUTH_RESULT] = (int)CONN_STATUS_TIMEOUT.CONN_STATUS_TIMEOUT_WAIT_AUTH_RESULT;
            _status_timeout[(int)CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE] = (int)CONN_STATUS_TIMEOUT.CONN_STATUS_TIMEOUT_WAIT_TRANS_CHALLENGE;
            _status_timeout[(int)CONN_STATUS.CONN_STATUS_WAIT_TRANS_AUTH_RESULT] = (int)CONN_STATUS_TIMEOUT.CONN_STATUS_TIMEOUT_WAIT_TRANS_AUTH_RESULT;
            _status_timeout[(int)CONN_STATUS.CONN_STATUS_WAIT_CONTINUE] = (int)CONN_STATUS_TIMEOUT.CONN_STATUS_TIMEOUT_WAIT_CONTINUE;
            _status_timeout[(int)CONN_STATUS.CONN_STATUS_ESTABLISHED] = (int)CONN_STATUS_TIMEOUT.CONN_STATUS_TIMEOUT_ESTABLISHED;
            _status_timeout[(int)CONN_STATUS.CONN_STATUS_WAIT_SERVER_STATUS] = (int)CONN_STATUS_TIMEOUT.CONN_STATUS_TIMEOUT_WAIT_SERVER_STATUS;
        }
        private CONN_STATUS _status = CONN_STATUS.CONN_STATUS_NONE;
        /// <summary>
        /// Remaining steps of the current status; Update decrements it once for each new value of
        /// GetLocalTime, so 10 means ten such steps.
        /// </summary>
        private int _timeout;
        private bool _is_paused = false;
        // 回调对象
        private IGameClient _callback;

        // CS连接信息
        private string _gate_ip;			// GATE 服务器 IP 地址
        private ushort _gate_port;			// GATE 服务器 端口
        private string _account;				// 平台传入的帐号
        private string _password;				// 平台传入的密码
        private string _status_ip;			// Statusd 服务器 IP 地址
        private ushort _status_port;		// Statusd 服务器 端口

        // SS连接信息
        private string _trans_ip;			// 传输 服务器 IP 地址
        private ushort _trans_port;			// 传输 服务器 端口
        /// <summary>
        /// Received in OnAuthResult and presented again in every TransResponse, including
        /// reconnects after the transport link drops.
        /// </summary>
        private Octets _trans_token;			// 传输 服务器 令牌
        /// <summary>
        /// Secret from the gate challenge, the byte-wise XOR of the server and client random
        /// values; its first 16 bytes also seed the cipher built in OnTransChallenge.
        /// </summary>
        private LANRAREL.Common.Octets _key1 = new LANRAREL.Common.Octets();
        private Security _enc_sec1;		// GATE 的加密

        // 当前加密密钥2
        private Octets _enc_key2;
        /// <summary>
        /// Second half of the 32-byte value computed in OnTransChallenge; _enc_key2 above holds the
        /// first half.
        /// </summary>
        private Octets _dec_key2;
        /// <summary>
        /// Counts consecutive WAIT_TRANS_CHALLENGE timeouts; ChangeStatus zeroes it only when that
        /// stage is entered from another one, so retries within Update keep adding to it.
        /// </summary>
        private int _wait_trans_challenge_timeout_count;
        // 客户端发送消息历史记录
        private LinkedList<GameProtocol> _game_protocol_history = new LinkedList<GameProtocol>();
        /// <summary>
        /// Id of the oldest message in _game_protocol_history; ids start at 1 and the newest has id
        /// _first_game_protocol_id + Count - 1, e.g. first 1 with three entries gives ids 1, 2 and
        /// 3.
        /// </summary>
        private int _first_game_protocol_id;
        /// <summary>
        /// Maps a sent message id to the GetLocalTime value after which it counts as late; being
        /// sorted by id, Keys[0] is always the oldest unacknowledged message.
        /// </summary>
        private SortedList<int, int> _game_protocol_timeout = new SortedList<int, int>();
        /// <summary>
        /// Set once a send timeout has been reported, so UpdateServerReceivedCount knows to call
        /// OnTimeoutClear when every pending id has been acknowledged.
        /// </summary>
        private bool _game_protocol_timeouting;
        // 数据延迟统计
        private Latency _latency = new Latency(1100);
        // 客户端和服务器端收到的游戏协议的计数
        private int _client_received_game_protocol_count;
        /// <summary>
        /// Last count of game messages the server reported receiving, taken from OnTransAuthResult
        /// and compared against message ids in OnContinue.
        /// </summary>
        private int _server_received_game_protocol_count;
        // 服务器日志列表
        private LinkedList<string> _server_logs = new LinkedList<string>();
        // 要发送到服务器的键值表
        private SortedList<string, long> _kv_map = new SortedList<string, long>();
        // 上次更新时的本地时间
        private int _prev_update_time;
        // 服务器时间与客户端时间的差值
        private long _server_time_offset;
        // 从tcp接收到的最后时间戳
        private long _prev_server_send_time_4_tcp;
        // 从tcp接收到的最后时间戳的本地时间
        private long _prev_server_send_time_4_tcp_local_time;

        /// <summary>
        /// Local time in milliseconds of the last outgoing game message or keepalive check, used by
        /// Update to send a keepalive after 200 ms of silence.
        /// </summary>
        private long _prev_call_send_time_ms;

        /// <summary>
        /// Serializes access to the state above; Update, the message handlers and the public
        /// setters and getters take it so a handler and a tick never interleave.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Private because the object is reached through GetInstance; message ids start at 1, so a
        /// server count of 0 means nothing was received.
        /// </summary>
        private Connection()
        {
            _status = CONN_STATUS.CONN_STATUS_NONE;
            _first_game_protocol_id = (int)1;
        }

        private static Connection _instance;
        // 获取单例对象
        public static Connection GetInstance()
        {
            if (_instance == null)
                _instance = new Connection();
            return _instance;
        }

        // 打开连接
        public void Open(IGameClient callback, string gate_ip, ushort gate_port, String account, String password, String status_ip, ushort status_port)
        {
            // Ignored unless the connection is fully closed, so a second Open keeps the first
            // settings; Close must run before reopening with new credentials.
            lock (_lock)
            {
                if (_status != CONN_STATUS.CONN_STATUS_NONE)
                    return;
                _callback = callback;
                _gate_ip = gate_ip;
                _gate_port = gate_port;
                _account = account;
                _password = password;
                _status_ip = status_ip;
                _status_port = status_port;

                // The gate client is reconfigured and its current session closed before
                // Protocol.Client starts a new connection, after which the WAIT_CHALLENGE
                // countdown begins.
                GateClient gate = GateClient.GetInstance();
                gate.HostName = _gate_ip;
                gate.Port = _gate_port;
                gate.CloseCur();
                // 发起连接
                Protocol.Client(gate);
                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_CHALLENGE);
            }
        }

        // 是否是连接状态
        public bool IsOpened()
        {
            lock (_lock)
            {
                return _status != CONN_STATUS.CONN_STATUS_NONE;
            }
        }

        // 是否是已建立状态
        public bool IsEstablished()
        {
            lock (_lock)
            {
                return _status == CONN_STATUS.CONN_STATUS_ESTABLISHED;
            }
        }

        // 关闭连接
        public void Close()
        {
            lock (_lock)
            {
                // Status goes to NONE first so Update stops counting down and SendGameProtocol
                // stops sending, then all three clients drop their sessions; history and counters
                // are kept, as only OnContinue with reset clears them.
                ChangeStatus(CONN_STATUS.CONN_STATUS_NONE);
                {
                    GateClient gate = GateClient.GetInstance();
                    gate.CloseCur();
                }
                {
                    TransClient trans = TransClient.GetInstance();
                    trans.CloseCur();
                }
                {
                    StatusClient status = StatusClient.GetInstance();
                    status.CloseCur();
                }
            }
        }

        // 暂停或恢复通信
        public void Pause(bool p)
        {
            lock (_lock)
            {
                _is_paused = p;
            }
        }

        // 是否是暂停状态
        public bool IsPaused()
        {
            lock (_lock)
            {
                return _is_paused;
            }
        }

        // 尝试同步发送消息
        public void SendGameProtocol(Octets data, LongVector roles, LongVector camp)
        {
            // The clock is read before taking the lock; client_send_time is that moment in
            // milliseconds and comes back later through UpdateLatency.
            long cur_usec = _callback.GetLocalTimeInMicroSec();
            lock (_lock)
            {
                GameProtocol prot = new GameProtocol();
                prot.data = data;
                prot.client_send_time = cur_usec / 1000;
                // Server time is estimated as the last server timestamp plus the local time
                // elapsed since it arrived, e.g. 5000 ms received at local 2,000,000 µs and now
                // 2,150,000 µs gives 5150; 0 means no timestamp is known.
                if (_prev_server_send_time_4_tcp == 0)
                    prot.server_send_time = 0;
                else
                    prot.server_send_time = _prev_server_send_time_4_tcp + (cur_usec - _prev_server_send_time_4_tcp_local_time) / 1000;
                prot.extra_roles = roles;
                prot.extra_camps = camp;
                // 通过连接直接发送
                if (_status == CONN_STATUS.CONN_STATUS_ESTABLISHED)
                {
                    // The message is sent at once only on an established link.
                    TransClient trans = TransClient.GetInstance();
                    trans.SendProtocol(prot);
                }
                else if (_status != CONN_STATUS.CONN_STATUS_NONE)
                {
                    // During any handshake stage the caller is told immediately that delivery is
                    // late, yet the message still enters history and is replayed by OnContinue;
                    // when closed it is dropped without history.
                    _callback.OnSendGameProtocolTimeout();
                    _game_protocol_timeouting = true;
                }
                else
                    return;
                // The deadline is the current whole second of the local microsecond clock plus 3;
                // AddHistory numbers the message and records this deadline under its id.
                AddHistory(prot, (int)(cur_usec / 1000000) + 3);
                _prev_call_send_time_ms = cur_usec / 1000;
            }
        }

        public void WriteServerLog(String log)
        {
            lock (_lock)
            {
                // Log lines are stamped in server-time milliseconds, e.g. local 10,000,000 µs with
                // offset 2,000,000 gives "8000: text"; they wait in _server_logs until an
                // established Update step sends them.
                long cur_usec = _callback.GetLocalTimeInMicroSec() - _server_time_offset;
                String temp = String.Empty;
                temp += cur_usec / 1000;
                temp += ": ";
                temp += log;
                _server_logs.AddLast(temp);
            }
        }

        public void KV_Clear()
        {
            lock (_lock)
            {
                _kv_map.Clear();
            }
        }

        public void KV_Set(String key, long val)
        {
            lock (_lock)
            {
                _kv_map[key] = val;
            }
        }

        public void KV_Chg(String key, long chg)
        {
            lock (_lock)
            {
                long val = 0;
                // Adds to an existing value or starts from 0, e.g. a=5 with KV_Chg("a", 3) gives
                // 8, and a missing key "b" with 3 gives 3.
                if (_kv_map.TryGetValue(key, out val))
                    chg += val;
                _kv_map[key] = chg;
            }
        }

        // 设置服务器时间与本地时间的差值
        public void SetServerTimeOffset(long off)
        {
            lock (_lock)
            {
                // The offset is local minus server time, since every server-time getter subtracts
                // it from the local microsecond clock.
                _server_time_offset = off;
            }
        }
        // 获取服务器时间
        public int GetServerTime()
        {
            lock (_lock)
            {
                long cur_usec = _callback.GetLocalTimeInMicroSec() - _server_time_offset;
                // Whole seconds of server time, truncated toward zero before the cast to int.
                return (int)(cur_usec / 1000000);
            }
        }
        // 获取服务器时间
        public long GetServerTimeInMicroSec()
        {
            lock (_lock)
            {
                return _callback.GetLocalTimeInMicroSec() - _server_time_offset;
            }
        }

        // 重置
        public void ResetLatency()
        {
            lock (_lock)
            {
                _latency.Reset();
            }
        }

        // 更新时间延迟统计
        public void UpdateLatency(long client_send_time, long server_send_time)
        {
            lock (_lock)
            {
                long cur_usec = _callback.GetLocalTimeInMicroSec();
                // 更新tcptime
                _prev_server_send_time_4_tcp = server_send_time;
                _prev_server_send_time_4_tcp_local_time = cur_usec;
                // 运行在udp模式则无法统计
                if (client_send_time == 0)
                    return;
                // Round-trip sample in milliseconds from the echoed client_send_time, e.g. sent at
                // 1000 ms and echoed back at 1080 ms gives 80.
                long cur_time = cur_usec / 1000;
                _latency.AddSample((int)(cur_time - client_send_time));
            }
        }

        // 获取延迟统计
        public int GetLatency()
        {
            lock (_lock)
            {
                return _latency.Get();
            }
        }

        // 收到网关的挑战
        public void OnChallenge(Session sess, Octets server_rand1)
        {
            lock (_lock)
            {
                // A call in the wrong stage is only logged and still handled, whereas a
                // wrong-sized challenge is logged and ignored, leaving the WAIT_CHALLENGE
                // countdown to trigger a retry.
                if (_status != CONN_STATUS.CONN_STATUS_WAIT_CHALLENGE)
                {
                    UnityEngine.Debug.LogError("OnChallenge 1");
                }
                if (server_rand1.size() != (int)CONN_CONST.CONN_CONST_RAND1_SIZE)
                {
                    UnityEngine.Debug.LogError("OnChallenge 2");
                    return;
                }
                // 创建随机数
                Octets rand1 = new Octets();
                // 声明和创建加密器
                Security sec1 = Security.Create("RANDOM");
                // rand1 is resized to 32 bytes and passed through the RANDOM security object; the
                // result is the client's half of the challenge.
                sec1.Update(rand1.resize((int)CONN_CONST.CONN_CONST_RAND1_SIZE));
                _key1.resize((int)CONN_CONST.CONN_CONST_RAND1_SIZE);
                // Each of the 32 bytes of _key1 is server_rand1 XOR rand1 at the same index, so
                // the key depends on both sides' values.
                for (int i = 0; i < (int)CONN_CONST.CONN_CONST_RAND1_SIZE; i++)
                {
                    _key1.buffer()[i] = (byte)(server_rand1.buffer()[i] ^ rand1.buffer()[i]);
                }
                Octets param = new Octets();
                // Only the first 16 bytes of _key1 become the cipher parameter.
                param.insert(param.size(), _key1.buffer(), 0, 16);
                // 使用原始密钥1加密
                _enc_sec1 = Security.Create("ARCFOURSECURITY");
                _enc_sec1.SetParameter(param);
                Response res = new Response();
                // rand1 goes into the response without passing through _enc_sec1, while the
                // account and password below do.
                res.client_rand1_encoded = rand1;
                res.account_encoded = new Octets(_account);
                _enc_sec1.Update(res.account_encoded);
                res.password_encoded = new Octets(_password);
                // Passwords shorter than 32 bytes are resized up to 32 before encryption, so the
                // padding is encrypted too; longer ones keep their length.
                if (res.password_encoded.size() < (int)CONN_CONST.CONN_CONST_PASSWORD_SIZE_MIN)
                    res.password_encoded.resize((int)CONN_CONST.CONN_CONST_PASSWORD_SIZE_MIN);
                _enc_sec1.Update(res.password_encoded);
                res.client_id = _callback.GetClientId();
                res.exe_ver = _callback.GetExeVer();
                res.res_ver = _callback.GetResVer();
                sess.Send(res);
                // The countdown switches to WAIT_AUTH_RESULT only after the response has been
                // sent.
                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_AUTH_RESULT);
            }
        }
        public void OnAuthResult(Session sess, int retcode, Octets trans_ip, ushort trans_port, Octets udp_trans_ip, ushort udp_trans_port, Octets trans_token)
        {
            if (_status != CONN_STATUS.CONN_STATUS_WAIT_AUTH_RESULT)
            {
                UnityEngine.Debug.LogError("OnAuthResult 1");
            }
            // Return code 4 means the client is out of date and any other nonzero code is a login
            // failure; both call Close, which sets NONE and drops all links, before notifying the
            // callback.
            if (retcode == 4)
            {
                Close();
                _callback.OnClientOutOfDate();
                return;
            }
            else if (retcode != 0)
            {
                Close();
                _callback.OnAuthFailed();
                return;
            }
            lock (_lock)
            {
                if (_status != CONN_STATUS.CONN_STATUS_WAIT_AUTH_RESULT)
                {
                    UnityEngine.Debug.LogError("OnAuthResult 2");
                }
                // A token of the wrong size is only logged and is still stored below.
                if (trans_token.size() != (int)CONN_CONST.CONN_CONST_TRANS_TOKEN_SIZE)
                {
                    UnityEngine.Debug.LogError("OnAuthResult 3");
                }
                // The transport address and token are kept so reconnects from
                // OnTransLostConnection and Update can reuse them without going back through the
                // gate.
                _trans_ip = trans_ip.getString();
                _trans_port = trans_port;
                _trans_token = trans_token;
                // The gate session is closed once authentication succeeds; from here on, traffic
                // goes to the transport server.
                GateClient gate = GateClient.GetInstance();
                gate.CloseCur();
                TransClient trans = TransClient.GetInstance();
                trans.HostName = _trans_ip;
                trans.Port = _trans_port;
                trans.CloseCur();
                Protocol.Client(trans);
                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE);
            }
        }
        public void OnTransChallenge(Session sess, Octets server_rand2)
        {
            lock (_lock)
            {
                if (_status != CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE)
                {
                    UnityEngine.Debug.LogError("OnTransChallenge 1");
                }
                if (server_rand2.size() != (int)CONN_CONST.CONN_CONST_RAND2_SIZE)
                {
                    UnityEngine.Debug.LogError("OnTransChallenge 2");
                    return;
                }
                // rand2 is produced the same way as rand1 in OnChallenge: 32 bytes passed through
                // the RANDOM security object.
                Octets rand2 = new Octets();
                Security sec2 = Security.Create("RANDOM");
                sec2.Update(rand2.resize((int)CONN_CONST.CONN_CONST_RAND2_SIZE));
                // The cipher parameter is 48 bytes, the first 16 bytes of _key1 followed by all 32
                // bytes of server_rand2, so it changes with every transport challenge.
                Octets param = new Octets();
                param.insert(param.size(), _key1.buffer(), 0, 16);
                param.insert(param.size(), server_rand2);
                // A local cipher, separate from _enc_sec1, used only for client_rand2_encoded.
                Security enc_sec1 = Security.Create("ARCFOURSECURITY");
                enc_sec1.SetParameter(param);
                TransResponse tres = new TransResponse();
                tres.device_id = new Octets(_callback.GetDeviceID());
                tres.trans_token = _trans_token;
                // A clone is encrypted so rand2 keeps its original bytes for the key derivation
                // below.
                tres.client_rand2_encoded = (Octets)rand2.Clone();
                enc_sec1.Update(tres.client_rand2_encoded);
                // Reports how many game messages this client has received so far, as counted by
                // OnReceivedGameProtocol.
                tres.client_received_count = _client_received_game_protocol_count;
                sess.Send(tres);
                // 计算新的传输密钥
                Octets rand_buf = new Octets();
                rand_buf.resize((int)CONN_CONST.CONN_CONST_RAND2_SIZE);
                // The 32-byte XOR of server_rand2 and rand2 is split in two: bytes 0 to 15 become
                // _enc_key2 and bytes 16 to 31 become _dec_key2.
                for (int i = 0; i < (int)CONN_CONST.CONN_CONST_RAND2_SIZE; i++)
                {
                    rand_buf.buffer()[i] = (byte)(server_rand2.buffer()[i] ^ rand2.buffer()[i]);
                }
                _enc_key2 = new Octets(rand_buf.buffer(), 16);
                byte[] dec_key2_buf = new byte[16];
                Array.Copy(rand_buf.buffer(), 16, dec_key2_buf, 0, 16);
                _dec_key2 = new Octets(dec_key2_buf, 16);
                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_TRANS_AUTH_RESULT);
            }
        }
        public void OnTransAuthResult(Session sess, int retcode, int server_received_count, bool do_reset)
        {
            lock (_lock)
            {
                if (_status != CONN_STATUS.CONN_STATUS_WAIT_TRANS_AUTH_RESULT)
                {
                    UnityEngine.Debug.LogError("OnTransAuthResult 1");
                }
                // On failure the transport link is dropped and the whole login restarts at the
                // gate with a fresh challenge.
                if (retcode != 0)
                {
                    TransClient trans = TransClient.GetInstance();
                    trans.CloseCur();
                    GateClient gate = GateClient.GetInstance();
                    gate.HostName = _gate_ip;
                    gate.Port = _gate_port;
                    gate.CloseCur();
                    // 发起连接
                    Protocol.Client(gate);
                    ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_CHALLENGE);
                    return;
                }
                // WAIT_CONTINUE is entered before the reset decision, so a lost Continue reply is
                // retried through the transport server when the countdown expires.
                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_CONTINUE);
                _server_received_game_protocol_count = server_received_count;
                // Reset when the server asks for it, when the server lacks messages older than the
                // history (ids 10..509 with server count 8, since 8 + 1 < 10), or when it claims
                // more than the newest id (510 > 509); the uint cast turns a negative count into a
                // huge value, which also resets.
                bool _do_reset = false;
                if (do_reset == true)
                    _do_reset = true;
                else if (server_received_count + 1 < _first_game_protocol_id)
                    _do_reset = true;
                else if ((uint)server_received_count > _first_game_protocol_id + _game_protocol_history.Count - 1)
                    _do_reset = true;
                LANRAREL.Continue res = new Continue();
                if (_do_reset == true)
                    res.reset = 1;
                else
                    res.reset = 0;
                // Continue tells the server whether both sides start over; the reply arrives in
                // OnContinue.
                sess.Send(res);
            }
        }
        public void OnContinue(Session sess, bool reset)
        {
            lock (_lock)
            {
                // Established is set whether or not a reset follows, so Update stops the handshake
                // countdown and starts keepalives.
                ChangeStatus(CONN_STATUS.CONN_STATUS_ESTABLISHED);

                // A reset drops every counter, the history and all pending timeouts, clears the
                // callback's timeout state and asks it to reload, with ids restarting at 1.
                if (reset == true)
                {
                    _client_received_game_protocol_count = (int)0;
                    _server_received_game_protocol_count = (int)0;
                    _first_game_protocol_id = (int)1;
                    _game_protocol_history.Clear();
                    _game_protocol_timeout.Clear();
                    _callback.OnTimeoutClear();
                    _game_protocol_timeouting = false;
                    _prev_server_send_time_4_tcp = 0;
                    _prev_server_send_time_4_tcp_local_time = 0;
                    _callback.DoReload();
                    return;
                }

                // Replays only messages the server has not acknowledged: the entry at position i
                // has id _first_game_protocol_id + i and is resent when that id exceeds the server
                // count, e.g. ids 1..5 with count 3 resends 4 and 5.
                if ((uint)_server_received_game_protocol_count < _first_game_protocol_id + _game_protocol_history.Count - 1)
                {
                    long cur_usec = _callback.GetLocalTimeInMicroSec();
                    int i = 0;
                    foreach (LANRAREL.GameProtocol p in _game_protocol_history)
                    {
                        if (_server_received_game_protocol_count < _first_game_protocol_id + i)
                        {
                            LANRAREL.GameProtocol temp = p;
                            // The resent message gets fresh client and server timestamps, computed
                            // the same way as in SendGameProtocol.
                            temp.client_send_time = cur_usec / 1000;
                            if (_prev_server_send_time_4_tcp == 0)
                                temp.server_send_time = 0;
                            else
                                temp.server_send_time = _prev_server_send_time_4_tcp + (cur_usec - _prev_server_send_time_4_tcp_local_time) / 1000;
                            sess.Send(temp);
                        }
                        ++i;
                    }
                }
                // 清除掉tcptime
                _prev_server_send_time_4_tcp = 0;
                _prev_server_send_time_4_tcp_local_time = 0;
            }
        }
        // Trans掉线，将自动重新连接
        public void OnTransLostConnection(LANRAREL.IO.Session sess)
        {
            lock (_lock)
            {
                // Only an established link reconnects here; handshake stages recover through the
                // timeout branches in Update.
                if (_status != CONN_STATUS.CONN_STATUS_ESTABLISHED)
                    return;
                TransClient trans = TransClient.GetInstance();
                trans.HostName = _trans_ip;
                trans.Port = _trans_port;
                trans.CloseCur();
                Protocol.Client(trans);
                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE);
            }
        }

        public void OnKickout(Session sess, int reason)
        {
            // Closing first means IsOpened already returns false when the callback runs.
            Close();
            _callback.OnKickout(reason);
        }

        public void OnServerStatus(Session sess, Octets info)
        {
            // Reached after a gate timeout sent the client to the status server; any answer closes
            // everything and is passed to OnServerMaintaining.
            if (_status != CONN_STATUS.CONN_STATUS_WAIT_SERVER_STATUS)
            {
                UnityEngine.Debug.LogError("OnServerStatus");
            }
            Close();
            _callback.OnServerMaintaining(info);
        }

        // 收到游戏协议，交给回调处理
        public void OnReceivedGameProtocol(Octets lua_prot)
        {
            lock (_lock)
            {
                // This is the count OnTransChallenge reports back to the server; OnContinue sets
                // it to 0 on a reset.
                _client_received_game_protocol_count++;
                _callback.OnRecvGameProtocol(lua_prot);
            }
        }

        // 定时逻辑（主线程调用）
        public bool Update()
        {
            lock (_lock)
            {
                // There is nothing to do until Open has stored a callback; every path returns
                // true.
                if (_callback == null)
                    return true;
                // 判断是否需要发送keepalive
                long cur_usec = _callback.GetLocalTimeInMicroSec();
                long cur_time = cur_usec / 1000;
                // The keepalive check runs on every call, not once per step: after more than 200
                // ms without a send, an established link gets an empty KeepAlive carrying
                // timestamps for latency, and the send time is refreshed even when not
                // established.
                if (cur_time - _prev_call_send_time_ms > 200)
                {
                    if (_status == CONN_STATUS.CONN_STATUS_ESTABLISHED)
                    {
                        // 用来统计延迟的空包
                        LANRAREL.KeepAlive prot = new KeepAlive();
                        prot.client_send_time = cur_time;
                        if (_prev_server_send_time_4_tcp == 0)
                            prot.server_send_time = 0;
                        else
                            prot.server_send_time = _prev_server_send_time_4_tcp + (cur_usec - _prev_server_send_time_4_tcp_local_time) / 1000;
                        TransClient trans = TransClient.GetInstance();
                        trans.SendProtocol(prot);
                    }
                    _prev_call_send_time_ms = cur_time;
                }
                // 优先处理定时器
                int cur_time_0 = _callback.GetLocalTime();
                // The rest runs once per distinct GetLocalTime value, so timers and handshake
                // countdowns advance in those steps however often Update is called.
                if (cur_time_0 == _prev_update_time)
                    return true;
                _prev_update_time = cur_time_0;
                // Only the oldest pending id is checked; once its deadline passes the callback is
                // told and the deadline moves 3 ahead, so the notice repeats every 3 steps until
                // UpdateServerReceivedCount removes that id.
                if (_game_protocol_timeout.Count > 0)
                {
                    int id0 = _game_protocol_timeout.Keys[0];
                    int speak_timeout0 = _game_protocol_timeout[id0];
                    if (cur_time_0 > speak_timeout0)
                    {
                        _callback.OnSendGameProtocolTimeout();
                        _game_protocol_timeout[id0] = cur_time_0 + 3;
                        _game_protocol_timeouting = true;
                    }
                }

                if (_status == CONN_STATUS.CONN_STATUS_NONE)
                    return true;
                // Once established, each step sends another KeepAlive and batches the queued log
                // lines and a key-value summary into one ServerLog.
                if (_status == CONN_STATUS.CONN_STATUS_ESTABLISHED)
                {
                    long cur_usec1 = _callback.GetLocalTimeInMicroSec();
                    // 用来统计延迟的空包
                    LANRAREL.KeepAlive prot = new KeepAlive();
                    prot.client_send_time = cur_usec1 / 1000;
                    if (_prev_server_send_time_4_tcp == 0)
                        prot.server_send_time = 0;
                    else
                        prot.server_send_time = _prev_server_send_time_4_tcp + (cur_usec1 - _prev_server_send_time_4_tcp_local_time) / 1000;
                    TransClient trans = TransClient.GetInstance();
                    trans.SendProtocol(prot);
                    ServerLog sl = new ServerLog();
                    if (_server_logs.Count > 0)
                    {
                        foreach (String log1 in _server_logs)
                            sl.logs.Add(new Octets(log1));
                        _server_logs.Clear();
                    }
                    // The summary looks like "8000: KV, a=1 b=2" in key order; the map is not
                    // cleared here, so the same pairs go out on every step until KV_Clear or later
                    // changes.
                    if (_kv_map.Count > 0)
                    {
                        long cur_usec2 = _callback.GetLocalTimeInMicroSec() - _server_time_offset;
                        String temp = String.Empty;
                        temp += cur_usec2 / 1000;
                        temp += ": KV,";
                        foreach (KeyValuePair<string, long> kv in _kv_map)
                        {
                            temp += " ";
                            temp += kv.Key;
                            temp += "=";
                            temp += kv.Value;
                        }
                        sl.logs.Add(new Octets(temp));
                    }
                    if (sl.logs.Count > 0)
                        trans.SendProtocol(sl);
                    return true;
                }
                // The countdown for a handshake stage has run out; each case below reconnects
                // somewhere, and ChangeStatus reloads _timeout.
                if (--_timeout <= 0)
                {
                    switch (_status)
                    {
                        // The gate sent no challenge in time, so the status server is asked
                        // instead; its answer arrives in OnServerStatus.
                        case CONN_STATUS.CONN_STATUS_WAIT_CHALLENGE:
                            {
                                GateClient gate = GateClient.GetInstance();
                                gate.DiscardPendingSession();
                                StatusClient status = StatusClient.GetInstance();
                                status.HostName = _status_ip;
                                status.Port = _status_port;
                                status.CloseCur();
                                // 发起连接
                                Protocol.Client(status);
                                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_SERVER_STATUS);
                            }
                            break;
                        // A missing auth result reconnects to the gate for a fresh challenge.
                        case CONN_STATUS.CONN_STATUS_WAIT_AUTH_RESULT:
                            {
                                GateClient gate = GateClient.GetInstance();
                                gate.HostName = _gate_ip;
                                gate.Port = _gate_port;
                                gate.CloseCur();
                                // 发起连接
                                Protocol.Client(gate);
                                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_CHALLENGE);
                            }
                            break;
                        // Retries the transport server until 10 consecutive timeouts, then
                        // restarts at the gate; ChangeStatus keeps the counter because a retry
                        // does not leave this stage.
                        case CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE:
                            {
                                TransClient trans = TransClient.GetInstance();
                                trans.DiscardPendingSession();
                                _wait_trans_challenge_timeout_count++;
                                if (_wait_trans_challenge_timeout_count >= (int)CONN_CONST.CONN_CONST_WAIT_TRANS_CHALLENGE_COUNT_MAX)
                                {
                                    GateClient gate = GateClient.GetInstance();
                                    gate.HostName = _gate_ip;
                                    gate.Port = _gate_port;
                                    gate.CloseCur();
                                    // 发起连接
                                    Protocol.Client(gate);
                                    ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_CHALLENGE);
                                }
                                else
                                {
                                    trans.HostName = _trans_ip;
                                    trans.Port = _trans_port;
                                    trans.CloseCur();
                                    // 发起连接
                                    Protocol.Client(trans);
                                    ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE);
                                }

                            }
                            break;
                        // A missing auth result or Continue reply restarts the transport
                        // challenge; entering WAIT_TRANS_CHALLENGE from these stages zeroes the
                        // retry counter.
                        case CONN_STATUS.CONN_STATUS_WAIT_TRANS_AUTH_RESULT:
                        case CONN_STATUS.CONN_STATUS_WAIT_CONTINUE:
                            {
                                TransClient trans = TransClient.GetInstance();
                                trans.HostName = _trans_ip;
                                trans.Port = _trans_port;
                                trans.CloseCur();
                                // 发起连接
                                Protocol.Client(trans);
                                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE);
                            }
                            break;
                        // If the status server does not answer either, the login restarts at the
                        // gate.
                        case CONN_STATUS.CONN_STATUS_WAIT_SERVER_STATUS:
                            {
                                StatusClient status = StatusClient.GetInstance();
                                status.DiscardPendingSession();
                                GateClient gate = GateClient.GetInstance();
                                gate.HostName = _gate_ip;
                                gate.Port = _gate_port;
                                gate.CloseCur();
                                // 发起连接
                                Protocol.Client(gate);
                                ChangeStatus(CONN_STATUS.CONN_STATUS_WAIT_CHALLENGE);
                            }
                            break;
                        // Hit only by a status with a countdown but no recovery branch; it is only
                        // logged, and since _timeout stays at or below zero it is logged again on
                        // each later step.
                        default:
                            UnityEngine.Debug.LogError("Connection::Update");
                            break;
                    }
                }
                return true;
            }
        }
        public IGameClient GetGameClient()
        {
            return _callback;
        }
        /// <summary>
        /// These two getters return the last server timestamp and the local microsecond time it
        /// arrived, the inputs of every server_send_time estimate.
        /// </summary>
        public long GetPrevServerSendTime4TCP()
        {
            return _prev_server_send_time_4_tcp;
        }
        public long GetPrevServerSendTime4TCPLocalTime()
        {
            return _prev_server_send_time_4_tcp_local_time;
        }

        // 修改状态
        private void ChangeStatus(CONN_STATUS status)
        {
            // Every status change, even to the same status, reloads the countdown from
            // _status_timeout.
            if (status == CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE && _status != CONN_STATUS.CONN_STATUS_WAIT_TRANS_CHALLENGE)
            {
                _wait_trans_challenge_timeout_count = 0;
            }
            _status = status;
            _timeout = _status_timeout[((int)status)];
        }

        /// <summary>
        /// Keeps at most 500 messages: the 501st add drops the oldest and advances
        /// _first_game_protocol_id, so the newest entry's id stays first + Count - 1.
        /// </summary>
        private void AddHistory(GameProtocol prot, int timeout)
        {
            _game_protocol_history.AddLast(prot);
            if (_game_protocol_history.Count > (int)CONN_CONST.CONN_CONST_CLIENT_SEND_HISTORY_MAX)
            {
                _first_game_protocol_id++;
                _game_protocol_history.RemoveFirst();
            }
            // The new message's deadline is stored under its id, e.g. first 2 with 500 entries
            // gives id 501.
            _game_protocol_timeout[(int)(_first_game_protocol_id + _game_protocol_history.Count - 1)] = timeout;
        }
        /// <summary>
        /// Removes every pending deadline whose id is at most the acknowledged count, in ascending
        /// id order, e.g. pending 4, 5 and 7 with count 5 leaves 7; when none remain after a
        /// reported timeout, the callback is told the timeout is over.
        /// </summary>
        public void UpdateServerReceivedCount(int server_received_count)
        {
            lock (_lock)
            {
                while (_game_protocol_timeout.Count > 0)
                {
                    int id = _game_protocol_timeout.Keys[0];
                    if (id > server_received_count)
                        break;
                    _game_protocol_timeout.Remove(id);
                }
                if (_game_protocol_timeouting == true && _game_protocol_timeout.Count == 0)
                {
                    _callback.OnTimeoutClear();
                    _game_protocol_timeouting = false;
                }
            }
        }
    }
}
