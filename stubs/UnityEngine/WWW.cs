// Stand-in for UnityEngine.WWW (Unity cannot run here): a real HTTP GET through HttpClient.
// A coroutine that yields it resumes when the download is done; while it waits, each frame waits
// for it at most that frame's time, so game time does not run ahead of the network.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		private static readonly HttpClient hcClient = new HttpClient( new HttpClientHandler { UseProxy = false } );
		private readonly Task<string> task;
		private string strError;

		public WWW( string url ) {
			task = fetch( url );
		}

		internal bool isDone { get { return task.IsCompleted; } }
		public string text { get { return task.IsCompletedSuccessfully && strError == null ? task.Result : string.Empty; } }
		public string error {
			get {
				if( !task.IsCompleted ) {
					return null;
				}
				if( task.IsFaulted ) {
					return task.Exception.GetBaseException().Message;
				}
				return strError;
			}
		}

		private async Task<string> fetch( string strUrl ) {
			using( HttpResponseMessage res = await hcClient.GetAsync( strUrl ).ConfigureAwait( false ) ) {
				string strBody = await res.Content.ReadAsStringAsync().ConfigureAwait( false );
				if( !res.IsSuccessStatusCode ) {
					strError = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
				return strBody;
			}
		}

		internal void waitFor( float fSeconds ) {
			try {
				task.Wait( TimeSpan.FromSeconds( Math.Max( 0f, fSeconds ) ) );
			} catch( AggregateException ) {
			}
		}
	}
}
