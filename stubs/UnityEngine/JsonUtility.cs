// Stand-in for Unity's JsonUtility, written for this project (Resources and TextAsset are in
// Assets.cs). It hands the work on to Newtonsoft.Json: public fields and properties by name.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}

		public static object FromJson(string json, Type type)
		{
			return JsonConvert.DeserializeObject(json, type);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite);
		}

		public static string ToJson(object obj)
		{
			return ToJson(obj, false);
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None);
		}
	}
}
