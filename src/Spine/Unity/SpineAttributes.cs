/*
 * Declares Unity property attributes; the abstract base gives subclasses two string settings,
 * empty by default.
 */
using UnityEngine;

namespace Spine.Unity
{
	public abstract class SpineAttributeBase : PropertyAttribute
	{
		public string dataField = string.Empty;

		public string startsWith = string.Empty;
	}

	public class SpineAtlasRegion : PropertyAttribute
	{
	}
}
