// Stand-in for the game's save server: HTTP on 127.0.0.1 keeping `gdata` records in memory, as UserSaveController calls it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace StandIn
{
	// GET /gdata/?name=N → {"data":[records named N]}, or {"data":{}} when there is none (UserSaveController
	// tells "no record yet" by that); POST /gdata/ adds the body as a record with a new "id" and answers it;
	// PUT /gdata/<id>/ replaces that record's fields; DELETE /gdata/<id>/ removes it. ?key= is ignored.
	public class SaveServer
	{
		readonly HttpListener listener = new HttpListener();
		readonly List<JsonObject> records = new List<JsonObject>();
		int lastId;

		public int Port { get; private set; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

		// Port 0 takes a free port.
		public SaveServer(int port = 0)
		{
			Port = port != 0 ? port : FreePort();
			listener.Prefixes.Add(BaseUrl + "/");
		}

		public void Start()
		{
			listener.Start();
			Task.Run(Serve);
		}

		public void Stop()
		{
			listener.Close();
		}

		static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		async Task Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				int status = 200;
				string body;
				try
				{
					string text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					lock (records)
						body = Answer(context.Request, text, ref status);
				}
				catch (Exception e)
				{
					status = 400;
					body = new JsonObject { ["error"] = e.Message }.ToJsonString();
				}
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		string Answer(HttpListenerRequest request, string text, ref int status)
		{
			string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
			string id = path.Length > 1 ? Uri.UnescapeDataString(path[1]) : null;
			JsonObject record = id == null ? null : records.FirstOrDefault(r => (string)r["id"] == id);
			if (path[0] != "gdata" || path.Length > 2 || (id != null && record == null))
			{
				status = 404;
				return "{\"error\":\"not found\"}";
			}
			switch (request.HttpMethod)
			{
				case "GET":
					string name = request.QueryString["name"];
					var found = id != null ? new List<JsonObject> { record } : records.Where(r => name == null || (string)r["name"] == name).ToList();
					return found.Count == 0 ? "{\"data\":{}}" : "{\"data\":[" + string.Join(",", found.Select(r => r.ToJsonString())) + "]}";
				case "POST":
					if (id != null)
						break;
					record = JsonNode.Parse(text).AsObject();
					record["id"] = (++lastId).ToString("x24");
					records.Add(record);
					return record.ToJsonString();
				case "PUT":
					if (id == null)
						break;
					var changed = JsonNode.Parse(text).AsObject();
					changed["id"] = id;
					records[records.IndexOf(record)] = changed;
					return changed.ToJsonString();
				case "DELETE":
					if (id == null)
						break;
					records.Remove(record);
					return record.ToJsonString();
			}
			status = 405;
			return "{\"error\":\"method not allowed\"}";
		}
	}
}
