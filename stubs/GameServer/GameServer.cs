// Stand-in for the game's server (http://game-api.example), not a rebuild: a console program on
// 127.0.0.1 that answers requests as a proxy receives them (absolute URL in the request line, any
// host), so http_proxy=http://127.0.0.1:PORT points the game at it. Players live in memory; the JSON
// field names are those of src/NetBaseInfo/NetBaseInfo.cs; code "0" is success, any other code
// comes with a msg. The figures (starting keys and stamina, rewards, tiers) are its own choices.
//   dotnet run --project stubs/GameServer -- PORT [--ad-plugin]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
    public class Player
    {
        public int id;
        public string associatedDeviceCode;
        public int level;
        public string headUrl;
        public int channelType;
        public double percent;
        public int keyNumber;
        public int powerNumber;
        public string titleName;
        public string createTime;
        public string updateTime;
        public string lastLoginTime;
        public int receiveAward;
        public int iqlevel;
        public string code;
    }

    public class Tier
    {
        public int id;
        public int gameLevel;
        public string headUrl;
        public string titleUrl;
        public string name;
        public int status;
        public int iqlevel;
    }

    public class Server
    {
        public const string Host = "http://game-api.example";
        /// <summary>Settings: type 8's value (1 sends videos through the ad plugin), and a server that refuses every request.</summary>
        public int AndroidAd;
        public bool Refusing;
        public int StartKeys = 3, StartPower = 5, PowerMax = 5, RecoverSeconds = 600, RecoverPower = 1;
        public int LoginAwardKeys = 2, VideoKeys = 1, VideoPower = 5;

        public readonly Dictionary<string, Player> Players = new Dictionary<string, Player>();
        /// <summary>The operation marks recorded: (playerId, type).</summary>
        public readonly List<(int, int)> Marks = new List<(int, int)>();
        readonly Dictionary<int, string> adverCodes = new Dictionary<int, string>();
        readonly (int level, string name)[] tiers = { (0, "幼儿园"), (5, "小学生"), (15, "中学生"), (30, "大学生"), (60, "博士") };
        TcpListener listener;

        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(AcceptLoop);
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop() => listener.Stop();

        public static void Main(string[] args)
        {
            Server server = new Server { AndroidAd = args.Contains("--ad-plugin") ? 1 : 0 };
            int port = server.Start(args.Length > 0 && int.TryParse(args[0], out int p) ? p : 8080);
            Console.WriteLine("game server stand-in on 127.0.0.1:" + port);
            Task.Delay(-1).Wait();
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string[] request = ReadLine(stream).Split(' ');
                int length = 0;
                for (string h = ReadLine(stream); h != ""; h = ReadLine(stream))
                    if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
                byte[] body = new byte[length];
                for (int read = 0; read < length;) read += stream.Read(body, read, length - read);
                string path = request.Length > 1 ? new Uri(new Uri(Host), request[1]).AbsolutePath : "/";
                Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(body));
                byte[] answer;
                string type = "application/json";
                if (path.StartsWith("/img/"))
                {
                    answer = Png(path.Contains("head") ? 64 : 128, 64);
                    type = "image/png";
                }
                else
                {
                    object reply;
                    lock (this) reply = Refusing ? Fail("服务器维护中") : Answer(path, form);
                    answer = reply == null ? null : JsonSerializer.SerializeToUtf8Bytes(reply, new JsonSerializerOptions { IncludeFields = true });
                }
                string head = answer == null ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n" :
                    "HTTP/1.1 200 OK\r\nContent-Type: " + type + "\r\nContent-Length: " + answer.Length + "\r\n";
                byte[] h2 = Encoding.ASCII.GetBytes(head + "Connection: close\r\n\r\n");
                stream.Write(h2, 0, h2.Length);
                if (answer != null) stream.Write(answer, 0, answer.Length);
            }
        }

        static string ReadLine(Stream s)
        {
            StringBuilder sb = new StringBuilder();
            for (int b = s.ReadByte(); b >= 0 && b != '\n'; b = s.ReadByte()) if (b != '\r') sb.Append((char)b);
            return sb.ToString();
        }

        static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                d[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
            }
            return d;
        }

        static object Ok(object data) => new { code = "0", msg = "", data };
        static object Fail(string msg) => new { code = "1", msg };

        Player Find(Dictionary<string, string> form)
        {
            if (form.TryGetValue("playerId", out string id))
                return Players.Values.FirstOrDefault(p => p.id.ToString() == id);
            return form.TryGetValue("associatedDeviceCode", out string device) && Players.TryGetValue(device, out Player pl) ? pl : null;
        }

        /// <summary>Title and IQ level follow the highest tier the player's progress has reached.</summary>
        void Rank(Player p)
        {
            int t = Array.FindLastIndex(tiers, x => x.level <= p.level);
            p.iqlevel = t + 1;
            p.titleName = tiers[t].name;
            p.percent = Math.Round(100.0 * t / tiers.Length, 1);
        }

        object Answer(string path, Dictionary<string, string> form)
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (path == "/api/player/login")
            {
                string device = form.GetValueOrDefault("associatedDeviceCode", "");
                if (device == "") return Fail("设备码为空");
                if (!Players.TryGetValue(device, out Player p))
                {
                    p = new Player
                    {
                        id = Players.Count + 1, associatedDeviceCode = device, headUrl = Host + "/img/head.png",
                        keyNumber = StartKeys, powerNumber = StartPower, createTime = now, code = "",
                        channelType = int.Parse(form.GetValueOrDefault("channelType", "0")),
                    };
                    Players[device] = p;
                }
                p.lastLoginTime = p.updateTime = now;
                Rank(p);
                return Ok(p);
            }
            if (path == "/api/player/base")
            {
                return Ok(new[]
                {
                    new { id = 1, type = 1, name = "登录奖励", powerValue = 0, value = LoginAwardKeys, explain = "首次登录获得钥匙" },
                    new { id = 2, type = 2, name = "视频钥匙", powerValue = 0, value = VideoKeys, explain = "看视频获得钥匙" },
                    new { id = 4, type = 4, name = "视频体力", powerValue = VideoPower, value = 0, explain = "看视频获得体力" },
                    new { id = 5, type = 5, name = "体力上限", powerValue = PowerMax, value = 0, explain = "体力上限" },
                    new { id = 6, type = 6, name = RecoverSeconds.ToString(), powerValue = RecoverPower, value = 0, explain = "体力恢复时间（秒）与数量" },
                    new { id = 7, type = 7, name = "IOS广告", powerValue = 0, value = 0, explain = "IOS广告" },
                    new { id = 8, type = 8, name = "安卓广告", powerValue = 0, value = AndroidAd, explain = "1为联盟广告" },
                });
            }
            Player pl = Find(form);
            if (pl == null) return Fail("玩家不存在");
            pl.updateTime = now;
            switch (path)
            {
                case "/api/player/receive/power":
                    pl.powerNumber = Math.Max(pl.powerNumber, Math.Min(PowerMax, pl.powerNumber + RecoverPower));
                    return Ok(pl);
                case "/api/player/record":
                    pl.level = Math.Max(pl.level, int.Parse(form.GetValueOrDefault("level", "0")));
                    Rank(pl);
                    return Ok(pl);
                case "/api/player/achieve":
                    int reached = Array.FindLastIndex(tiers, x => x.level <= pl.level);
                    List<Tier> list = tiers.Select((t, i) => new Tier
                    {
                        id = i + 1, gameLevel = t.level, name = t.name, iqlevel = i + 1,
                        headUrl = Host + "/img/head" + (i + 1) + ".png", titleUrl = Host + "/img/title" + (i + 1) + ".png",
                        status = i < reached ? 2 : i == reached ? 0 : 1,
                    }).ToList();
                    int next = reached + 1 < tiers.Length ? tiers[reached + 1].level - pl.level : 0;
                    return Ok(new { id = pl.id, titleName = pl.titleName, headUrl = pl.headUrl, percent = pl.percent, level = pl.level, iqList = list, iqlevel = pl.iqlevel, iqvalue = next });
                case "/api/player/start":
                    if (pl.powerNumber <= 0) return Fail("体力不足");
                    pl.powerNumber--;
                    pl.code = Guid.NewGuid().ToString("N");
                    return Ok(pl);
                case "/api/player/key":
                    if (pl.keyNumber <= 0) return Fail("钥匙不足");
                    pl.keyNumber--;
                    return Ok(pl.keyNumber);
                case "/api/player/receive/award":
                    string type = form.GetValueOrDefault("type", "");
                    if (type == "1")
                    {
                        if (pl.receiveAward == 1) return Fail("登录奖励已领取");
                        pl.receiveAward = 1;
                        pl.keyNumber += LoginAwardKeys;
                        return Ok(pl);
                    }
                    if (!adverCodes.TryGetValue(pl.id, out string issued) || issued != form.GetValueOrDefault("code", "")) return Fail("未观看视频");
                    adverCodes.Remove(pl.id);
                    if (type == "2") pl.keyNumber += VideoKeys;
                    else if (type == "4") pl.powerNumber += VideoPower;
                    else return Fail("奖励类型错误");
                    return Ok(pl);
                case "/api/player/heart/beat":
                    return new { code = "0", msg = "" };
                case "/api/player/advert/record":
                    adverCodes[pl.id] = Guid.NewGuid().ToString("N");
                    return Ok(adverCodes[pl.id]);
                case "/api/player/operation/record":
                    Marks.Add((pl.id, int.Parse(form.GetValueOrDefault("type", "0"))));
                    return new { code = "0", msg = "" };
            }
            return null;
        }

        /// <summary>A blank grey PNG of the given size.</summary>
        static byte[] Png(int width, int height)
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++)
                {
                    z.WriteByte(0);
                    z.Write(Enumerable.Repeat((byte)0x80, width).ToArray());
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            byte[] ihdr = new byte[13];
            Big(ihdr, 0, width);
            Big(ihdr, 4, height);
            ihdr[8] = 8;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Big(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            Big(b, 0, data.Length);
            Encoding.ASCII.GetBytes(type).CopyTo(b, 4);
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Big(b, 8 + data.Length, (int)~crc);
            s.Write(b);
        }
    }
}
