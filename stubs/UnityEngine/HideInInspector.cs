// Stand-in for Unity's HideInInspector attribute; here it only marks the scripts.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
