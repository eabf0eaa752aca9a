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
	}
}
