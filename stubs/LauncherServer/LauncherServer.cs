// Stand-in for the launcher's servers (main list, server lists, update and download files, the
// SDK's init, the shop list, order, pay and role log services): an HttpListener on
// 127.0.0.1:<port> over a data folder. GET serves the folder's files; the POST services answer from
// what each request carries and the orders made here. Pay always leaves the order unpaid.
// Start: LauncherServer.exe <data folder> [port, default 8080]; tests create it in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

public class LauncherServer : IDisposable
{
    private readonly HttpListener m_Listener = new HttpListener();
    private readonly string m_DataFolder;
    private readonly int m_Port;
    private readonly Dictionary<string, string> m_OrderExtras = new Dictionary<string, string>();
    private int m_Count;

    /// <summary>Each request as "METHOD /path body", in the order they came.</summary>
    public readonly List<string> Requests = new List<string>();

    public LauncherServer(string dataFolder, int port)
    {
        m_DataFolder = Path.GetFullPath(dataFolder);
        m_Port = port;
        m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        m_Listener.Start();
        new Thread(Listen) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.WriteLine("LauncherServer.exe <data folder> [port]");
            return;
        }
        new LauncherServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
        Console.WriteLine("serving " + args[0] + " on 127.0.0.1:" + (args.Length > 1 ? args[1] : "8080"));
        Thread.Sleep(Timeout.Infinite);
    }

    public void Dispose()
    {
        m_Listener.Close();
    }

    private void Listen()
    {
        while (m_Listener.IsListening)
        {
            try
            {
                HttpListenerContext context = m_Listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
            catch (Exception)
            {
                return;
            }
        }
    }

    private void Handle(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string body;
        using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
        {
            body = reader.ReadToEnd();
        }
        string path = request.Url.AbsolutePath;
        lock (Requests)
        {
            Requests.Add(request.HttpMethod.ToUpperInvariant() + " " + path + " " + body);
        }
        Console.WriteLine(request.HttpMethod + " " + path + " " + body);
        try
        {
            if (request.HttpMethod.Equals("GET", StringComparison.OrdinalIgnoreCase))
            {
                ServeFile(context.Response, path);
                return;
            }
            JsonData json = body.Length > 0 ? JsonMapper.ToObject(body) : new JsonData();
            string answer;
            switch (path.Substring(path.LastIndexOf('/') + 1))
            {
                case "init": answer = Init(json); break;
                case "shopList": answer = ShopList(json); break;
                case "userPay": answer = Order(json, request.Headers["token"]); break;
                case "createOrder": answer = Pay(json); break;
                case "roleConductLog": answer = RoleLog(json); break;
                default: Send(context.Response, 404, new byte[0]); return;
            }
            Send(context.Response, 200, Encoding.UTF8.GetBytes(answer));
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            Send(context.Response, 500, Encoding.UTF8.GetBytes(e.Message));
        }
    }

    private void ServeFile(HttpListenerResponse response, string path)
    {
        string file = Path.GetFullPath(Path.Combine(m_DataFolder, Uri.UnescapeDataString(path).TrimStart('/')));
        if (!file.StartsWith(m_DataFolder + Path.DirectorySeparatorChar) || !File.Exists(file))
        {
            Send(response, 404, new byte[0]);
            return;
        }
        Send(response, 200, File.ReadAllBytes(file));
    }

    private static void Send(HttpListenerResponse response, int status, byte[] bytes)
    {
        response.StatusCode = status;
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
        response.Close();
    }

    private static string Text(JsonData json, string key)
    {
        return json.IsObject && json.ContainsKey(key) && json[key] != null ? json[key].ToString() : "";
    }

    /// <summary>The SDK's init: init.json's config, with the app's fields as the request gave them.</summary>
    private string Init(JsonData request)
    {
        JsonData data = JsonMapper.ToObject(File.ReadAllText(Path.Combine(m_DataFolder, "init.json")));
        foreach (string key in new[] { "appId", "promoteId", "packageId" })
        {
            int number;
            int.TryParse(Text(request, key), out number);
            data[key] = number;
        }
        foreach (string key in new[] { "appName", "packageName", "appSecret" })
        {
            data[key] = Text(request, key);
        }
        JsonData answer = new JsonData();
        answer["code"] = 0;
        answer["data"] = data;
        return answer.ToJson();
    }

    private string ShopList(JsonData request)
    {
        JsonData answer = new JsonData();
        if (Text(request, "token") == "")
        {
            answer["code"] = 401;
            answer["message"] = "token missing";
            return answer.ToJson();
        }
        answer["code"] = 200;
        answer["message"] = "ok";
        answer["data"] = JsonMapper.ToObject(File.ReadAllText(Path.Combine(m_DataFolder, "shop.json")));
        return answer.ToJson();
    }

    private string Order(JsonData request, string token)
    {
        JsonData answer = new JsonData();
        if (string.IsNullOrEmpty(token) || Text(request, "productId") == "")
        {
            answer["code"] = 400;
            answer["message"] = "token or productId missing";
            return answer.ToJson();
        }
        JsonData data = new JsonData();
        lock (m_OrderExtras)
        {
            data["cpOrderNumber"] = "CP" + DateTime.Now.ToString("yyyyMMddHHmmss") + (++m_Count);
            data["extra"] = Text(request, "serverId") + "|" + Text(request, "roleId") + "|" + Text(request, "productId");
            m_OrderExtras[data["cpOrderNumber"].ToString()] = data["extra"].ToString();
        }
        answer["code"] = 200;
        answer["message"] = "ok";
        answer["data"] = data;
        return answer.ToJson();
    }

    private string Pay(JsonData request)
    {
        JsonData answer = new JsonData();
        string order = Text(request, "cp_order_number");
        lock (m_OrderExtras)
        {
            if (!m_OrderExtras.ContainsKey(order) || m_OrderExtras[order] != Text(request, "extra"))
            {
                answer["code"] = 1;
                answer["msg"] = "unknown cp_order_number";
                return answer.ToJson();
            }
            string payOrder = "PAY" + (++m_Count);
            string payLink = "http://127.0.0.1:" + m_Port + "/pay/" + payOrder;
            JsonData data = new JsonData();
            data["pay_order_number"] = payOrder;
            data["pay_way"] = 1;
            data["product_id"] = Text(request, "product_id");
            data["pc_qrcode"] = "weixin://wxpay/bizpayurl?pr=" + payOrder + "&url=" + Uri.EscapeDataString(payLink);
            answer["code"] = 0;
            answer["msg"] = "unpaid";
            answer["data"] = data;
        }
        return answer.ToJson();
    }

    private static string RoleLog(JsonData request)
    {
        JsonData answer = new JsonData();
        bool known = Text(request, "role_id") != "" && Text(request, "md5_sign") != "";
        answer["code"] = known ? 0 : 1;
        answer["msg"] = known ? "logged " + Text(request, "role_id") : "role_id or md5_sign missing";
        return answer.ToJson();
    }
}
