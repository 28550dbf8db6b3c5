using UnityEngine;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>
		/// Shortcut for JSONNode.Parse; the text is passed on unchanged.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
