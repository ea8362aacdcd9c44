// Stand-in for CI.HttpClient: requests run on a background task over System.Net.Http; callbacks run on the player loop.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StandIn;

namespace CI.HttpClient
{
	public enum HttpCompletionOption { AllResponseContent }

	public class HttpResponseMessage<T>
	{
		public T Data { get; internal set; }
		public HttpStatusCode StatusCode { get; internal set; }
	}

	public class JsonContent
	{
		readonly string json;
		readonly Encoding encoding;
		readonly string mediaType;

		public JsonContent(string json, Encoding encoding, string mediaType)
		{
			this.json = json;
			this.encoding = encoding;
			this.mediaType = mediaType;
		}

		internal HttpContent ToHttpContent() { return new StringContent(json, encoding, mediaType); }
	}

	// Upload progress; this stand-in reports none.
	public class UploadStatusMessage { }

	public class HttpClient
	{
		static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient();

		public void GetString(Uri uri, Action<HttpResponseMessage<string>> responseCallback)
		{
			Send(new HttpRequestMessage(HttpMethod.Get, uri), c => c.ReadAsStringAsync(), responseCallback);
		}

		/// <summary>
		/// completionOption is ignored here and the callback runs once with the whole body, whereas
		/// CI.HttpClient also offers StreamResponseContent, which calls back per chunk of the
		/// response.
		/// </summary>
		public void Delete(Uri uri, HttpCompletionOption completionOption, Action<HttpResponseMessage<byte[]>> responseCallback)
		{
			Send(new HttpRequestMessage(HttpMethod.Delete, uri), c => c.ReadAsByteArrayAsync(), responseCallback);
		}

		public void Post(Uri uri, JsonContent content, HttpCompletionOption completionOption, Action<HttpResponseMessage<byte[]>> responseCallback, Action<UploadStatusMessage> uploadStatusCallback)
		{
			Send(new HttpRequestMessage(HttpMethod.Post, uri) { Content = content.ToHttpContent() }, c => c.ReadAsByteArrayAsync(), responseCallback);
		}

		public void Put(Uri uri, JsonContent content, HttpCompletionOption completionOption, Action<HttpResponseMessage<byte[]>> responseCallback, Action<UploadStatusMessage> uploadStatusCallback)
		{
			Send(new HttpRequestMessage(HttpMethod.Put, uri) { Content = content.ToHttpContent() }, c => c.ReadAsByteArrayAsync(), responseCallback);
		}

		// A failed request still answers, with no status code.
		static void Send<T>(HttpRequestMessage request, Func<HttpContent, Task<T>> read, Action<HttpResponseMessage<T>> callback)
		{
			PlayerLoopQueue.Ensure();
			Task.Run(async () =>
			{
				var response = new HttpResponseMessage<T>();
				try
				{
					using (var r = await http.SendAsync(request))
					{
						response.StatusCode = r.StatusCode;
						response.Data = await read(r.Content);
					}
				}
				catch (Exception)
				{
				}
				if (callback != null)
					PlayerLoopQueue.Post(() => callback(response));
			});
		}
	}
}
