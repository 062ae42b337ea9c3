// Stand-in for the game's servers (gate, transport and status) on 127.0.0.1. It plays the server's
// side of the login and of the game link, framing with the client's own Octets/Protocol code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using Sec = LANRAREL.Common.Security.Security;

namespace GameServer
{
    public class Settings
    {
        public string ip { get; set; } = "127.0.0.1";
        public int gate_port { get; set; }
        public int trans_port { get; set; }
        public int status_port { get; set; }
        public string account { get; set; } = "";
        public string password { get; set; } = "";
        // Not empty: the gate sends no Challenge and the status server reports this text.
        public string maintenance { get; set; } = "";

        public static Settings Load(string path)
        {
            return JsonSerializer.Deserialize<Settings>(File.ReadAllText(path));
        }
    }

    public class Server
    {
        class Login
        {
            public byte[] key1;
            public int received;
            public bool fresh = true;
            public Peer trans;
        }

        class Peer
        {
            public Socket socket;
            public Octets rand = RandomOctets(32);
            public Login login;
            public bool synced;

            public void Send(Protocol p)
            {
                OctetsStream os = new OctetsStream();
                p.Encode(os);
                lock (this)
                    socket.Send(os.buffer(), os.size(), SocketFlags.None);
            }
        }

        readonly Settings settings;
        readonly Dictionary<string, Login> logins = new Dictionary<string, Login>();
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<Socket> sockets = new List<Socket>();
        public int GatePort, TransPort, StatusPort;
        // Set: the next game protocol is lost, as if the link dropped before it arrived.
        public volatile bool DropNextGameProtocol;

        static Server()
        {
            ProtocolList.RegisterProtocols();
        }

        public Server(Settings settings)
        {
            this.settings = settings;
        }

        public void Start()
        {
            GatePort = Listen(settings.gate_port, OnGate);
            TransPort = Listen(settings.trans_port, OnTrans);
            StatusPort = Listen(settings.status_port, OnStatus);
        }

        public void Stop()
        {
            foreach (TcpListener l in listeners)
                l.Stop();
            lock (sockets)
                foreach (Socket s in sockets.ToArray())
                    s.Close();
        }

        public void Kickout(int reason)
        {
            lock (logins)
                foreach (Login login in logins.Values)
                    if (login.trans != null)
                        login.trans.Send(new Kickout { reason = reason });
        }

        int Listen(int port, Action<Peer, Protocol> handler)
        {
            TcpListener l = new TcpListener(IPAddress.Parse(settings.ip), port);
            l.Start();
            listeners.Add(l);
            Start(() =>
            {
                while (true)
                {
                    Socket s = l.AcceptSocket();
                    Start(() => Serve(s, handler));
                }
            });
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        static void Start(Action a)
        {
            new Thread(() => { try { a(); } catch (Exception) { } }) { IsBackground = true }.Start();
        }

        // A null protocol means the connection has just opened.
        void Serve(Socket s, Action<Peer, Protocol> handler)
        {
            Peer peer = new Peer { socket = s };
            lock (sockets)
                sockets.Add(s);
            try
            {
                handler(peer, null);
                OctetsStream ism = new OctetsStream();
                byte[] buf = new byte[10240];
                int n;
                while ((n = s.Receive(buf)) > 0)
                {
                    ism.insert(ism.size(), buf, 0, n);
                    Protocol p;
                    while ((p = Protocol.Decode(ism)) != null)
                        handler(peer, p);
                }
            }
            finally
            {
                s.Close();
                lock (sockets)
                    sockets.Remove(s);
            }
        }

        void OnGate(Peer peer, Protocol p)
        {
            if (p == null && settings.maintenance == "")
                peer.Send(new Challenge { server_rand1 = peer.rand });
            Response r = p as Response;
            if (r == null)
                return;
            byte[] key1 = new byte[32];
            for (int i = 0; i < key1.Length; i++)
                key1[i] = (byte)(peer.rand.buffer()[i] ^ r.client_rand1_encoded.buffer()[i]);
            Sec rc4 = Sec.Create("ARCFOURSECURITY");
            rc4.SetParameter(new Octets(key1, 16));
            string account = rc4.Update(r.account_encoded).getString();
            string password = rc4.Update(r.password_encoded).getString().TrimEnd('\0');
            AuthResult res = new AuthResult();
            if (account == settings.account && password == settings.password)
            {
                res.trans_ip = new Octets(settings.ip);
                res.trans_port = (ushort)TransPort;
                res.trans_token = RandomOctets(32);
                lock (logins)
                    logins[Convert.ToHexString(res.trans_token.buffer(), 0, 32)] = new Login { key1 = key1 };
            }
            else
                res.retcode = 1;
            peer.Send(res);
        }

        void OnTrans(Peer peer, Protocol p)
        {
            if (p == null)
                peer.Send(new TransChallenge { server_rand2 = peer.rand });
            else if (p is TransResponse r)
            {
                Login login;
                lock (logins)
                    logins.TryGetValue(Convert.ToHexString(r.trans_token.buffer(), 0, r.trans_token.size()), out login);
                TransAuthResult res = new TransAuthResult();
                if (login == null)
                    res.retcode = 1;
                else
                {
                    lock (logins)
                    {
                        if (login.trans != null)
                            login.trans.socket.Close();
                        login.trans = peer;
                    }
                    peer.login = login;
                    res.server_received_count = login.received;
                    res.do_reset = (sbyte)(login.fresh ? 1 : 0);
                    login.fresh = false;
                }
                peer.Send(res);
            }
            else if (p is Continue c)
            {
                if (c.reset != 0)
                    peer.login.received = 0;
                peer.Send(new Continue { reset = c.reset });
            }
            else if (p is GameProtocol g)
            {
                if (DropNextGameProtocol)
                {
                    DropNextGameProtocol = false;
                    peer.socket.Close();
                    return;
                }
                peer.login.received++;
                g.server_send_time = NowUs() / 1000;
                peer.Send(g);
            }
            else if (p is KeepAlive k)
            {
                long now = NowUs();
                peer.Send(new KeepAlive { client_send_time = k.client_send_time, server_send_time = now / 1000, server_received_count = peer.login.received });
                if (!peer.synced)
                {
                    // The offset is the client's clock less the server's, as Connection subtracts it.
                    peer.synced = true;
                    peer.Send(new SyncNetime { id = 1, orignate_time = now, client_send_time = k.client_send_time, server_send_time = now / 1000, offset = k.client_send_time * 1000 - now });
                }
            }
            else if (p is ServerLog l)
                foreach (Octets o in l.logs)
                    Console.WriteLine("client log: " + o.getString());
        }

        void OnStatus(Peer peer, Protocol p)
        {
            if (p == null)
                peer.Send(new ServerStatus { info = new Octets(settings.maintenance) });
        }

        static Octets RandomOctets(int n)
        {
            return new Octets(RandomNumberGenerator.GetBytes(n), n);
        }

        static long NowUs()
        {
            return (DateTime.UtcNow - DateTime.UnixEpoch).Ticks / 10;
        }
    }
}
