// Stand-in for the Facebook SDK's result types (Facebook.Unity).
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum OGActionType { SEND }

	public enum HttpMethod { GET }

	public interface IResult
	{
		/// <summary>
		/// IResult here has only Error and RawResult; the SDK's also has Cancelled and
		/// ResultDictionary.
		/// </summary>
		string Error { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IAppLinkResult : IResult { }
	public interface IGraphResult : IResult { Texture2D Texture { get; } }
	public interface IShareResult : IResult { }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; private set; }

		public AccessToken(string userId) { UserId = userId; }
	}

	class Result : ILoginResult, IAppRequestResult, IAppLinkResult, IGraphResult, IShareResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public Texture2D Texture { get; set; }
	}
}
