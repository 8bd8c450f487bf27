// Stand-in for UnityEngine.JsonUtility (Unity cannot run here): hands on to System.Text.Json, reading
// public fields, and enums as names or numbers. Only FromJson, which AdsWWW uses.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine {
	public static class JsonUtility {
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter() }
		};

		public static T FromJson<T>( string json ) {
			return JsonSerializer.Deserialize<T>( json, options );
		}
	}
}
